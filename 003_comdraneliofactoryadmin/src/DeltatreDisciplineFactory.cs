/*
 * Reads the discipline list from one stored procedure and returns it as an ObservableCollection of
 * code and title pairs, built row by row by the private builder.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin
{
    public class DeltatreDisciplineFactory
    {
        #region private constants
        private const string PS_RSC_DISCIPLINE = "V6PS_ADMIN_RSC_DISCIPLINE";
        #endregion private constants

        public ObservableCollection<Discipline> GetDeltatreDisciplines()
        {
            Query query = new Query();
            DataRowCollection rows = query.GetRowsFromSP(Database.INFO, PS_RSC_DISCIPLINE);
            ObservableCollection<Discipline> disciplinelist = new ObservableCollection<Discipline>();
            // A null or empty result yields an empty collection, not null.
            if (rows != null && rows.Count > 0)
            {
                for (Int32 arrayIndex = 0; arrayIndex < rows.Count; arrayIndex++)
                {
                    disciplinelist.Add(BuildDeltatreDisciplineFromDataRow(rows[arrayIndex]));
                }
            }
            return disciplinelist;
        }

        private static Discipline BuildDeltatreDisciplineFromDataRow(DataRow row)
        {
            Discipline deltatreDiscipline = new Discipline();
            // Null columns are skipped, leaving Code or Title at the Discipline default.
            if (row["DISCIPLINE_CH"] != DBNull.Value) deltatreDiscipline.Code = (String)row["DISCIPLINE_CH"];
            if (row["DISCIPLINE_TITLE_CH"] != DBNull.Value) deltatreDiscipline.Title = (String)row["DISCIPLINE_TITLE_CH"];

            return deltatreDiscipline;
        }
    }
}
