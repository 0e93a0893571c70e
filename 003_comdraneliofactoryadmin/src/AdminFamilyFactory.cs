using com.dranelio.data;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Factory for content families. It also maps a family id to its URL fragment in one language,
    /// and back.
    /// </summary>
    public class AdminFamilyFactory : BaseAdminEntityFactory<AdminFamilyEntity>
    {
        #region Constants

        private const string PS_ADMIN_FAMILY = "V6PS_ADMIN_FAMILY";
        private const string PD_ADMIN_FAMILY = "V6PD_ADMIN_FAMILY";
        private const string PI_ADMIN_FAMILY = "V6PI_ADMIN_FAMILY";
        private const string PS_ADMIN_FAMILY_URL = "V6PS_ADMIN_FAMILY_URL";

        #endregion

        #region Public properties

        public override AdminDataType DataType
        {
            get { return AdminDataType.FAMILY; }
        }

        protected override AdminFamilyEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminFamilyEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Returns the family id for a URL fragment in the given language, or -1 when no row
        /// matches. Only the first row is used if several come back.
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
        /// The same procedure is used for the reverse lookup, keyed on the id instead of the
        /// fragment. Returns null when no fragment exists for that language.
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
    }
}
