/*
 * Loads, saves, deletes and lists tag entities through stored procedures on the Netsport database,
 * filling the hooks of the generic admin entity factory. Saving first trims the tag name to the
 * column limits, then works out a URL fragment that is unique per language by querying the
 * database for each candidate, then runs the insert procedure and copies the identifier it returns
 * back onto the entity. Reads take only the first returned row, and the per-language listing turns
 * each row into a lightweight listable item.
 */
using System;
using System.Collections.Generic;
using com.dranelio.factory.admin.utils;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminTagFactory : BaseAdminEntityFactory<AdminTagEntity>
    {
        // SP's
        private const string PS_ADMIN_TAG = "V6PS_ADMIN_TAG";
        private const string PI_ADMIN_TAG = "V6PI_ADMIN_TAG";
        private const string PD_ADMIN_TAG = "V6PD_ADMIN_TAG";
        private const string PS_ADMIN_TAG_URL = "V6PS_ADMIN_TAG_URL";
        private const string PS_ADMIN_TAGS = "V6PS_ADMIN_TAGS";

        // CONSTANTS
        private const int DB_LENGTH_TAG_NAME_CH = 50;

        // FACTORY IMPLEMENTATION
        #region BaseAdminEntityFactory implementation
        protected override void FillAdminObject(AdminTagEntity adminObject)
        {
            // LOAD DATA
            Query q = new Query();
            // The parameter name is built from the tag type string, and the same type string names
            // the identifier column read back in GetEntityByUrlFragment.
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Tag), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));
            DataRowCollection rows = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_TAG);
            // When no row comes back, the entity keeps whatever values it already had.
            if (rows != null && rows.Count > 0)
            {

                DataRow row = rows[0];
                adminObject.Name = (string)row["TAG_NAME_CH"];
                // The URL name column may be empty, so the fragment is only copied when it holds a
                // value.
                if (row["TAG_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.UrlFragment = (string)row["TAG_URLNAME_CH"];
                }
                adminObject.IsActive = (bool)row["TAG_ACTIVE_BL"];
            }
        }
        
        /// <summary>
        /// The internal name is cut to the shared entity length from the full name before Name
        /// itself is cut to 50 characters, so the two limits apply independently; the localized
        /// name always mirrors the internal name.
        /// </summary>
        protected override AdminTagEntity SaveAdminObject(AdminTagEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // PARSE THE INTERNAL NAME TO DEFAULT TO NETSPORT V5 ONE
            adminObject.InternalName = adminObject.Name.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            // SET THE LOCALIZED NAME TO THE INTERNAL NAME
            adminObject.LocalizedName = adminObject.InternalName;
            // PARSE TAG NAME TO THE DATABASE LENGTH
            adminObject.Name = adminObject.Name.TrimCompleteWordsToLength(AdminTagFactory.DB_LENGTH_TAG_NAME_CH);

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            // The procedure fills this output parameter with the tag identifier, which is read
            // back after execution and replaces NetsportId.
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);
            query.CreateParameter("@TAG_NAME_CH", adminObject.Name);
            query.CreateParameter("@TAG_ACTIVE_BL", adminObject.IsActive);

            // GENERATE UNIQUE IDENTIFIER BASED ON URL NAME
            if (!isUpdate || !adminObject.WasTranslated)
            {
                // A fragment is generated for new tags and for updates of untranslated ones, and
                // the result may still be null if no usable fragment exists.
                adminObject.UrlFragment = GenerateUniqueTagUrlFragment(adminObject.NetsportId, adminObject.Name, adminObject.Language);
            }
            else
            {
                // Translated updates send a null URL name rather than keeping the loaded one.
                adminObject.UrlFragment = null;
            }
            query.CreateParameter("@TAG_URLNAME_CH", adminObject.UrlFragment);

            // The output parameter holds no value until this call has run.
            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_TAG);
            
            // FETCH THE GENERATED UNIQUE IDENTIFIER
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            // RETURNS THE UPDATED OBJECT
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotImplementedException();
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Tag), netsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_TAG);
        }

        public override AdminDataType DataType
        {
            get
            {
                return AdminDataType.Tag;
            }
        }

        #endregion

        protected override AdminTagEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminTagEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Returns null when the procedure yields no row collection, but an empty list when it
        /// yields zero rows, so callers must handle both.
        /// </summary>
        public List<IAdminListable> GetTags(AdminLanguage language)
        {
            List<IAdminListable> tags = new List<IAdminListable>();

            Query query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_TAGS);
            if (rows != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    IAdminListable tag = new AdminEntityListable(this.DataType);
                    tag.NetsportId = (int)rows[i]["TAG_ID"];
                    tag.InternalName = (string)rows[i]["TAG_NAME_CH"];
                    tags.Add(tag);
                }
                return tags;
            }

            return null;
        }

        // GENERATES A UNIQUE TAG URL
        private string GenerateUniqueTagUrlFragment(int tagId, string name, AdminLanguage language)
        {
            // Starting from null means any path that never assigns a fragment ends in the else
            // branch below and returns null.
            string urlFragment = null;
            switch (language)
            {
                // For these five languages no fragment is built, so tags saved in them get a null
                // URL name.
                case AdminLanguage.German:
                case AdminLanguage.English:
                case AdminLanguage.Dutch:
                case AdminLanguage.PortugueseBR:
                case AdminLanguage.Spanish:
                    break;
                default:
                    // COMBINE CULTURE NAME WITH IDENTIFIER
                    urlFragment = StringUtil.DranelioUrlize((int)language, name);
                    break;
            }

            // CHECK FOR DB LENGTH VIABILITY
            if (urlFragment != null && urlFragment.Length <= DB_LENGTH_TAG_NAME_CH)
            {
                // The unsuffixed fragment is kept so each retry appends a fresh counter to it
                // instead of stacking suffixes.
                string baseUrlFragment = urlFragment;
                // CHECK IF THE URL FRAGMENT EXISTS ALREADY
                int existentEntityId = this.GetEntityByUrlFragment(urlFragment, language);
                int idx = 1;
                // The loop ends when the candidate is free (-1) or already belongs to this same
                // tag; for example, if "foo" belongs to tag 7 while saving tag 3, it tries
                // "foo-1", then "foo-2", until one is free or owned by tag 3.
                while (existentEntityId != tagId && existentEntityId != -1)
                {
                    urlFragment = baseUrlFragment + "-" + idx;
                    idx++;
                    // ALSO CHECK IF ITS WITHIN DB LENGTH VIABILITY
                    if (urlFragment.Length <= DB_LENGTH_TAG_NAME_CH)
                    {
                        existentEntityId = this.GetEntityByUrlFragment(urlFragment, language);
                    }
                    else
                    {
                        // A suffixed candidate over 50 characters abandons the search: the
                        // fragment becomes null and setting -1 forces the loop to exit.
                        urlFragment = null;
                        existentEntityId = -1;
                    }
                }
            }
            else
            {
                urlFragment = null;
            }

            return urlFragment;
        }

        /// <summary>
        /// Returns the identifier of the tag using this fragment in the given language, or -1 when
        /// none does; the uniqueness loop treats -1 as "free".
        /// </summary>
        internal int GetEntityByUrlFragment(string tagUrlFragment, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@TAG_URLNAME_CH", tagUrlFragment);
            query.CreateParameter("@LAN_ID", (int) language);
            DataRowCollection rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_TAG_URL);
            if (rows != null && rows.Count > 0)
            {
                return (int)rows[0][QueryHelper.GetTypeString(AdminDataType.Tag)];
            }
            return -1;
        }

        /// <summary>
        /// Tags carry one name, so the shared single-name helper builds the list.
        /// </summary>
        protected override List<BaseAdminEntityFactory.AdminLocalizedName> GetLocalizedNameList(AdminTagEntity entity, bool isUpdate)
        {
            return GetSingleNameList(entity);
        }
    }
}
