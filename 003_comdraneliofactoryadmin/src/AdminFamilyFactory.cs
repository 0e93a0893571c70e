/*
 * Reads and writes family entities in the admin database through stored procedures. It loads a
 * family's localized name, saves its names and URL fragment and gets the family id back, deletes a
 * family by id, and converts between a family id and its URL fragment for a given language. The
 * protected members override hooks of BaseAdminEntityFactory<AdminFamilyEntity>, and GetInstance
 * supplies the entity that FillAdminObject then completes.
 */
using System;
using System.Collections.Generic;
using com.dranelio.data;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
    public class AdminFamilyFactory : BaseAdminEntityFactory<AdminFamilyEntity>
    {
        #region Constants

        /// <summary>
        /// Select, delete and insert procedures for the family, plus one select over URL fragments
        /// that serves lookups in both directions.
        /// </summary>
        private const string PS_ADMIN_FAMILY = "V6PS_ADMIN_FAMILY";
        private const string PD_ADMIN_FAMILY = "V6PD_ADMIN_FAMILY";
        private const string PI_ADMIN_FAMILY = "V6PI_ADMIN_FAMILY";
        private const string PS_ADMIN_FAMILY_URL = "V6PS_ADMIN_FAMILY_URL";

        #endregion

        #region Public properties

        public override AdminDataType DataType
        {
            get { return AdminDataType.Family; }
        }

        protected override AdminFamilyEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminFamilyEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Finds the family whose URL fragment in the given language is familyFragment and returns
        /// FAMILY_ID_CH from the first row. It returns -1 when the procedure gives no rows.
        /// </summary>
        internal int GetEntityByUrlFragment(string familyFragment, AdminLanguage language)
        {
            Query q = new Query();
            q.CreateParameter("@FAI_URLNAME_CH", familyFragment);
            q.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection rows = q.GetRowsFromSP(Database.Admin, PS_ADMIN_FAMILY_URL);
            if (rows != null && rows.Count > 0)
            {
                return (int)rows[0]["FAMILY_ID_CH"];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Does the reverse of GetEntityByUrlFragment through the same procedure, passing the id
        /// instead of the fragment, and returns null when no row comes back.
        /// </summary>
        internal string GetEntityUrlFragment(int familyId, AdminLanguage language)
        {
            Query q = new Query();
            q.CreateParameter("@FAMILY_ID_CH", familyId);
            q.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection rows = q.GetRowsFromSP(Database.Admin, PS_ADMIN_FAMILY_URL);
            if (rows != null && rows.Count > 0)
            {
                return (string)rows[0]["FAI_URLNAME_CH"];
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Reads the family's own name in the entity's language (the entity name stays when the
        /// family has no row or no name in that language).
        /// </summary>
        protected override void FillAdminObject(AdminFamilyEntity adminObject)
        {
            Query q = new Query();
            // The id parameter's name comes from QueryHelper.GetTypeString(DataType), so it
            // follows the Family data type rather than being written out here.
            q.CreateParameter("@" + QueryHelper.GetTypeString(DataType), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", (int)adminObject.Language);
            DataRowCollection rows = q.GetRowsFromSP(Database.Admin, PS_ADMIN_FAMILY);
            if (rows != null && rows.Count > 0 && rows[0]["FAI_NAME_CH"] != DBNull.Value)
            {
                adminObject.LocalizedName = (string)rows[0]["FAI_NAME_CH"];
            }
        }

        /// <summary>
        /// Saves the family's names and its URL fragment in the entity's language; the procedure
        /// returns the family id (new for a creation).
        /// </summary>
        protected override AdminFamilyEntity SaveAdminObject(AdminFamilyEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Both names are cut to DB_LENGTH_ENTITY_NAME with TrimCompleteWordsToLength first, so
            // the translations table and the URL fragment built below both use the trimmed text.
            adminObject.InternalName = com.dranelio.toolkit.StringUtil.TrimCompleteWordsToLength(adminObject.InternalName, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = com.dranelio.toolkit.StringUtil.TrimCompleteWordsToLength(adminObject.LocalizedName, DB_LENGTH_ENTITY_NAME);

            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(DataType), Query.GetSqlValue(adminObject.NetsportId));
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(DataType), DbType.Int32);
            // The translations table holds one internal name and one localized name for the
            // entity's language, and isUpdate is passed through to the helper.
            q.CreateParameter("@TVP_LOCALIZED_NAMES", AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, DataType,
                new object[] { adminObject.InternalName }, new object[] { adminObject.LocalizedName }, DataTableHelper.TVP_INT_CHAR));
            // The fragment is rebuilt from the localized and internal names on every save, not
            // kept from an earlier save.
            q.CreateParameter("@FAI_URLNAME_CH", AdminKeywordHelper.BuildUrlFragment(adminObject.LocalizedName, adminObject.InternalName, adminObject.Language));
            q.CreateParameter("@LAN_ID", (int)adminObject.Language);
            q.ExecuteProcedure(Database.Admin, PI_ADMIN_FAMILY);

            // The id is read from the output parameter once the procedure has run and replaces
            // NetsportId, which gives a newly created family its id.
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A family authorizes no association: nothing of its own to save.
        }

        /// <summary>
        /// Deletes by id alone; no language parameter goes to PD_ADMIN_FAMILY.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            q.ExecuteProcedure(Database.Admin, PD_ADMIN_FAMILY);
        }

        #endregion
    }
}
