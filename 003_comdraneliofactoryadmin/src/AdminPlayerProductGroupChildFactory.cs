/*
 * Loads and saves player product groups in the services database. FillAdminObject reads the group
 * name and classification from the first returned row and mirrors the name into both netsport
 * labels. SaveAdminObject derives labels and names from GrpName. It sends name, classification and
 * any added or removed associations as table-valued parameters to the insert procedure, then reads
 * the resulting id back from an output parameter. The factory's data type is Ply_PrdGroupChild,
 * while the read uses the Ply_PrdGroup type string for its id parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
	public class AdminPlayerProductGroupChildFactory : BaseAdminEntityAddInfoFactory<AdminPlayerProductGroupChildEntity>
	{
		#region CONSTS

		// PROCEDURES
        private const string PS_ADMIN_PLAYERGROUP = "V6PS_ADMIN_GRP_PRODUCTS";
        private const string PI_ADMIN_PLAYERGROUP = "V6PI_ADMIN_GRP_PRODUCTS";

		#endregion CONSTS
        
		#region PROTECTED_METHODS

		/// <summary>
		/// Fills the admin player product group.
		/// </summary>
		/// <param name="adminObject">The admin object.</param>
		protected override void FillAdminObject(AdminPlayerProductGroupChildEntity adminObject)
		{
			Query query = new Query();
			query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_PrdGroup), adminObject.NetsportId);

            // Only the first returned row is used; with no rows the entity keeps its current
            // values.
            var rowCol = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERGROUP);
			if (rowCol != null && rowCol.Count > 0)
			{
				var row = rowCol[0];
                if (row["GRP_NAME"] != DBNull.Value)
                {
                    // GRP_NAME feeds both TranslatedNetsportLabel and GrpName, and the
                    // classification is read only when the name is non-null.
                    adminObject.TranslatedNetsportLabel = (string)row["GRP_NAME"];
                    adminObject.GrpName = (string)row["GRP_NAME"];
                    if (row["GRP_CLASSIF"] != DBNull.Value)
                    {
                        adminObject.GrpClassification = (string)row["GRP_CLASSIF"];
                    }
                }
                // OriginalNetsportLabel is copied from TranslatedNetsportLabel even when GRP_NAME
                // was null, in which case it takes whatever label the entity already held.
                adminObject.OriginalNetsportLabel = adminObject.TranslatedNetsportLabel;


			}
        }
		#endregion PROTECTED_METHODS

        #region PUBLIC_METHODS
        /// <summary>
        /// Saves the admin player product group.
        /// </summary>
        /// <param name="adminObject">The admin object.</param>
        /// <param name="addedAssociations">The added associations.</param>
        /// <param name="removedAssociations">The removed associations.</param>
        /// <param name="isUpdate">if set to <c>true</c> the product group is being updated.</param>
        /// <param name="user">The user.</param> 
        /// <returns>AdminPlayerProductGroupChildEntity.</returns>
        protected override AdminPlayerProductGroupChildEntity SaveAdminObject(AdminPlayerProductGroupChildEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // GrpName is the source for every name on save: it becomes TranslatedNetsportLabel,
            // then LocalizedName trimmed to DB_LENGTH_ENTITY_NAME, then InternalName.
            adminObject.TranslatedNetsportLabel = adminObject.GrpName;
            adminObject.LocalizedName = adminObject.TranslatedNetsportLabel.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;
            
            Query query = new Query();
            // The id and output parameter names come from adminObject.DataType through
            // QueryHelper.GetTypeString, with "@OUTPUT_" marking the one read back after
            // execution.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            query.CreateParameter("@GRP_NAME", adminObject.GrpName);
            query.CreateParameter("@GRP_CLASSIF", adminObject.GrpClassification);

            // This list stays empty and is passed unchanged to both association table builders.
            var childrenDataTypesList = new List<AdminDataType>();

            DataTable TASSOCIATIONS_ADDED = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, childrenDataTypesList);

            // Each association table is sent only when the helper returns one; a null result
            // leaves that parameter out of the call entirely.
            if (TASSOCIATIONS_ADDED != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", TASSOCIATIONS_ADDED);
            }

            DataTable TASSOCIATIONS_REMOVED = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, childrenDataTypesList);

            if (TASSOCIATIONS_REMOVED != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", TASSOCIATIONS_REMOVED);
            }

            try
            {
                query.ExecuteProcedure(Database.Services, PI_ADMIN_PLAYERGROUP);
            }
            catch (Exception ex) {

                throw ex;
            }


            // After the procedure runs, the output id replaces NetsportId, so a new group comes
            // back carrying the id the procedure assigned.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotImplementedException();
        }
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_PrdGroup), netsportId);

        }
        #endregion PUBLIC_METHODS

        #region PROPERTIES
        /// <summary>
        /// This type, Ply_PrdGroupChild, is what adminObject.DataType resolves to in the save
        /// parameter names, unlike the Ply_PrdGroup string used when filling.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_PrdGroupChild; }
        }
        protected override AdminPlayerProductGroupChildEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerProductGroupChildEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            throw new NotImplementedException();
        }
        public override int AddInfoDomainId
        {
            get { throw new NotImplementedException(); }
        }
        public override string PS_ADMIN_ENTITY_ADD_INFO
        {
            get { throw new NotImplementedException(); }
        }
        public override string PU_ADMIN_ENTITY_ADD_INFO
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
