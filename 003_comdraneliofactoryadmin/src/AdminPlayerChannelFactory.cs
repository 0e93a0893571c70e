/*
 * Handles player channels. Saving here only settles the names and, for new objects, reserves an id
 * from the news database. Loading pulls the channel's country list from the services database by
 * its external id. FillAdminObject first resolves the external mapping id, queries countries with
 * it and finally copies LocalizedName into Name. GetLocalizedNameList hands the base factory the
 * complete name list as translated.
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
    public class AdminPlayerChannelFactory : BaseAdminEntityFactory<AdminPlayerChannelEntity>
    {
        #region CONSTS
        // PROCEDURES
        private const String PS_COUNTRIES_BY_CHANNEL_ID = "V6-1PS_COUNTRIES_BY_CHANNEL_ID";
        private const string PS_ADMIN_ENTITY_NEXT_ID = "V6PS_ADMIN_ENTITY_NEXT_ID";
        #endregion CONSTS
        #region PUBLIC_METHODS
        /// <summary>
        /// Saves the admin player channel.
        /// </summary>
        /// <param name="adminObject">The admin object.</param>
        /// <param name="addedAssociations">The added associations.</param>
        /// <param name="removedAssociations">The removed associations.</param>
        /// <param name="isUpdate">if set to <c>true</c> the player channel is being updated.</param>
        /// <param name="user">The user.</param> 
        /// <returns>AdminPlayerChannelEntity.</returns>
        protected override AdminPlayerChannelEntity SaveAdminObject(AdminPlayerChannelEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Name is trimmed with TrimCompleteWordsToLength to DB_LENGTH_ENTITY_NAME and the same
            // value becomes LocalizedName, so both names match after a save.
            adminObject.InternalName = adminObject.Name.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = adminObject.InternalName;
            // NetsportId -1 marks an object without an id; the next id for this data type is
            // fetched, and if the procedure returns no row the id stays -1.
            if (adminObject.NetsportId == -1) {
                Query sqlCommand = new Query();
                // The data type goes to @TYP_ID as a 16-bit value.
                sqlCommand.CreateParameter("@TYP_ID", Query.GetSqlValue((Int16)adminObject.DataType));
                var rows = sqlCommand.GetRowsFromSP(Database.NewsDb, PS_ADMIN_ENTITY_NEXT_ID);
                if (rows != null && rows.Count > 0)
                {
                    adminObject.NetsportId = (int)rows[0]["NETSPORT_ID"];
                }
            }

            return adminObject;
        }
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Deletes the admin player channel.
        /// </summary>
        /// <param name="netsportId">The netsport id.</param>
        /// <param name="user">The user.</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
        }
        #endregion PUBLIC_METHODS
        #region PROTECTED_METHODS
        /// <summary>
        /// Fills the admin player channel.
        /// </summary>
        /// <param name="adminObject">The admin object.</param>
        protected override void FillAdminObject(AdminPlayerChannelEntity adminObject)
        {
            {
                // When no external mapping exists, ExternalId keeps its previous value, and that
                // value is still used for the country query below.
                var externalId = AdminFactoryHelper.AdminEntityF.GetExternalMappingID(adminObject.NetsportId, adminObject.DataType, adminObject.DataProvider);

                if (externalId != null)
                {
                    adminObject.ExternalId = externalId.Value;
                }

                Query sqlCommand = new Query();
                sqlCommand.CreateParameter("@ChannelId", adminObject.ExternalId);
                // Countries come from Database.Services, not from the news database used for the
                // id lookup in SaveAdminObject.
                var rows = sqlCommand.GetRowsFromSP(Database.Services, PS_COUNTRIES_BY_CHANNEL_ID);
                if (rows != null && rows.Count > 0)
                {
                    // The list is replaced only when rows are returned; with no rows Countries
                    // keeps whatever it held before.
                    adminObject.Countries = new List<AdminPlayerCountry>();
                    foreach (DataRow row in rows)
                    {
                        // Rows with a null CNT_NAME are skipped; the ISO code and id are optional
                        // and keep their defaults when null.
                        if (row["CNT_NAME"] != DBNull.Value)
                        {
                            var country = new AdminPlayerCountry();
                            country.Name = (string)row["CNT_NAME"];

                            if (row["CNT_CodeIso2"] != DBNull.Value)
                            {
                                country.CodeISO = (string)row["CNT_CodeIso2"];
                            }
                            if (row["CNT_Id"] != DBNull.Value)
                            {
                                country.Id = (int)row["CNT_Id"];
                            }
                            adminObject.Countries.Add(country);
                        }
                    }
                }
                // Name is set last from LocalizedName, the reverse of SaveAdminObject, which
                // derives LocalizedName from Name.
                adminObject.Name = adminObject.LocalizedName;
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Ply_Channel; }
        }
        protected override AdminPlayerChannelEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerChannelEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        protected override bool DeleteTranslations
        {
            get { return true; }
        }

        /// <summary>
        /// isUpdate is ignored: inserts and updates both pass the full name list through
        /// GetCompleteNameListAsTranslated.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminPlayerChannelEntity entity, bool isUpdate)
        {
            return GetCompleteNameListAsTranslated(entity);
        }
        #endregion PROTECTED_METHODS
    }
}
