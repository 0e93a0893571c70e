/*
 * Reads the codes for one discipline code and one day from a stored procedure and returns them as
 * an ObservableCollection, with each row mapped to a code and a title.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin
{
    public class DeltatreRSCCodeFactory
    {
        #region private constants
        private const string PS_RSC_CODE = "V6PS_ADMIN_RSC_CODE";
        #endregion private constants

        public ObservableCollection<RSCCode> GetDeltatreRSCCodes(String discipline_code, Int32 day)
        {
            Query query = new Query();

            // Both values go to the procedure as given, and a null or empty result yields an empty
            // collection rather than null.
            query.CreateParameter("@DISCIPLINE_CODE", discipline_code);
            query.CreateParameter("@DAY", day);
            DataRowCollection rows = query.GetRowsFromSP(Database.INFO, PS_RSC_CODE);
            ObservableCollection<RSCCode> rscCodelist = new ObservableCollection<RSCCode>();
            if (rows != null && rows.Count > 0)
            {
                for (Int32 arrayIndex = 0; arrayIndex < rows.Count; arrayIndex++)
                {
                    rscCodelist.Add(BuildDeltatreRSCCodeFromDataRow(rows[arrayIndex]));
                }
            }
            return rscCodelist;
        }

        private static RSCCode BuildDeltatreRSCCodeFromDataRow(DataRow row)
        {
            RSCCode rscCode = new RSCCode();
            // Null columns are skipped, so Code or Title keeps its RSCCode default.
            if (row["RSC_CODE"] != DBNull.Value) rscCode.Code = (String)row["RSC_CODE"];
            if (row["TITLE_CH"] != DBNull.Value) rscCode.Title = (String)row["TITLE_CH"];

            return rscCode;
        }
    }
}
