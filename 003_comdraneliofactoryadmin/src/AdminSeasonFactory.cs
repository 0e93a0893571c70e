/*
 * Reads, saves and deletes seasons through Netsport stored procedures. It also maps between a
 * season id and its name, used as a URL fragment, through one lookup procedure queried either by
 * name or by id. A season has a single name: that name serves as both the internal and the
 * localized name, and GetLocalizedNameList reports the complete name list as translated. Saving
 * sends the name and a current flag in one call and reads the assigned id back from an output
 * parameter.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminSeasonFactory : BaseAdminEntityFactory<AdminSeasonEntity>
    {
    #region Stored procedures definitions

        private const string PS_ADMIN_SEASON = "V6PS_ADMIN_SEASON";
        private const string PD_ADMIN_SEASON = "V6PD_ADMIN_SEASON";
        private const string PI_ADMIN_SEASON = "V6PI_ADMIN_SEASON";
        private const string PS_ADMIN_SEASON_URL = "V6PS_ADMIN_SEASON_URL";

        #endregion

        #region Stored procedure members lengths

        private const int DB_LENGTH_SPN_NAME_CH = 50;

        #endregion


        protected override AdminSeasonEntity SaveAdminObject(AdminSeasonEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Internal and localized names both come from the name trimmed to
            // DB_LENGTH_ENTITY_NAME, while @SPN_NAME_CH receives the untrimmed Name.
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Name, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = adminObject.InternalName;

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            query.CreateParameter("@SPN_NAME_CH", Query.GetSqlValue(adminObject.Name));
            // The current flag is sent as the integer 1 or 0.
            query.CreateParameter("@SPN_CURRENT_BL", adminObject.Current ? 1 : 0);

            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_SEASON);

            // The id assigned or kept by the procedure replaces NetsportId; a null output would
            // make the int cast throw.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A season holds no association of its own: its generic associations are saved by the base class.
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();
            // Deletion sends only the season id; the user argument is not passed on.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), netsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_SEASON);
        }

        protected override void FillAdminObject(AdminSeasonEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), adminObject.NetsportId);
            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_SEASON);
            if (rows != null && rows.Count > 0)
            {
                var row = rows[0];
                adminObject.Name = (string)row["SPN_NAME_CH"];
                // The flag column is cast to byte, and only the value 1 counts as current, so 0 or
                // any other value gives false.
                adminObject.Current = (byte)row["SPN_CURRENT_BL"] == 1;
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Season; }
        }

        protected override AdminSeasonEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminSeasonEntity(language, modificationInfo, dataProvider,wasTranslated);
        }

       

        /// <summary>
        /// Returns true for seasons; the base class decides what this flag triggers.
        /// </summary>
        protected override bool DeleteTranslations
        {
            get { return true; }
        }

        /// <summary>
        /// Looks up a season id from its name fragment. It returns -1 when no row matches. The id
        /// column is read under the Season type string without the "@" prefix.
        /// </summary>
        internal int GetEntityByUrlFragment(string seasonFragment)
        {
            var query = new Query();
            query.CreateParameter("@SPN_NAME_CH", seasonFragment);

            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_SEASON_URL);

            if (rows != null && rows.Count > 0)
            {
                return (int)rows[0][QueryHelper.GetTypeString(AdminDataType.Season)];
            }
            return -1;
        }

        /// <summary>
        /// Reverse of GetEntityByUrlFragment: it runs the same procedure with the id parameter and
        /// returns null when no row matches.
        /// </summary>
        internal string GetEntityUrlFragment(int seasonId)
        {
            var query = new Query();
            query.CreateParameter("@"+QueryHelper.GetTypeString(AdminDataType.Season), seasonId);

            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_SEASON_URL);

            if (rows != null && rows.Count > 0)
            {
                return (string)rows[0]["SPN_NAME_CH"];
            }
            return null;
        }

        /// <summary>
        /// Every localized name is reported as a translation of the single season name.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminSeasonEntity entity, bool isUpdate)
        {
            return GetCompleteNameListAsTranslated(entity);
        }
    }
}
