/*
 * Reads, saves and deletes player streams through three stored procedures on the Services
 * database. Reading exists twice. The static GetObject builds a fresh entity from an id and also
 * fills its id and product id. FillAdminObject fills an entity whose NetsportId is already set and
 * leaves those two fields alone. Both copy only the first row and resolve the screen label through
 * the label factory. SaveAdminObject passes every stream field, the product link and the added and
 * removed association tables in one procedure call, then takes the resulting id from an output
 * parameter.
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
    public class AdminPlayerStreamFactory : BaseAdminEntityAddInfoFactory<AdminPlayerStreamEntity>
    {
        #region PROCEDURES

        /// <summary>
        /// Read procedure shared by GetObject and FillAdminObject, keyed on the Ply_Stream type
        /// string.
        /// </summary>
        private const string PS_ADMIN_PLAYERSTREAM = "V6PS_ADMIN_STR_STREAMS";
        /// <summary>
        /// Delete procedure used by DeleteAdminObject.
        /// </summary>
        private const string PD_ADMIN_PLAYERSTREAM = "V6PD_ADMIN_STR_STREAMS";
        /// <summary>
        /// Save procedure used by SaveAdminObject for new and existing streams alike; isUpdate
        /// reaches only the association helper, not this call.
        /// </summary>
        private const string PI_ADMIN_PLAYERSTREAM = "V6PI_ADMIN_STR_STREAMS";

        #endregion

        /// <summary>
        /// Needs no factory instance: it builds an entity in the given language, with modification
        /// info from user and AdminDataProvider.None, then fills it from the first returned row.
        /// With no rows the caller gets the bare entity, whose NetsportId is not set from the
        /// requested id.
        /// </summary>
        public static AdminPlayerStreamEntity GetObject(int NetsportId, AdminLanguage lang, AdminUserContactable user)
        {
            var returnObj = new AdminPlayerStreamEntity(lang, new AdminUserDate(user), AdminDataProvider.None, false);
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Stream), NetsportId);
            DataRowCollection dbCollec = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERSTREAM);
            if (dbCollec != null && dbCollec.Count > 0)
            {
                DataRow dbRow = dbCollec[0];

                // Every field, the id and product id included, is read only when STR_NAME is
                // non-NULL. STR_ID and PRD_ID are cast without a NULL check, so a NULL in either
                // throws InvalidCastException.
                if (dbRow["STR_NAME"] != System.DBNull.Value)
                {
                    returnObj.TranslatedNetsportLabel = (string)dbRow["STR_NAME"];
                    returnObj.StrName = (string)dbRow["STR_NAME"];
                    returnObj.NetsportId = (int)dbRow["STR_ID"];
                    returnObj.PrdId = (int)dbRow["PRD_ID"];

                    if (dbRow["STR_URL"] != System.DBNull.Value)
                    {
                        returnObj.StrUrl = (string) dbRow["STR_URL"];
                    }

                    if (dbRow["STR_ISDEFAULT"] != System.DBNull.Value)
                    {
                        returnObj.StrIsDefault = (bool)dbRow["STR_ISDEFAULT"];
                    }

                    if (dbRow["STR_ORDER"] != System.DBNull.Value)
                    {
                        returnObj.StrOrder = (int)dbRow["STR_ORDER"];
                    }

                    // SCREEN_LBL holds the label id as text. For example, "42" is parsed to 42 and
                    // looked up in the entity's language, while non-numeric text makes int.Parse
                    // throw FormatException. If the lookup returns null, StrLblId and StrLblCh
                    // keep their previous values.
                    if (dbRow["SCREEN_LBL"] != System.DBNull.Value)
                    {
                        AdminLabelEntity adminLbl = AdminFactoryHelper.AdminLabelF.Get(int.Parse((string)dbRow["SCREEN_LBL"]),returnObj.Language);
                        if (adminLbl != null)
                        {
                            returnObj.StrLblId = adminLbl.NetsportId;
                            returnObj.StrLblCh = adminLbl.InternalName;
                        }
                    }

                    // Trailing white space is removed, so "A1  " is stored as "A1".
                    if (dbRow["STR_SLOT"] != System.DBNull.Value)
                    {
                        returnObj.StrSlot = ((string) dbRow["STR_SLOT"]).TrimEnd();
                    }

                    if (dbRow["STR_BROADCATED_BL"] != System.DBNull.Value)
                    {
                        returnObj.StrBroadcasted = (int) dbRow["STR_BROADCATED_BL"];
                    }
                }

                // Set even when STR_NAME was NULL, so after a load the original label always
                // equals the translated one.
                returnObj.OriginalNetsportLabel = returnObj.TranslatedNetsportLabel;
            }

            return returnObj;
        }


        /// <summary>
        /// Uses the same column mapping as GetObject but is keyed on the entity's own NetsportId.
        /// STR_ID and PRD_ID are not copied, so the id and product id already on the entity survive
        /// the fill.
        /// </summary>
        protected override void FillAdminObject(AdminPlayerStreamEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Stream), adminObject.NetsportId);

            DataRowCollection dbCollec = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERSTREAM);

            if (dbCollec != null && dbCollec.Count > 0)
            {
                DataRow dbRow = dbCollec[0];
                if (dbRow["STR_NAME"] != System.DBNull.Value)
                {
                    adminObject.TranslatedNetsportLabel = (string)dbRow["STR_NAME"];
                    adminObject.StrName = (string)dbRow["STR_NAME"];

                    if (dbRow["STR_URL"] != System.DBNull.Value)
                    {
                        adminObject.StrUrl = (string)dbRow["STR_URL"];
                    }

                    if (dbRow["STR_ISDEFAULT"] != System.DBNull.Value)
                    {
                        adminObject.StrIsDefault = (bool)dbRow["STR_ISDEFAULT"];
                    }

                    if (dbRow["STR_ORDER"] != System.DBNull.Value)
                    {
                        adminObject.StrOrder = (int)dbRow["STR_ORDER"];
                    }

                    if (dbRow["SCREEN_LBL"] != System.DBNull.Value)
                    {
                        // Same text-to-id label lookup as in GetObject, with the same
                        // FormatException on non-numeric text.
                        AdminLabelEntity adminLbl = AdminFactoryHelper.AdminLabelF.Get(int.Parse((string)dbRow["SCREEN_LBL"]), adminObject.Language);
                        if (adminLbl != null)
                        {
                            adminObject.StrLblId = adminLbl.NetsportId;
                            adminObject.StrLblCh = adminLbl.InternalName;
                        }
                    }

                    if (dbRow["STR_SLOT"] != System.DBNull.Value)
                    {
                        adminObject.StrSlot = ((string)dbRow["STR_SLOT"]).TrimEnd();

                    }

                    if (dbRow["STR_BROADCATED_BL"] != System.DBNull.Value)
                    {
                        adminObject.StrBroadcasted = (int)dbRow["STR_BROADCATED_BL"];
                    }
                }

                adminObject.OriginalNetsportLabel = adminObject.TranslatedNetsportLabel;
            }
        }

        protected override AdminPlayerStreamEntity SaveAdminObject(AdminPlayerStreamEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Labels follow StrName. LocalizedName and InternalName get TrimCompleteWordsToLength
            // at DB_LENGTH_ENTITY_NAME, so they may be shorter than StrName, which is sent in
            // full.
            adminObject.TranslatedNetsportLabel = adminObject.StrName;
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;
            var query2 = new Query();
            var query = new Query();
            // The id and output parameter names share the entity's type string, and the output
            // name is rebuilt identically when the id is read back.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@STR_Name", adminObject.StrName);
            query.CreateParameter("@STR_Url", adminObject.StrUrl);
            query.CreateParameter("@STR_IsDefault", adminObject.StrIsDefault);
            query.CreateParameter("@STR_Order", adminObject.StrOrder);
            // The label id is sent as text, mirroring SCREEN_LBL, which the read path parses with
            // int.Parse; for example, StrLblId 42 is sent as "42".
            query.CreateParameter("@EX_LBL_ScreenId", adminObject.StrLblId.ToString());
            query.CreateParameter("@STR_SLOT", Query.GetSqlValue(adminObject.StrSlot));
            query.CreateParameter("@STR_BROADCATED_BL", Query.GetSqlValue(adminObject.StrBroadcasted));

            // Called with Ply_Product and the isUpdate flag on the same query and lists, before
            // the association tables are built from those lists.
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Ply_Product, adminObject, addedAssociations, removedAssociations, isUpdate);

            // Ply_Product is the only type listed, and the same list is given to the helper for
            // both the added and the removed tables.
            var validatedTypes = new List<AdminDataType>();
            validatedTypes.Add(AdminDataType.Ply_Product);

            DataTable addedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, validatedTypes);
            // Each table parameter is added only when the helper returns a table.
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
                query.ExecuteProcedure(Database.Services, PI_ADMIN_PLAYERSTREAM);
            }
            catch (Exception e)
            {
                throw e;
            }


            // Reached only when the procedure succeeds. The output id replaces NetsportId, so a
            // new stream returns with its database id.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;


            return adminObject;
        }

        /// <summary>
        /// Throws NotSupportedException; associations are sent with SaveAdminObject's procedure
        /// call instead.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Deletes by id alone through the delete procedure; user is not used.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            

            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Stream), netsportId);

            query.ExecuteProcedure(Database.Services, PD_ADMIN_PLAYERSTREAM);
        }

        /// <summary>
        /// Identifies this factory as handling Ply_Stream, the same type whose string names the id
        /// parameter in every query here.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_Stream; }
        }

        protected override AdminPlayerStreamEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerStreamEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// This method and the three properties below all throw NotSupportedException, so add-info
        /// operations are unavailable for streams.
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
