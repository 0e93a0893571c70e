/*
 * Reads, saves and deletes video premium groups through stored procedures on the Services
 * database. On save it also appends a matching rule to an XML rules file on a file share.
 * GetObject builds an entity from an id, including its product, competition, event, sport and
 * video ids, while FillAdminObject fills only the name of an entity whose id is already set.
 * SaveAdminObject first runs the save procedure with the product link, the optional sport, event,
 * video and competition links and the association tables, then takes the new id from an output
 * parameter. Only after that does it edit the XML file, so a failure there leaves the database row
 * already written.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminPlayerVideoPremiumGroupFactory : BaseAdminEntityAddInfoFactory<AdminPlayerVideoPremiumGroupEntity>
    {
        #region PROCEDURES

        /// <summary>
        /// Read procedure shared by GetObject and FillAdminObject.
        /// </summary>
        private const string PS_ADMIN_PLAYERVPG = "V6PS_ADMIN_VPG_VIDEO_PREMIUM_GROUP";
        /// <summary>
        /// Delete procedure used by DeleteAdminObject.
        /// </summary>
        private const string PD_ADMIN_PLAYERVPG = "V6PD_ADMIN_VPG_VIDEO_PREMIUM_GROUP";
        /// <summary>
        /// Save procedure used by SaveAdminObject; its output parameter carries the group's id.
        /// </summary>
        private const string PI_ADMIN_PLAYERVPG = "V6PI_ADMIN_VPG_VIDEO_PREMIUM_GROUP";

        #endregion

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// Static loader that needs no factory instance. It returns a bare entity built from lang
        /// and user when no row comes back, otherwise one filled from the first row only.
        /// </summary>
        public static AdminPlayerVideoPremiumGroupEntity GetObject(int NetsportId, AdminLanguage lang, AdminUserContactable user)
        {
            var returnObj = new AdminPlayerVideoPremiumGroupEntity(lang, new AdminUserDate(user), AdminDataProvider.None, false);
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_VideoPremiumGroup), NetsportId);
            DataRowCollection dbCollec = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERVPG);
            if (dbCollec != null && dbCollec.Count > 0)
            {
                DataRow dbRow = dbCollec[0];

                // Fields are copied only when VPG_NAME is non-NULL, and both VpgId and NetsportId
                // come from VPG_ID.
                if (dbRow["VPG_NAME"] != System.DBNull.Value)
                {
                    returnObj.VpgId = (int)dbRow["VPG_ID"];
                    returnObj.NetsportId = returnObj.VpgId;

                    returnObj.TranslatedNetsportLabel = (string)dbRow["VPG_NAME"];
                    returnObj.VpgName = (string)dbRow["VPG_NAME"];
                    returnObj.PrdId = (int) dbRow["PRD_ID"];
                    // A NULL optional id becomes -1 because DBNull renders as an empty string; for
                    // example, COMP_ID NULL gives CompId -1 and COMP_ID 57 gives 57. The same rule
                    // applies to the event, sport and video ids below.
                    returnObj.CompId = dbRow["COMP_ID"].ToString() != "" ? (int) dbRow["COMP_ID"] : -1;
                    returnObj.EvtId = dbRow["EVT_ID"].ToString() != "" ? (int) dbRow["EVT_ID"] : -1;
                    returnObj.SpoId = dbRow["SPO_ID"].ToString() != "" ? (int) dbRow["SPO_ID"] : -1;
                    returnObj.VidId = dbRow["VID_ID"].ToString() != "" ? (int)dbRow["VID_ID"] : -1;
                }

                // Set even when the name was NULL, so after a load the original label always
                // equals the translated one.
                returnObj.OriginalNetsportLabel = returnObj.TranslatedNetsportLabel;
            }

            return returnObj;
        }


        #endregion

        #region PROTECTED FUNCTIONS

        /// <summary>
        /// Fills only the name and labels. The product and optional ids that GetObject reads are
        /// left as they already are on the entity.
        /// </summary>
        protected override void FillAdminObject(AdminPlayerVideoPremiumGroupEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_VideoPremiumGroup), adminObject.NetsportId);

            DataRowCollection dbCollec = query.GetRowsFromSP(Database.Services, PS_ADMIN_PLAYERVPG);

            if (dbCollec != null && dbCollec.Count > 0)
            {
                DataRow dbRow = dbCollec[0];
                if (dbRow["VPG_NAME"] != System.DBNull.Value)
                {
                    adminObject.TranslatedNetsportLabel = (string)dbRow["VPG_NAME"];
                    adminObject.VpgName = (string)dbRow["VPG_NAME"];
                }

                adminObject.OriginalNetsportLabel = adminObject.TranslatedNetsportLabel;
            }
        }

        protected override AdminPlayerVideoPremiumGroupEntity SaveAdminObject(AdminPlayerVideoPremiumGroupEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Labels follow VpgName. LocalizedName and InternalName get TrimCompleteWordsToLength
            // at DB_LENGTH_ENTITY_NAME, while VpgName is sent in full.
            adminObject.TranslatedNetsportLabel = adminObject.VpgName;
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;
            var query = new Query();
            // The id and output parameter names share the entity's type string, and the output
            // name is rebuilt identically when the id is read back.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateParameter("@VPG_NAME", adminObject.VpgName);
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // The product link is handled with the isUpdate flag, while the four optional links
            // below take no such flag. All of them run on the same query and lists before the
            // association tables are built.
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Ply_Product, adminObject, addedAssociations, removedAssociations, isUpdate);

            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations);
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Event, adminObject, addedAssociations, removedAssociations);
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Video, adminObject, addedAssociations, removedAssociations);
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Competition, adminObject, addedAssociations, removedAssociations);

            // Lists every type handled above, and the same list goes to the helper for both the
            // added and the removed tables.
            var validatedTypes = new List<AdminDataType>();
            validatedTypes.Add(AdminDataType.Ply_Product);
            validatedTypes.Add(AdminDataType.Sport);
            validatedTypes.Add(AdminDataType.Event);
            validatedTypes.Add(AdminDataType.Video);
            validatedTypes.Add(AdminDataType.Competition);


            DataTable addedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, validatedTypes);
            if (addedAssociationsDataTable != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", addedAssociationsDataTable);
            }

            DataTable removedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, validatedTypes);
            if (removedAssociationsDataTable != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removedAssociationsDataTable);
            }

            // A procedure failure propagates from here before NetsportId or the XML file is
            // touched.
            query.ExecuteProcedure(Database.Services, PI_ADMIN_PLAYERVPG);

            // The output id replaces NetsportId; the rule-file step below runs only once this has
            // succeeded.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            //Add to RULES.XML
            XmlDocument ruleDocument = new XmlDocument();
            // Keeps the document from resolving external resources such as DTDs while loading.
            ruleDocument.XmlResolver = null;

            // The whole file at this fixed share path is loaded and, when a rule is added, written
            // back in full.
            string rulesPath = "\\\\fileserver.example\\applis\\PremiumVodFeederService\\VodRules.xml";

            ruleDocument.Load(rulesPath);
            int existingRuleCount = 0;
            // Counts rules whose name attribute equals VpgName exactly, case included, and ignores
            // rules without a name attribute. Any match skips adding a rule, so saving the same
            // group again does not duplicate its rule.
            foreach (XmlNode ruleNode in ruleDocument.SelectNodes("/vodRules/rules/rule"))
            {
                XmlAttribute nameAttribute = ruleNode.Attributes["name"];
                if (nameAttribute != null && nameAttribute.Value == adminObject.VpgName)
                {
                    existingRuleCount++;
                }
            }
            if (existingRuleCount == 0)
            {
                /*Get Updated Info For Insert*/
                XmlNode rulesNode = ruleDocument.SelectSingleNode("vodRules").SelectSingleNode("rules");

                // refID and typeID stay -1 unless an added association supplies them.
                int refID = -1;

                int typeID = -1;
     

                

                /*Set Type Id*/
                foreach (IBaseAdminAssociationInfo info in addedAssociations)
                {
                    // Event associations are checked first. Within one loop the last match
                    // overwrites earlier ones, so with two added events the second one's id is
                    // used.
                    if ((info.Entity.DataType == AdminDataType.Event))
                    {
                        // Integer literals with leading zeros are plain decimal, so typeid is
                        // written as "3" here, "0" for sports and "12" for videos.
                        typeID = 003;                       
                        refID = info.Entity.NetsportId;
                    }
                }
                // Only newly added associations are looked at, so an update that keeps existing
                // associations finds no type and no rule is written.
                if (typeID == -1)
                {
                    // Sport associations are tried only when no event was added.
                    foreach (IBaseAdminAssociationInfo info in addedAssociations)
                    {
                        if ((info.Entity.DataType == AdminDataType.Sport))
                        {
                            typeID = 000;
                            refID = info.Entity.NetsportId;
                        }
                    }
                }
                if (typeID == -1)
                {
                    // Video associations are tried last, only when neither an event nor a sport
                    // was added. Competition and product links never set a type.
                    foreach (IBaseAdminAssociationInfo info in addedAssociations)
                    {
                        if ((info.Entity.DataType == AdminDataType.Video))
                        {
                            typeID = 012;
                            refID = info.Entity.NetsportId;
                        }
                    }
                }

               /*Create a Insert String New Rule*/
                string newRule = "<rule name=\"" + System.Security.SecurityElement.Escape(adminObject.VpgName) + "\" refid=\"" + refID + "\" typeid=\"" + typeID + "\" vod=\"premium\" aggregate=\"true\" publish=\"true\">" +
                              "<languages>" +
                                "<language id=\"0\" publish=\"true\" />" +
                                "<language id=\"1\" publish=\"true\" />" +
                                "<language id=\"3\" publish=\"true\" />" +
                                "<language id=\"4\" publish=\"true\" />" +
                                "<language id=\"5\" publish=\"true\" />" +
                                "<language id=\"6\" publish=\"true\" />" +
                                "<language id=\"7\" publish=\"true\" />" +
                                "<language id=\"11\" publish=\"true\" />" +
                                "<language id=\"12\" publish=\"true\" />" +
                                "<language id=\"13\" publish=\"true\" />" +
                                "<language id=\"14\" publish=\"true\" />" +
                                "<language id=\"15\" publish=\"true\" />" +
                                "<language id=\"16\" publish=\"true\" />" +
                                "<language id=\"18\" publish=\"true\" />" +
                              "</languages>" +
                            "</rule>";
                // SecurityElement.Escape turns characters such as & and < in the name into
                // entities, so "A&B" becomes "A&amp;B" and the fragment still parses. Every rule
                // gets the same fixed list of fourteen language entries.
                XmlDocumentFragment xfrag = ruleDocument.CreateDocumentFragment();

                // Setting InnerXml parses the string, so a parse error throws XmlException after
                // the database save.
                xfrag.InnerXml = newRule;

                /*Insert New Row*/
                if (typeID != -1)
                {
                    // Appends the fragment after the last child of the first rules element, then
                    // overwrites the file. When typeID is still -1, the file is left unchanged and
                    // no error is raised.
                    ruleDocument.GetElementsByTagName("rules")[0].InsertAfter(xfrag, ruleDocument.GetElementsByTagName("rules")[0].LastChild);
                    ruleDocument.Save(rulesPath);
                }
            }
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
        /// Deletes by id through the delete procedure; user is not used.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Ply_VideoPremiumGroup), netsportId);

            query.ExecuteProcedure(Database.Services, PD_ADMIN_PLAYERVPG);
        }

        /// <summary>
        /// Identifies this factory as handling Ply_VideoPremiumGroup.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_VideoPremiumGroup; }
        }

        protected override AdminPlayerVideoPremiumGroupEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerVideoPremiumGroupEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// This method and the three properties below all throw NotSupportedException, so add-info
        /// operations are unavailable for this entity.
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

        #endregion
    }
}
