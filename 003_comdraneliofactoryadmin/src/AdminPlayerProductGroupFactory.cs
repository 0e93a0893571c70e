/*
 * Loads and saves player product groups through stored procedures on the Services database,
 * overriding the hooks of BaseAdminEntityAddInfoFactory for this entity type. FillAdminObject
 * reads a group's name and classification by its id. SaveAdminObject sends the name, the
 * classification and the added and removed association tables in one procedure call. It then
 * copies the id returned in an output parameter back onto the entity. Associations travel with
 * that save call rather than through SaveAdminObjectAssociations, which throws
 * NotSupportedException, as does every add-info member.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminPlayerProductGroupFactory : BaseAdminEntityAddInfoFactory<AdminPlayerProductGroupEntity>
    {
        #region PROCEDURES

        /// <summary>
        /// Read procedure used by FillAdminObject.
        /// </summary>
        private const string PS_ADMIN_PLAYERGROUP = "V6PS_ADMIN_GRP_PRODUCTS";
        /// <summary>
        /// Save procedure used by SaveAdminObject for new and existing groups alike; the isUpdate
        /// flag is not passed to it.
        /// </summary>
        private const string PI_ADMIN_PLAYERGROUP = "V6PI_ADMIN_GRP_PRODUCTS";

        #endregion

        /// <summary>
        /// Looks up the group by adminObject.NetsportId and copies only the first returned row;
        /// with no rows the entity is left untouched. The parameter name is "@" plus the type
        /// string of Ply_PrdGroup, and it must match the procedure's parameter.
        /// </summary>
        protected override void FillAdminObject(AdminPlayerProductGroupEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_PrdGroup), adminObject.NetsportId);

            DataRowCollection dbCollec = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERGROUP);

            if (dbCollec != null && dbCollec.Count > 0)
            {
                DataRow dbRow = dbCollec[0];
                // The classification is read only when the name is non-NULL, so a row with a NULL
                // name leaves both name fields and the classification as they were.
                if (dbRow["GRP_NAME"] != System.DBNull.Value)
                {
                    adminObject.TranslatedNetsportLabel = (string) dbRow["GRP_NAME"];
                    adminObject.GrpName = (string) dbRow["GRP_NAME"];


                    if ( dbRow["GRP_CLASSIF"] != System.DBNull.Value)
                    {
                        adminObject.GrpClassification = (string)dbRow["GRP_CLASSIF"];
                    }
                }

                

                // Runs whether or not the name was read, so after a load the original and
                // translated labels are equal.
                adminObject.OriginalNetsportLabel = adminObject.TranslatedNetsportLabel;
            }

            
        }

        protected override AdminPlayerProductGroupEntity SaveAdminObject(AdminPlayerProductGroupEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
           

            AdminEntityFactory entityF = new AdminEntityFactory();
            // Labels are derived from GrpName. LocalizedName and InternalName get the result of
            // TrimCompleteWordsToLength at DB_LENGTH_ENTITY_NAME, so they may be shorter than the
            // label, while GrpName itself is sent unchanged.
            adminObject.TranslatedNetsportLabel = adminObject.GrpName;
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;
            
            int id = adminObject.NetsportId;



            var query = new Query();
            // Parameter names are built from the entity's DataType type string. The output
            // parameter uses the same string with an OUTPUT_ prefix and must be read back under
            // the identical name after execution.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            query.CreateParameter("@GRP_NAME", adminObject.GrpName);
            query.CreateParameter("@GRP_CLASSIF", adminObject.GrpClassification);
            
            // No types are listed here, and this same empty list is handed to the helper for both
            // the added and the removed tables.
            var validatedTypes = new List<AdminDataType>();

            DataTable addedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, validatedTypes);
            // Each table parameter is added only when the helper returns a table, so the procedure
            // is called without it otherwise.
            if (addedAssociationsDataTable != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", addedAssociationsDataTable);
            }

            DataTable removedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, validatedTypes);
            if (removedAssociationsDataTable != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removedAssociationsDataTable);
            }

            try
            {
                query.ExecuteProcedure(Database.Services, PI_ADMIN_PLAYERGROUP);
            }
            catch (System.Exception e)
            {
                throw e;
            }


            // Reached only when the procedure succeeds. The id from the output parameter replaces
            // NetsportId, so a new group comes back carrying its database id, and the cast expects
            // the procedure to have set an integer.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;


            return adminObject;
        }

        /// <summary>
        /// Throws NotSupportedException; associations reach the database inside SaveAdminObject's
        /// procedure call instead.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new System.NotSupportedException();
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Stream), netsportId);

        }

        /// <summary>
        /// Identifies this factory as handling Ply_PrdGroup.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_PrdGroup; }
        }

        protected override AdminPlayerProductGroupEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerProductGroupEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// This method and the three properties below all throw NotSupportedException, so add-info
        /// operations are unavailable through this factory.
        /// </summary>
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            throw new System.NotSupportedException();
        }

        public override int AddInfoDomainId
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public override string PS_ADMIN_ENTITY_ADD_INFO
        {
            get 
            {
                throw new System.NotSupportedException();
            }
        }

        public override string PU_ADMIN_ENTITY_ADD_INFO
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
