/*
 * Reads, saves and deletes player-product records through stored procedures on Data_Broker, and
 * loads a vignette configuration from an XML file. GetObject and FillAdminObject map the first row
 * of the read procedure onto a product entity, resolve its label, and turn PRD_LAN_ID into a
 * PlayerLanguages value. SaveAdminObject derives the names from PrdName, sends the product fields
 * with Ply_Family association tables, and reads the stored id back. SaveAdminObjectAssociations
 * passes association saving to a base helper with Ply_Family as the type. The add-info members are
 * not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.Properties;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.factory.admin
{
    public class AdminPlayerProductFactory : BaseAdminEntityAddInfoFactory<AdminPlayerProductEntity>
    {
        /// <summary>
        /// Read by both GetObject and FillAdminObject; only its first row is used.
        /// </summary>
        private const string PS_ADMIN_PLAYERPRODUCT = "V6PS_ADMIN_PRD_PRODUCTS";
        private const string PD_ADMIN_PLAYERPRODUCT = "V6PD_ADMIN_PRD_PRODUCTS";
        private const string PI_ADMIN_PLAYERPRODUCT = "V6PI_ADMIN_PRD_PRODUCTS";


        /// <summary>
        /// Returns a new entity, which carries only its language and user date when no row comes
        /// back. The null check uses PRD_Name and the reads use PRD_NAME. DataRow column lookup
        /// falls back to a case-insensitive match, so both names reach the same column.
        /// </summary>
        public static AdminPlayerProductEntity GetObject(int NetsportId, AdminLanguage lang, AdminUserContactable user)
        {
            AdminPlayerProductEntity result = new AdminPlayerProductEntity(lang, new AdminUserDate(user));
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Product), NetsportId);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_ADMIN_PLAYERPRODUCT);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row["PRD_Name"] != System.DBNull.Value)
                {
                    result.TranslatedNetsportLabel = (string)row["PRD_NAME"];
                    result.PrdName = (string)row["PRD_NAME"];

                    result.PrdId = (int)row["PRD_ID"];
                    result.PfmId = (int)row["PFM_ID"];
                    result.NetsportId = result.PrdId;

                    // A null PRD_LABEL, or a label id that resolves to null, leaves ExLabelPrdCh
                    // and ExLabelPrdId as they were.
                    if (row["PRD_LABEL"] != System.DBNull.Value)
                    {
                        AdminLabelEntity labelEntity = AdminFactoryHelper.AdminLabelF.Get((int)row["PRD_LABEL"], result.Language);
                        if (labelEntity != null)
                        {
                            result.ExLabelPrdCh = labelEntity.InternalName;
                            result.ExLabelPrdId = labelEntity.NetsportId; 
                        }
                    }

                    // The TV schedule channel is optional, and a null value leaves
                    // ExTvScheduleChannelId as constructed.
                    if (row["EX_TVSCHEDULE_CHANNEL_ID"] != System.DBNull.Value)
                    {
                        result.ExTvScheduleChannelId = (int)row["EX_TVSCHEDULE_CHANNEL_ID"];
                    }

                    // PRD_VIGNETTE and TPR_ID are cast without a null check, so the row must hold
                    // values for both.
                    result.PrdVignetteUrl = (string)row["PRD_VIGNETTE"];
                    result.TprId = (int)row["TPR_ID"];
                    // A null PRD_LAN_ID gives an empty string through ToString and is replaced by
                    // -1 before the name lookup. The name is then parsed back into the enum, so a
                    // stored 2 becomes the PlayerLanguages member whose value is 2. A value with
                    // no member gives a null name, and Parse rejects that with an exception.
                    string strLan = System.Enum.GetName(typeof(PlayerLanguages), row["PRD_LAN_ID"].ToString() != "" ? row["PRD_LAN_ID"] : -1 );
                    result.PrdLangage = (PlayerLanguages)System.Enum.Parse(typeof(PlayerLanguages), strLan);

                } 

                // Copies TranslatedNetsportLabel after the null check, so when PRD_Name is null it
                // copies whatever the constructor left there.
                result.OriginalNetsportLabel = result.TranslatedNetsportLabel;
               
            }

            return result;
        }


        /// <summary>
        /// Performs the same read and mapping as GetObject onto the entity passed in, keyed by its
        /// current NetsportId.
        /// </summary>
        protected override void FillAdminObject(AdminPlayerProductEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Product), adminObject.NetsportId);

            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_ADMIN_PLAYERPRODUCT);
        
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row["PRD_Name"] != System.DBNull.Value)
                {
                    adminObject.TranslatedNetsportLabel = (string)row["PRD_NAME"];
                    adminObject.PrdName = (string)row["PRD_NAME"];
                   
                    adminObject.PrdId = (int)row["PRD_ID"];
                    adminObject.PfmId = (int)row["PFM_ID"];
                    adminObject.NetsportId = adminObject.PrdId;
                    if (row["PRD_LABEL"] != System.DBNull.Value)
                    {
                        AdminLabelEntity labelEntity = AdminFactoryHelper.AdminLabelF.Get((int)row["PRD_LABEL"], adminObject.Language);
                        if (labelEntity != null)
                        {
                            adminObject.ExLabelPrdCh = labelEntity.InternalName;
                            adminObject.ExLabelPrdId = labelEntity.NetsportId;
                        }
                    }

                    if (row["EX_TVSCHEDULE_CHANNEL_ID"] != System.DBNull.Value)
                    {
                        adminObject.ExTvScheduleChannelId = (int)row["EX_TVSCHEDULE_CHANNEL_ID"];
                    }

                    adminObject.PrdVignetteUrl = (string)row["PRD_VIGNETTE"];
                    adminObject.TprId = (int)row["TPR_ID"];

                    string strLan = System.Enum.GetName(typeof(PlayerLanguages), row["PRD_LAN_ID"].ToString() != "" ? row["PRD_LAN_ID"] : -1);
                    adminObject.PrdLangage = (PlayerLanguages)System.Enum.Parse(typeof(PlayerLanguages), strLan);
                }

                adminObject.OriginalNetsportLabel = adminObject.TranslatedNetsportLabel;
            }


        }

        /// <summary>
        /// Sets both labels to PrdName and LocalizedName to PrdName cut at whole words to
        /// DB_LENGTH_ENTITY_NAME. InternalName then takes that cut value, whereas the family
        /// factory uses the full name.
        /// </summary>
        protected override AdminPlayerProductEntity SaveAdminObject(AdminPlayerProductEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            adminObject.TranslatedNetsportLabel = adminObject.PrdName;
            adminObject.OriginalNetsportLabel = adminObject.PrdName;
            adminObject.LocalizedName = com.dranelio.toolkit.StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;

            Query query = new Query();
            // The key parameter takes PrdId rather than NetsportId, while the stored id still
            // comes back through the output parameter.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.PrdId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            query.CreateParameter("@PRD_Name", adminObject.PrdName);
            query.CreateParameter("@TPR_Id", adminObject.TprId);
            query.CreateParameter("@PRD_VignetteUrl", adminObject.PrdVignetteUrl);
            query.CreateParameter("@PRD_PictureId", adminObject.PrdPictureId);
            query.CreateParameter("@EX_LBL_ProductId", Query.GetSqlValue(adminObject.ExLabelPrdId));
            query.CreateParameter("@EX_TVSCHEDULE_CHANNEL_ID", Query.GetSqlValue(adminObject.ExTvScheduleChannelId));
            // The language is sent as its int value.
            query.CreateParameter("@PRD_LAN_ID", Query.GetSqlValue((int)(adminObject.PrdLangage)));


            // When NetsportId is -1 and the entity holds associations, those associations replace
            // the caller's added list through ref. They then go into the table below and back to
            // the caller.
            if (adminObject.NetsportId == -1 && (adminObject.Associations != null && adminObject.Associations.Count > 0))
            {
                addedAssociations = adminObject.Associations;
            }

            // Called before the association tables are built and given the same lists, so the
            // tables are made from the lists as they stand after this call.
            query.ManageMandatoryUniqueAssocQuery(AdminDataType.Ply_Family, adminObject,
                addedAssociations, removedAssociations, isUpdate);

            List<AdminDataType> associationsType = new List<AdminDataType>();

            // Ply_Family is the only association type passed to the table builders here.
            associationsType.Add(AdminDataType.Ply_Family);

            DataTable associationsAdded = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, associationsType);
            if (associationsAdded != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", associationsAdded);

            DataTable associationsRemoved = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, associationsType);
            if (associationsRemoved != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", associationsRemoved);

            query.ExecuteProcedure(Database.Data_Broker, PI_ADMIN_PLAYERPRODUCT);

            // The output value is cast straight to int, so the procedure must set it.
            adminObject.NetsportId = (int)(query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value);
            return adminObject;
        }

        /// <summary>
        /// Passes the association procedure name and Ply_Family to the base helper, which does the
        /// actual saving.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            SaveAssociationsThroughProcedure(netsportId, ref addedAssociations, ref removedAssociations, user, Database.Data_Broker, "V6PI_ADMIN_PRD_PRODUCTS_ASSOC", AdminDataType.Ply_Family);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();

            // Only the product id is sent to the delete procedure.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_Product), netsportId);

            query.ExecuteProcedure(Database.Data_Broker, PD_ADMIN_PLAYERPRODUCT);
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_Product; }
        }

        protected override AdminPlayerProductEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo,
            AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerProductEntity(language, modificationInfo, dataProvider, wasTranslated);
        }


        /// <summary>
        /// Retrieve the Vignettes configuration file
        /// </summary>
        public VignettesConfig GetVignettesUrls()
        {
            // The file at the configured path is checked first. If it is missing, the method logs
            // and throws ApplicationException before opening anything.
            var vignettesConfig = new VignettesConfig();
            var fileVignettes = new FileInfo(Settings.Default.PlayerProductsVignettesFilePath);

            if (!fileVignettes.Exists)
            {
                Log.Error(
                "Cannot find the configuration File For Smooth Product Vignettes (Add the property setting in .config file [PlayerProductsVignettesFilePath]");

                throw new ApplicationException("Cannot find the configuration File For Smooth Product vignettes (Add the property in .config file [PlayerProductsVignettesFilePath]");
            }

            Log.Info("Loading Product Vignettes Configuration File {0} ...",
                Settings.Default.PlayerProductsVignettesFilePath);

            // Deserialize the XML File
            try
            {
                // If CanDeserialize reports that the root does not match VignettesConfig, nothing
                // is thrown and the method falls through to return an empty config. Any exception
                // while creating the reader or deserializing is logged with the original exception
                // and replaced by a new ApplicationException.
                vignettesConfig = new VignettesConfig();
                var serializer = new XmlSerializer(typeof(VignettesConfig));
                XmlReader reader = XmlReader.Create(Settings.Default.PlayerProductsVignettesFilePath);
                if (serializer.CanDeserialize(reader))
                {
                    vignettesConfig = (VignettesConfig)serializer.Deserialize(reader);
                    return vignettesConfig;
                }
            }
            catch (Exception deserialisationEx)
            {
                Log.Error("Cannot Deserialize the Configuration File {0}.", deserialisationEx,
                    Settings.Default.PlayerProductsVignettesFilePath);
                throw new ApplicationException("Cannot deserialize the configuration File For Product vignettes");

            }

            return vignettesConfig;
        }

        /// <summary>
        /// Always throws, whatever the arguments.
        /// </summary>
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reading the domain id or either procedure name below throws NotSupportedException,
        /// because this factory defines none of them.
        /// </summary>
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
