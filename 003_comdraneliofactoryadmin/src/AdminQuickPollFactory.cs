/*
 * Loads, saves and deletes quick polls in the Netsport database through stored procedures, by
 * overriding the hooks of BaseAdminEntityFactory. A quick poll is a question with ordered choices,
 * one attached story and a sport association. FillAdminObject reads one row per choice, takes the
 * question from the first row and loads the story through a separate procedure. SaveAdminObject
 * must hand the story to the story factory before running its own procedure, because the story's
 * id goes in as @STO_ID and that call can change the association lists through ref.
 * DeleteAdminObject deletes the attached story first and then the poll.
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
    public class AdminQuickPollFactory : BaseAdminEntityFactory<AdminQuickPollEntity>
    {
        //DATABASE PROCEDURE
        private const string PS_ADMIN_QUICKPOLL = "V6PS_ADMIN_QUICKPOLL";
        private const string PD_ADMIN_QUICKPOLL = "V6PD_ADMIN_QUICKPOLL";
        private const string PI_ADMIN_QUICKPOLL = "V6PI_ADMIN_QUICKPOLL";
        private const string PS_ADMIN_QUICKPOLL_STORY = "V6PS_ADMIN_QUICKPOLL_STORY";

        //DATABASE
        private const int DB_LENGTH_QPO_QUESTION_CH = 200;
        /// <summary>
        /// Choice texts are cut to this length at a word boundary before they go into the choices
        /// table.
        /// </summary>
        private const int DB_LENGTH_QPC_CHOICE_CH = 200;

        /// <summary>
        /// When the procedure returns no rows, the entity is left unchanged.
        /// </summary>
        protected override void FillAdminObject(AdminQuickPollEntity adminObject)
        {
            Query q = new Query();

            //add general info
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.QuickPoll), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataRowCollection dr = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_QUICKPOLL);

            if (dr != null && dr.Count > 0)
            {
                // isNewQuestion marks that the first row has been handled. The first row sets the
                // question and clears Items, so a refill replaces the choices rather than adding
                // to them. The casts assume the question, choice, order and correct columns are
                // never DBNull, and the order column must hold a byte.
                int choiceIndex = 0;
                bool isNewQuestion = false;
                while (choiceIndex < dr.Count)
                {
                    DataRow row = dr[choiceIndex];
                    if (!isNewQuestion)
                    {
                        adminObject.Question = (string)row["QPO_QUESTION_CH"];
                        adminObject.Items.Clear();

                        isNewQuestion = true;
                    }


                    AdminQuickPollChoice q_choice = new AdminQuickPollChoice();
                    q_choice.Choice = (string)row["QPC_CHOICE_CH"];
                    q_choice.Order = (byte)row["QPC_ORDER_NU"];
                    q_choice.IsCorrect = (bool)row["QPC_CORRECT_BL"];

                    // The story lookup runs once per row, and the value from the last call is
                    // kept. For example, three choice rows mean three calls to the story
                    // procedure.
                    adminObject.Story = GetQuickPollStory(adminObject.NetsportId, adminObject.Language);
                    adminObject.Items.Add(q_choice);
                    choiceIndex++;
                }
            }
        }
        protected override AdminQuickPollEntity SaveAdminObject(AdminQuickPollEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            //add metadata
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Question, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = adminObject.InternalName;

            Query q = new Query();

            //add general info
            q.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));

            //output parameters
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            q.CreateParameter("@LAN_ID", (int)adminObject.Language);
            q.CreateParameter("@QPO_QUESTION_CH", StringUtil.TrimCompleteWordsToLength(adminObject.Question, DB_LENGTH_QPO_QUESTION_CH));

            //add associations
            QueryHelper.ManageMandatoryUniqueAssocQuery(q, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);

            //ACHTUNG! le datatable destiné à contenir des ID ne doit pas être passé NULL sinon execution error de la sp

            //Add List of items
            object[][] items = new object[adminObject.Items.Count][];
            for (int i = 0; i < adminObject.Items.Count; i++)
            {
                // Each choice becomes one row in this order: order, correct flag, trimmed choice
                // text. With no choices the array has length zero, so the table is still built
                // from an array and not from null.
                items[i] = new object[] {
					adminObject.Items[i].Order,
					adminObject.Items[i].IsCorrect,
                    StringUtil.TrimCompleteWordsToLength(adminObject.Items[i].Choice, DB_LENGTH_QPC_CHOICE_CH)
                };
            }
            q.CreateParameter("@TVP_CHOICES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, items));

            //Add Story
            adminObject.Story = AdminFactoryHelper.AdminStoryF.ManageAssociatedStoryElement(adminObject, adminObject.Story, ref addedAssociations, ref removedAssociations, isUpdate, user);
            if (adminObject.Story.Picture != null)
            {
                adminObject.Thumbnail = adminObject.Story.Picture.Thumbnail;
            }
            q.CreateParameter("@STO_ID", adminObject.Story.NetsportId);

            //Add associations
            List<AdminDataType> adminDataTypeFilters = new List<AdminDataType>();
            // Sport, the type given to the mandatory association step above, is passed as the
            // filter here. Only the added associations are sent to this procedure.
            adminDataTypeFilters.Add(AdminDataType.Sport);
            DataTable associationDatatable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, adminDataTypeFilters);
            if (associationDatatable != null)
            {
                q.CreateParameter("@TVP_ASSOCIATIONS", associationDatatable);
            }

            //EXECUTE
            q.ExecuteProcedure(Database.Netsport, PI_ADMIN_QUICKPOLL);
            // The new or existing id comes back through the output parameter and is written onto
            // the entity, so a newly created poll gets its id here.
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Association changes go through the base helper, using the poll's own association
            // procedure with Sport as the type argument.
            SaveAssociationsThroughProcedure(netsportId, ref addedAssociations, ref removedAssociations, user, Database.Netsport, "V6PI_ADMIN_QUICKPOLL_ASSOC", AdminDataType.Sport);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            // The attached story is deleted in its own language before the poll row, and the user
            // id is sent to both deletes.
            AdminStoryElement story = AdminFactoryHelper.AdminStoryF.GetAdminStoryElement(DataType, netsportId);
            if (story != null)
            {
                AdminFactoryHelper.AdminStoryF.Delete(story.NetsportId, story.Language, user);
            }

            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.QuickPoll), netsportId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            q.ExecuteProcedure(Database.Netsport, PD_ADMIN_QUICKPOLL);
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.QuickPoll; }
        }

        protected override AdminQuickPollEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminQuickPollEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Returns null when the procedure gives no rows. Otherwise it fills the story from the
        /// first row, with a reference that points back to this poll.
        /// </summary>
        private AdminStoryElement GetQuickPollStory(int quickPollId, AdminLanguage language)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.QuickPoll), quickPollId);
            q.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection drc = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_QUICKPOLL_STORY);

            if (drc != null && drc.Count > 0)
            {
                AdminEntityReference reference = new AdminEntityReference(AdminDataType.QuickPoll) { NetsportId = quickPollId };
                {
                    return AdminFactoryHelper.AdminStoryF.FillAdminStoryElement(drc[0], reference);
                }
            }
            return null;
        }
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminQuickPollEntity entity, bool isUpdate)
        {
            return GetSingleNameList(entity);
        }
    }
}
