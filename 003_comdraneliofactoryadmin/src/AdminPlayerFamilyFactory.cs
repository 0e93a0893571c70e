/*
 * Reads, saves and deletes player-family records through stored procedures on the Data_Broker
 * database, and maps the first row returned onto an AdminPlayerFamilyEntity. GetObject builds a
 * new entity from an id, while FillAdminObject fills an entity it is given. Both run the same read
 * procedure over the same columns, and both resolve the three optional label ids through
 * AdminLabelF. SaveAdminObject sends the name, the label ids, the changed default products and the
 * association tables in one procedure call, then reads the stored id back from an output
 * parameter. GetProducts and GetDefaultPRdId are static lookups keyed by family id that need no
 * entity.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Each protected override supplies the family-specific step for the generic base factory, and
    /// DataType and GetInstance name the record kind and entity type.
    /// </summary>
    public class AdminPlayerFamilyFactory : BaseAdminEntityFactory<AdminPlayerFamilyEntity>
    {
        /// <summary>
        /// Read by both GetObject and FillAdminObject. Its first row must have PFM_Name and PFM_Id,
        /// and it may also carry the three EX_LBL_*Id columns.
        /// </summary>
        private const string PS_ADMIN_PRODUCTS_FAMILY = "V6PS_ADMIN_PLY_PRODUCTS_FAMILY";
        private const string PD_ADMIN_PRODUCTS_FAMILY = "V6PD_ADMIN_PLY_PRODUCTS_FAMILY";
        private const string PI_ADMIN_PRODUCTS_FAMILY = "V6PI_ADMIN_PLY_PRODUCTS_FAMILY";
        private const string PS_GET_PRODUCTS = "V6PS_GET_PRODUCTS";
        private const string PS_GET_DEFAULT_PRD = "V6PS_GET_DEFAULT_PRD";

        /// <summary>
        /// Builds a new entity instead of filling an existing one. When no row comes back, the
        /// entity is returned with only its language and user date set. Only the first row is read,
        /// even if the procedure returns more.
        /// </summary>
        public static AdminPlayerFamilyEntity GetObject(int NetsportId, AdminLanguage lang, AdminUserContactable user)
        {
            AdminPlayerFamilyEntity result = new AdminPlayerFamilyEntity(lang, new AdminUserDate(user));
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Family), NetsportId);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_ADMIN_PRODUCTS_FAMILY);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // A null PFM_Name skips every field below, so PfmId, NetsportId and the labels
                // keep what the constructor gave them.
                if (row["PFM_Name"] != System.DBNull.Value)
                {
                    result.TranslatedNetsportLabel = (string)row["PFM_Name"];
                    result.PfmName = (string)row["PFM_Name"];
                    result.PfmId = (int)row["PFM_Id"];
                    // NetsportId is overwritten with the PFM_Id read back, so the entity carries
                    // the id from the database rather than the argument.
                    result.NetsportId = result.PfmId;

                    // Each label column is optional in the result set, and a missing column leaves
                    // that label unset. A column that is present is cast to int, so it must not
                    // hold null.
                    if (row.Table.Columns.Contains("EX_LBL_ChoiceId"))
                    {
                        result.ExLblChoice = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_ChoiceId"], result.Language);
                    }

                    if (row.Table.Columns.Contains("EX_LBL_TeaserId"))
                    {
                        result.ExLblTeaser = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_TeaserId"], result.Language);
                    }

                    if (row.Table.Columns.Contains("EX_LBL_TitleId"))
                    {
                        result.ExLblTitle = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_TitleId"], result.Language);
                    }

                    // The ID properties are copied from the resolved labels, not from the raw
                    // columns. A label that resolves to null leaves its ID property unchanged.
                    if (result.ExLblChoice != null)
                    {
                        result.ExLblChoiceID = result.ExLblChoice.NetsportId;
                    }

                    if (result.ExLblTeaser != null)
                    {
                        result.ExLblTeaserID = result.ExLblTeaser.NetsportId;
                    }

                    if (result.ExLblTitle != null)
                    {
                        result.ExLblTitleID = result.ExLblTitle.NetsportId;
                    }
                }

                // This line runs even when PFM_Name is null; a DBNull value yields a null label
                // here.
                result.OriginalNetsportLabel = row["PFM_Name"] as string;
            }

            return result;
        }


        /// <summary>
        /// Performs the same read and mapping as GetObject, but onto the entity passed in, keyed by
        /// its current NetsportId. Only the order of the assignments differs.
        /// </summary>
        protected override void FillAdminObject(AdminPlayerFamilyEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Family), adminObject.NetsportId);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_ADMIN_PRODUCTS_FAMILY);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row["PFM_Name"] != System.DBNull.Value)
                {
                    adminObject.PfmId = (int)row["PFM_Id"];
                    adminObject.NetsportId = adminObject.PfmId;
                    adminObject.TranslatedNetsportLabel = (string)row["PFM_Name"];
                    adminObject.PfmName = (string)row["PFM_Name"];

                    if (row.Table.Columns.Contains("EX_LBL_ChoiceId"))
                    {
                        adminObject.ExLblChoice = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_ChoiceId"], adminObject.Language);
                    }

                    if (row.Table.Columns.Contains("EX_LBL_TeaserId"))
                    {
                        adminObject.ExLblTeaser = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_TeaserId"], adminObject.Language);
                    }

                    if (row.Table.Columns.Contains("EX_LBL_TitleId"))
                    {
                        adminObject.ExLblTitle = AdminFactoryHelper.AdminLabelF.Get((int)row["EX_LBL_TitleId"], adminObject.Language);
                    }

                    if (adminObject.ExLblChoice != null)
                    {
                        adminObject.ExLblChoiceID = adminObject.ExLblChoice.NetsportId;
                    }

                    if (adminObject.ExLblTeaser != null)
                    {
                        adminObject.ExLblTeaserID = adminObject.ExLblTeaser.NetsportId;
                    }

                    if (adminObject.ExLblTitle != null)
                    {
                        adminObject.ExLblTitleID = adminObject.ExLblTitle.NetsportId;
                    }

                }

                // Same as in GetObject: a null PFM_Name yields a null label here.
                adminObject.OriginalNetsportLabel = row["PFM_Name"] as string;
            }

        }

        /// <summary>
        /// Takes every stored name from PfmName. The translated label and InternalName get it
        /// unchanged, and LocalizedName gets it cut at whole words to DB_LENGTH_ENTITY_NAME.
        /// </summary>
        protected override AdminPlayerFamilyEntity SaveAdminObject(AdminPlayerFamilyEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            adminObject.TranslatedNetsportLabel = adminObject.PfmName;

            adminObject.InternalName = adminObject.PfmName;

            adminObject.LocalizedName = com.dranelio.toolkit.StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);

            Query query = new Query();
            // The id is passed through Query.GetSqlValue. The output parameter with the same type
            // name returns the id the procedure stored, and that id is written back to NetsportId
            // at the end.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, new string[] { adminObject.OriginalNetsportLabel }, new string[] { adminObject.TranslatedNetsportLabel }, DataTableHelper.TVP_INT_CHAR);

            query.CreateParameter("@PFM_Name", adminObject.PfmName);
            query.CreateParameter("@EX_LBL_ChoiceId", adminObject.ExLblChoiceID);
            query.CreateParameter("@EX_LBL_TeaserId", adminObject.ExLblTeaserID);
            query.CreateParameter("@EX_LBL_TitleId", adminObject.ExLblTitleID);

            // i indexes the rows of the table parameter while the foreach walks
            // ChangedPrdDefaults.
            int i = 0;
            // When ChangedPrdDefaults is null or empty, @DEFAULT_PRODUCTS is left out of the call.
            // Otherwise each entry becomes one three-value row in the order CntId, PrdId, Ordre,
            // matching TVP_INT_INT_INT. For example, two changed defaults fill rows 0 and 1.
            if(adminObject.ChangedPrdDefaults != null && adminObject.ChangedPrdDefaults.Length > 0)
            {
                object[][] tableParameter = new object[adminObject.ChangedPrdDefaults.Length][];

                foreach (AdminPlayerFamilyEntity.pfmCnt cnt in adminObject.ChangedPrdDefaults)
                {
                    tableParameter[i] = new object[3] { cnt.CntId, cnt.PrdId, cnt.Ordre };
                    i++;
                }

                DataTable setUpDefaultCnt = Query.CreateParameterDatatable(com.dranelio.data.DataTableHelper.TVP_INT_INT_INT, tableParameter);
                query.CreateParameter("@DEFAULT_PRODUCTS", setUpDefaultCnt);
            }

            // associationsType stays empty here and is passed to both table builders, whereas the
            // product factory adds Ply_Family to its list.
            List<AdminDataType> associationsType = new List<AdminDataType>();
            DataTable associationsAdded = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, associationsType);
            // When the helper returns null, the parameter is not sent at all; the same holds for
            // the removed table below.
            if (associationsAdded != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", associationsAdded);


            DataTable associationsRemoved = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, associationsType);
            if (associationsRemoved != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", associationsRemoved);


            query.ExecuteProcedure(Database.Data_Broker, PI_ADMIN_PRODUCTS_FAMILY);

            // The output value is cast straight to int, so the procedure must set it for the cast
            // to succeed.
            adminObject.NetsportId = (int)(query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value);
            return adminObject;
        }

        /// <summary>
        /// Copies both lists and treats null as empty, so the caller receives new lists through ref
        /// rather than seeing its own lists changed. When there is nothing to add or remove, the
        /// method returns before any procedure runs.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // every association type goes through the playerfamily's own association procedure
            addedAssociations = new List<IBaseAdminAssociationInfo>(addedAssociations ?? new List<IBaseAdminAssociationInfo>());
            removedAssociations = new List<IBaseAdminAssociationInfo>(removedAssociations ?? new List<IBaseAdminAssociationInfo>());
            if (addedAssociations.Count == 0 && removedAssociations.Count == 0)
                return;

            var query = new Query();
            // The id parameter takes its name from this factory's DataType, and unlike
            // SaveAdminObject this call also sends the user's id.
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            if (added != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
            DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (removed != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Data_Broker, "V6PI_ADMIN_PLY_PRODUCTS_FAMILY_ASSOC");

            // FilterAssociations runs only after the procedure succeeds. It works on the copied
            // lists, which the caller then sees through ref.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();

            // Only the family id is sent to the delete procedure.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Family), netsportId);

            query.ExecuteProcedure(Database.Data_Broker, PD_ADMIN_PRODUCTS_FAMILY);
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_Family; }
        }

        protected override AdminPlayerFamilyEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo,
            AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerFamilyEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when the family has no products, so callers
        /// must check for null. A repeated PRD_Id makes Add throw, and a null PRD_Name fails the
        /// string cast.
        /// </summary>
        public static Dictionary<int, string> GetProducts(int pfmId){

            Dictionary<int, string> items = null;

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Family), pfmId);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_GET_PRODUCTS);

            if (rows != null && rows.Count > 0)
            {
                items = new Dictionary<int, string>();
                foreach (DataRow row in rows)
                {
                    items.Add((int)row["PRD_Id"], (string)row["PRD_Name"]);
                }
            }

            return items;
        }

        /// <summary>
        /// Returns -1 when no row comes back for the given family and CNT_ID pair. Otherwise it
        /// returns PRD_IdDefault from the first row; for example, a first row holding 42 gives 42.
        /// </summary>
        public static int GetDefaultPRdId(int pfmId, int cnt_Id) 
        {
            int prdId = -1;
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Family), pfmId);
            query.CreateParameter("@CNT_ID", cnt_Id);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_GET_DEFAULT_PRD) ;

            if (rows != null && rows.Count > 0)
            {
                prdId = (int)rows[0]["PRD_IdDefault"];
            }

            return prdId;
        }


    }
}
