/*
 * Loads the geo-blocking entries from the admin database with one stored procedure that takes no
 * parameters. Each returned row becomes an AdminGeoBlocking, and all of them are returned in an
 * ObservableCollection.
 */
using com.dranelio.data;
using System.Data;
using com.dranelio.business.admin;
using System.Collections.ObjectModel;

namespace com.dranelio.factory.admin
{
    public class AdminGeoBlockingFactory
    {

        private const string PS_ADMIN_GEOBLOCKING = "V6PS_ADMIN_GEOBLOCKING";

        public ObservableCollection<AdminGeoBlocking> GetAdminGeoBlockings()
        {
            Query query = new Query();

            DataRowCollection dataRows = query.GetRowsFromSP(Database.Admin, PS_ADMIN_GEOBLOCKING);

            ObservableCollection<AdminGeoBlocking> returnedVal = new ObservableCollection<AdminGeoBlocking>();

            // A null or empty row set gives an empty collection, not null.
            if (dataRows != null && dataRows.Count > 0)
            {
                for (int i = 0; i < dataRows.Count; i++)
                {
                    returnedVal.Add(BuildAdminGeoBLockingFromDataRow(dataRows[i]));
                }
            }

            return returnedVal;
        }

        private static AdminGeoBlocking BuildAdminGeoBLockingFromDataRow(DataRow row)
        {
            AdminGeoBlocking returnedVal = new AdminGeoBlocking();

            // A DBNull column is skipped, so Description or GeoPath keeps the default that
            // AdminGeoBlocking gives it.
            if (row["GEO_NAME_CH"] != System.DBNull.Value)
            {
                returnedVal.Description = ((string)row["GEO_NAME_CH"]);
            }
            if (row["GEO_PATH_CH"] != System.DBNull.Value)
            {
                returnedVal.GeoPath = ((string)row["GEO_PATH_CH"]);
            }
         
            return returnedVal;
        }
    }
}
