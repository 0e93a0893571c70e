/*
 * Saves, loads and deletes multilingual labels through Admin database procedures, plugging into
 * BaseAdminEntityFactory. Each label holds one translation per language in
 * TranslatedNetsportLabels. English is the fallback wherever a translation is empty, both when
 * SaveAdminObject writes rows and when GetLocalizedNameList builds names. FillAdminObject writes
 * loaded text into entries that must already exist in that collection.
 */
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
    public class AdminLabelFactory : BaseAdminEntityFactory<AdminLabelEntity>
    {
        const string PS_ADMIN_LABEL = "V6PS_ADMIN_LABEL";
        const string PD_ADMIN_LABEL = "V6PD_ADMIN_LABEL";
        const string PI_ADMIN_LABEL = "V6PI_ADMIN_LABEL";

        #region Overrides

        /// <summary>
        /// Handles insert and update with the same procedure. The current id and an output id are
        /// always sent, and the id returned is stored back on the object. Translations and added or
        /// removed associations travel as table parameters.
        /// </summary>
        protected override AdminLabelEntity SaveAdminObject(AdminLabelEntity adminObject,
                                                         ref List<IBaseAdminAssociationInfo> addedAssociations,
                                                         ref List<IBaseAdminAssociationInfo> removedAssociations,
                                                         bool isUpdate, AdminUserListable user)
        {
            // Length limit for label text rows, separate from DB_LENGTH_ENTITY_NAME, which is used
            // for names.
            const int dbLengthLabelCh = 1000;

            //Set LocalizedName
            //LocalizedName is for search engine

            string localized = adminObject.TranslatedNetsportLabels.FirstOrDefault(l => l.AdmLanguage == adminObject.Language).LabelTranslation;
            string en = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabels.FirstOrDefault(l => l.AdmLanguage == AdminLanguage.English).LabelTranslation, DB_LENGTH_ENTITY_NAME);

            // The name in the entity's own language wins. An empty one falls back to the English
            // text, already trimmed to DB_LENGTH_ENTITY_NAME. InternalName is always the English
            // text.
            if (!string.IsNullOrEmpty(localized))
            {
                adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(localized, DB_LENGTH_ENTITY_NAME);
            }
            else
            {
                adminObject.LocalizedName = en;
            }

            //Set InternalName
            adminObject.InternalName = en;

            var query = new Query();

            //in update, do not remove these lines please
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType),
                                   Query.GetSqlValue(adminObject.NetsportId));


            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);


            //Create datatable parameter
            string translatedLabelEN = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabels.FirstOrDefault(l => l.AdmLanguage == AdminLanguage.English).LabelTranslation, dbLengthLabelCh);
            // Builds one {language id, text} row per translation entry. Empty text is replaced by
            // the English text, so every language gets a row. For example, English "Goal" and an
            // empty French entry both send "Goal".
            object[][] insertRows = new object[adminObject.TranslatedNetsportLabels.Count][];

            for (int icount = 0; icount < insertRows.Length; icount++)
            {
                if (!string.IsNullOrEmpty(adminObject.TranslatedNetsportLabels[icount].LabelTranslation))
                {
                    insertRows[icount] = new object[]{
                        (int)adminObject.TranslatedNetsportLabels[icount].AdmLanguage,
                        StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabels[icount].LabelTranslation, dbLengthLabelCh)
                    };
                }
                else
                {
                    insertRows[icount] = new object[]{
                        (int) adminObject.TranslatedNetsportLabels[icount].AdmLanguage,
                        translatedLabelEN
                    };
                }

            }
           
            DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, insertRows);

           

            query.CreateParameter("@TVP_LOCALIZED_NAMES", dt);
            // An association table is added only when the helper returns one; a null result leaves
            // that parameter out of the call.
            DataTable associationtable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            if(associationtable != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED",associationtable );
            DataTable associationremovedtable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (associationremovedtable != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", associationremovedtable);

                // Runs whether isUpdate is true or false.
                query.ExecuteProcedure(Database.Admin, PI_ADMIN_LABEL);
                adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;



            return adminObject;
        }

        /// <summary>
        /// Has no body; associations are sent inside SaveAdminObject instead.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language,
                                                        ref List<IBaseAdminAssociationInfo> addedAssociations,
                                                        ref List<IBaseAdminAssociationInfo> removedAssociations,
                                                        AdminUserListable user)
        {
        }

        /// <summary>
        /// Deletes by id, using the parameter name QueryHelper gives for the Label type.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Label), netsportId);

            query.ExecuteProcedure(Database.Admin, PD_ADMIN_LABEL);
        }

        /// <summary>
        /// Fills translations from one row per language. Rows with null text are skipped and leave
        /// that entry unchanged. The LAN_ID value is unboxed straight to AdminLanguage, and the
        /// matching entry must already be in TranslatedNetsportLabels.
        /// </summary>
        protected override void FillAdminObject(AdminLabelEntity adminObject)
        {
            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Label),
                                  adminObject.NetsportId);

            DataRowCollection resultTable = query.GetRowsFromSP(Database.Admin, PS_ADMIN_LABEL);

            if (resultTable != null && resultTable.Count > 0)
            {
                foreach (DataRow row in resultTable)
                {
                    if (row["LABEL_CH"] != DBNull.Value)
                    {
                        //Parse language key
                        var lang =
                            (AdminLanguage)row["LAN_ID"];
                        adminObject.TranslatedNetsportLabels.FirstOrDefault(l => l.AdmLanguage == lang).LabelTranslation =
                                    (string)row["LABEL_CH"];
                        }
                }
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Label; }
        }

        protected override AdminLabelEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminLabelEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Produces one name per translation entry, in collection order. Entries with a language
        /// set and non-empty text are marked translated. The rest, including NotSet entries, get
        /// the English text with IsTranslated false. All names are trimmed to
        /// DB_LENGTH_ENTITY_NAME.
        /// </summary>
        protected override List<BaseAdminEntityFactory.AdminLocalizedName> GetLocalizedNameList(AdminLabelEntity entity, bool isUpdate)
        {
            var localizedNameList = new List<BaseAdminEntityFactory.AdminLocalizedName>(25);

            //Set internal localization to English if there's no translation
            var defaultLabel = entity.TranslatedNetsportLabels.FirstOrDefault(l => l.AdmLanguage == AdminLanguage.English).LabelTranslation;

            //If the label is available, we fill the list with translated labels
            foreach (var translatedLabel in entity.TranslatedNetsportLabels)
            {
                if (translatedLabel.AdmLanguage != AdminLanguage.NotSet && translatedLabel.LabelTranslation != null &&
                    translatedLabel.LabelTranslation != "")
                {
                    localizedNameList.Add(new BaseAdminEntityFactory.AdminLocalizedName
                        {
                            Language = translatedLabel.AdmLanguage,
                            Name = StringUtil.TrimCompleteWordsToLength(translatedLabel.LabelTranslation, DB_LENGTH_ENTITY_NAME),
                            IsTranslated = true
                        });
                }
                else
                {
					localizedNameList.Add(new BaseAdminEntityFactory.AdminLocalizedName
					{
						Language = translatedLabel.AdmLanguage,
						Name = StringUtil.TrimCompleteWordsToLength(defaultLabel, DB_LENGTH_ENTITY_NAME),
						IsTranslated = false
					});
				}
            }
            return localizedNameList;
        }
			
		#endregion Overrides
    }
}
