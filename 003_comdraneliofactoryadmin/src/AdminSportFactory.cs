using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Factory class for build and get AdminSportEntity objects
    /// </summary>
    public class AdminSportFactory : BaseAdminEntityFactory<AdminSportEntity>
    {
        /// <summary>
        /// StoreProcedure name to get the sport entity
        /// </summary>
        private const string PS_ADMIN_SPORT = "V6PS_ADMIN_SPORT";
        
        /// <summary>
        /// StoreProcedure name to delete the sport entity
        /// </summary>
        private const string PD_ADMIN_SPORT = "V6PD_ADMIN_SPORT";

        /// <summary>
        /// StoreProcedure name to insert or update the sport entity
        /// </summary>
        private const string PI_ADMIN_SPORT = "V6PI_ADMIN_SPORT";
        
        /// <summary>
        /// StoreProcedure name to get the sport url
        /// </summary>
        private const string PS_ADMIN_SPORT_URL = "V6PS_ADMIN_SPORT_URL";

        /// <summary>
        /// StoreProcedure name to get the livebox sports
        /// </summary>
        private const string PS_ADMIN_SPORT_LIVEBOX = "V6PS_ADMIN_SPORT_LIVEBOX";

        /// <summary>
        /// StoreProcedure name to update the livebox sports
        /// </summary>
        private const string PU_ADMIN_SPORT_LIVEBOX = "V6PU_ADMIN_SPORT_LIVEBOX";

        /// <summary>
        /// Length of sport names in the DB
        /// </summary>
        private const int DB_LENGTH_SPTR_NAME_CH = 50;

        /// <summary>
        /// Length of sport short names in the DB
        /// </summary>
        private const int DB_LENGTH_SPTR_SHORTNAME_CH = 50;

        /// <summary>
        /// Length of sport url names in the DB
        /// </summary>
        private const int DB_LENGTH_SPTR_URLNAME_CH = 255;

        /// <summary>
        /// Saves an AdminSportEntity
        /// </summary>
        /// <param name="adminObject">The AdminSportEntity to save</param>
        /// <param name="addedAssociations">The associations added</param>
        /// <param name="removedAssociations">The associations removed</param>
        /// <param name="isUpdate">If true is an update, if false is an insert</param>
        /// <param name="user">The user doing the action</param>
        /// <returns>The AdminSportEntity saved</returns>
		protected override AdminSportEntity SaveAdminObject(AdminSportEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
		{ 
            // LocalizedName is cut at complete words to 150 characters, while the name columns
            // written below hold only 50.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            // English has no separate original, so the internal name equals the localized name.
            // Other languages take the internal name from the original (English) name.
            if (adminObject.Language == AdminLanguage.English)
	        {
	            adminObject.InternalName = adminObject.LocalizedName;
	        }
	        else
	        {
	            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
	        }

            Query query = new Query();
            // The parameter name comes from the data type string, so it must match the sport id
            // parameter of PI_ADMIN_SPORT.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

		    string generatedUrlSportFragment = null;
		    // -1 means no English master id is sent; only an insert replaces it, so updates keep
		    // the existing English row's id.
		    int adminMasterLanguageSportId = -1;
		    
            // Only an insert creates the English URL fragment. On an update
            // generatedUrlSportFragment stays null, so the English slug is not regenerated and the
            // existing one is kept.
            if (isUpdate == false)
            {
                // original fragment will never change once generated
                generatedUrlSportFragment = GenerateUniqueSportUrlFragment(adminObject.NetsportId, adminObject.OriginalNetsportName, adminObject.OriginalNetsportName, AdminLanguage.English);
                // The fragment is checked for uniqueness only within the edited language, so two
                // languages may share the same slug.
                adminObject.UrlFragment = GenerateUniqueSportUrlFragment(adminObject.NetsportId, adminObject.TranslatedNetsportName, adminObject.OriginalNetsportName, adminObject.Language);

                // new entity, new id needed in the eng translation
                adminMasterLanguageSportId = 10000;
            }
            else if (adminObject.WasTranslated == false)
            {
                // update translation, but only if it wasnt just Translated
                adminObject.UrlFragment = GenerateUniqueSportUrlFragment(adminObject.NetsportId, adminObject.TranslatedNetsportName, adminObject.OriginalNetsportName, adminObject.Language);
            }
            else
            {
                adminObject.UrlFragment = null;
            }
		    
            // The order of these values must match the column order of TVP_INT_INT_CHAR_CHAR_CHAR:
            // id, name, short name, url fragment. Names are cut to the DB column lengths so the
            // insert does not fail on truncation.
            object[] engValues = new object[]
                                     {
                                         Query.GetSqlValue(adminMasterLanguageSportId),
                                         StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_SPTR_NAME_CH),
										 StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_SPTR_SHORTNAME_CH),
                                         generatedUrlSportFragment
                                     };
            object[] otherValues;

            // Same column order as engValues. The int slot here carries the livebox order instead
            // of an id.
            otherValues = new object[]{
                                             Query.GetSqlValue(adminObject.LiveboxOrder),
									         StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_SPTR_NAME_CH),
											 StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName,DB_LENGTH_SPTR_SHORTNAME_CH),
                                             adminObject.UrlFragment

                                         };

            // isUpdate and the language are passed so the helper can decide which of the two rows
            // go into the table.
            DataTable dataTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, engValues, otherValues, DataTableHelper.TVP_INT_INT_CHAR_CHAR_CHAR);

            query.CreateParameter("@TVP_LOCALIZED_NAMES", dataTable);
		    query.ExecuteProcedure(Database.SITECORE, PI_ADMIN_SPORT);
            
            // this is needed because the parameter in the tvp is different in every case
            adminObject.NetsportId = (int) query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
		}

        /// <summary>
        /// Always throws NotSupportedException, Sports as main category don't have associations
        /// </summary>
        /// <param name="netsportId">The netsport ID</param>
        /// <param name="language">The language of the object</param>
        /// <param name="addedAssociations">The associations added</param>
        /// <param name="removedAssociations">The associations removed</param>
        /// <param name="user">The user modifyng the object</param>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Sports are a top-level category and have no associations, so any call here throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes an AdminSportEntity
        /// </summary>
        /// <param name="netsportId">The AdminSportEntity Id to delete</param>
        /// <param name="user">The user doing the action</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
		{
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), netsportId);
			query.ExecuteProcedure(Database.SITECORE, PD_ADMIN_SPORT);
		}

        /// <summary>
        /// Refreshes an AdminSportEntity
        /// </summary>
        /// <param name="adminObject">The AdminSportEntity to fill</param>
        protected override void FillAdminObject(AdminSportEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", adminObject.Language);

            // The row holds both the original (English) names and the translation for @LAN_ID. The
            // translated columns can be NULL when no translation exists yet.
            DataRowCollection rows = query.GetRowsFromSP(Database.SITECORE, PS_ADMIN_SPORT);

            // If no row is returned, the entity is left unchanged and no error is raised.
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // The original names are cast without a DBNull check, so the procedure must always
                // return them; otherwise the cast throws InvalidCastException.
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_SPTR_NAME_CH"];
				adminObject.OriginalNetsportShortName = (string)row["ORIGINAL_SPTR_SHORTNAME_CH"];
				// Translated fields that are NULL keep the values they already had on the entity,
				// because they are not overwritten.
				if (row["SPTR_NAME_CH"] != DBNull.Value) adminObject.TranslatedNetsportName = (string)row["SPTR_NAME_CH"];
				if (row["SPTR_SHORTNAME_CH"] != DBNull.Value) adminObject.TranslatedNetsportShortName = (string)row["SPTR_SHORTNAME_CH"];
				if (row["SPTR_URLNAME_CH"] != DBNull.Value) adminObject.UrlFragment = (string)row["SPTR_URLNAME_CH"];
				if (row["SPTR_ORDER_NU"] != DBNull.Value) adminObject.LiveboxOrder = (int)row["SPTR_ORDER_NU"];
            }
        }

        /// <summary>
        /// DataType property that returns the data type used in all methods
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Sport; }
        }

        /// <summary>
        /// Creates an AdminSportEntity instance depending on the params
        /// </summary>
        /// <param name="language">The language for the instance</param>
        /// <param name="modificationInfo">The user last modification info</param>
        /// <param name="dataProvider">The data provider info</param>
        /// <param name="wasTranslated">True if was translated</param>
        /// <returns>The instance created</returns>
        protected override AdminSportEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminSportEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Generates and returns a unique fragment for a given sport
        /// </summary>
        /// <param name="sportId">the id of the sport to generate a fragment for. -1 to generate a new fragment</param>
        /// <param name="name">The name of the sport</param>
        /// <param name="originalName">The original name of the sport</param>
        /// <param name="language">The language of the sport</param>
        /// <returns>The new request fragment</returns>
        private string GenerateUniqueSportUrlFragment(int sportId, string name, string originalName, AdminLanguage language)
        {
            string fragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language);
            string testFragment = fragment;
            int counter = 1;

            int currentId = this.GetEntityByUrlFragment(testFragment, language);

            // The loop stops when the fragment is free (-1) or already belongs to this sport, so
            // re-saving a sport keeps its own slug instead of adding a suffix. Example: if
            // "tennis" and "tennis-1" belong to other sports, the result is "tennis-2". There is
            // no upper bound; the loop runs until a free fragment is found, with one stored
            // procedure call per attempt.
            while (currentId != sportId && currentId != -1)
            {
                testFragment = fragment + "-" + counter;
                counter++;
                currentId = this.GetEntityByUrlFragment(testFragment, language);
            }

            return testFragment;
        }

        /// <summary>
        /// Returns the id of a sport given its fragment. Returns -1 if not found
        /// </summary>
        /// <param name="sportFragment">the sport fragment to search</param>
        /// <param name="language">The language</param>
        /// <returns>(int) the id of the sport having a given fragment</returns>
        internal int GetEntityByUrlFragment(string sportFragment, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@" + "SPTR_URLNAME_CH", sportFragment);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection row = query.GetRowsFromSP(Database.SITECORE, PS_ADMIN_SPORT_URL);

            if (row != null && row.Count > 0)
            {
                // The id column name comes from the same data type string used for parameter
                // names.
                return (int)row[0][QueryHelper.GetTypeString(AdminDataType.Sport)];
            }
            else
            {
                // -1 means no sport has this fragment in this language;
                // GenerateUniqueSportUrlFragment relies on this value.
                return -1;
            }
        }

        /// <summary>
        /// Returns the url fragment of a sport given the id. Returns null if not found
        /// </summary>
        /// <param name="sportId">the sport id</param>
        /// <param name="language">the optional admin language</param>
        /// <returns>The url name of a sport</returns>
        internal string GetEntityUrlFragment(int sportId, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@LAN_ID", (int)language);

            // PS_ADMIN_SPORT_URL is also used by GetEntityByUrlFragment; here it is called with
            // the sport id instead of the fragment.
            DataRowCollection row = query.GetRowsFromSP(Database.SITECORE, PS_ADMIN_SPORT_URL);

            // A NULL SPTR_URLNAME_CH in a returned row would make the string cast throw
            // InvalidCastException.
            return row == null || row.Count == 0 ? null : ((string)row[0]["SPTR_URLNAME_CH"]);
        }

        /// <summary>
        /// Gets the AdminSportLivebox for a given sport.
        /// </summary>
        /// <param name="language">the admin language</param>
        /// <param name="sportId">The sport id</param>
        /// <returns>The AdminSportLivebox for the given sport</returns>
        public AdminSportLivebox GetLiveboxSport(AdminLanguage language, int sportId)
        {
            Query query = new Query();

            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);

            // The same procedure as GetLiveboxSports; passing the sport id narrows the result to
            // one row, and only the first row is used.
            DataRowCollection rows = query.GetRowsFromSP(Database.SITECORE, PS_ADMIN_SPORT_LIVEBOX);

            AdminSportLivebox result = null;
            if (rows != null && rows.Count > 0)
            {
                result = BuildAdminSportLiveboxFromDataRow(language, rows[0]);
            }

            // Returns null when the sport is not in the livebox for this language.
            return result;
        }

        /// <summary>
        /// Gets all the Sports in the livebox.
        /// </summary>
        /// <param name="language">the admin language</param>
        /// <returns>The sports in the livebox</returns>
        public AdminSportLivebox[] GetLiveboxSports(AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection rows = query.GetRowsFromSP(Database.SITECORE, PS_ADMIN_SPORT_LIVEBOX);

            // Returns null, not an empty array, when no sports are found, so callers must check
            // for null.
            AdminSportLivebox[] result = null;
            if (rows != null && rows.Count > 0)
            {
                result = new AdminSportLivebox[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    result[i] = BuildAdminSportLiveboxFromDataRow(language, rows[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the given sports that are in the livebox.
        /// </summary>
        /// <param name="sports">The info to save</param>
        public void SaveLiveboxSports(AdminSportLivebox[] sports)
        {
            // A null or empty array makes no database call.
            if (sports != null && sports.Length > 0)
            {
                Query query = new Query();

                object[][] sportsValues = new object[sports.Length][];
                for (int i = 0; i < sports.Length; i++)
                {
                    // The column order must match TVP_INT_INT_INT: sport id, language, order. Each
                    // item carries its own language, so one call can update several languages.
                    sportsValues[i] = new object[] { sports[i].NetsportId, (int)sports[i].Language, sports[i].LiveboxOrder };
                }

                query.CreateParameter("@TVP_SPORTS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, sportsValues));
                query.ExecuteProcedure(Database.SITECORE, PU_ADMIN_SPORT_LIVEBOX);
            }
        }

        /// <summary>
        /// Builds an AdminSportLivebox object from a data row
        /// </summary>
        /// <param name="language">The language info</param>
        /// <param name="row">The data row to use</param>
        /// <returns>The built AdminSportLivebox</returns>
        private static AdminSportLivebox BuildAdminSportLiveboxFromDataRow(AdminLanguage language, DataRow row)
        {
            // Each row costs one extra lookup for the modifying user. A NULL user id or date makes
            // the cast throw InvalidCastException.
            AdminUserDate modificationInfo = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]), (DateTime)row["LAST_MODIFIED_DATE"]);

            AdminSportLivebox result = new AdminSportLivebox(language, modificationInfo);
            result.LocalizedName = (string)row["ELN_LOCALIZED_NAME"];
            result.NetsportId = (int)row["NETSPORT_ID"];

            // A NULL order leaves LiveboxOrder at its default value.
            if (row["SPTR_ORDER_NU"] != DBNull.Value)
            {
                result.LiveboxOrder = (int)row["SPTR_ORDER_NU"];
            }

            return result;
        }
	}
}
