/*
 * Saves, loads and deletes competition entities through stored procedures on the Netsport
 * database. A save first derives the stored names, then picks URL fragments and packs the names
 * into a translations table. Added and removed sport links go into table-valued parameters, and
 * one insert procedure runs. The entity id is then read back from an output parameter. URL
 * fragments are made unique per language by trying numbered variants until the lookup finds no
 * competition or the same one. Loading copies names and the fragment from the first row the select
 * procedure returns.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace com.dranelio.factory.admin
{
    public class AdminCompetitionFactory : BaseAdminEntityFactory<AdminCompetitionEntity>
    {
        /// <summary>
        /// Changes adminObject in place, setting its names, UrlFragment and NetsportId, and returns
        /// that same instance. Only Sport associations are taken from the lists and sent to the
        /// procedure.
        /// </summary>
        protected override AdminCompetitionEntity SaveAdminObject(AdminCompetitionEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Generate names for DB
            adminObject.LocalizedName = adminObject.TranslatedNetsportName.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            // Both names are trimmed by whole words to DB_LENGTH_ENTITY_NAME. For French,
            // InternalName is the localized name; for other languages it comes from the original
            // name.
            if (adminObject.Language == AdminLanguage.French)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = adminObject.OriginalNetsportName.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            }

            Query query = new Query();
            query.CreateParameter("@" + adminObject.DataType.GetTypeString(), Query.GetSqlValue(adminObject.NetsportId));
            // This output parameter's name must match the key read after execution, where the
            // saved competition id is taken from it.
            query.CreateOutputParameter("@OUTPUT_" + adminObject.DataType.GetTypeString(), DbType.Int32);

            // The French row's fragment stays null unless the object is being inserted.
            string urlFragment = null;
            if (!isUpdate)
            {
                // On insert, two fragments are made. The French one is built from the original
                // name, passed as both name and original name. The other is built from the
                // translated name in the object's language.
                urlFragment = GenerateUniqueCompetitionUrlFragment(adminObject.NetsportId, adminObject.OriginalNetsportName, adminObject.OriginalNetsportName, AdminLanguage.French);
                adminObject.UrlFragment = GenerateUniqueCompetitionUrlFragment(adminObject.NetsportId, adminObject.TranslatedNetsportName, adminObject.OriginalNetsportName, adminObject.Language);
            }
            else if (!adminObject.WasTranslated)
            {
                adminObject.UrlFragment = GenerateUniqueCompetitionUrlFragment(adminObject.NetsportId, adminObject.TranslatedNetsportName, adminObject.OriginalNetsportName, adminObject.Language);
            }
            else
            {
                // On an update of a translated entity no fragment is generated, so the translated
                // row carries a null fragment.
                adminObject.UrlFragment = null;
            }

            // Names and short names are cut to 100 characters, the same value as
            // DB_LENGTH_COMP_NAME_CH and DB_LENGTH_COMP_SHORTNAME_CH. The third slot of each array
            // is that row's URL fragment.
            object[] dataFr = new object[] { adminObject.OriginalNetsportName.TrimCompleteWordsToLength(100), adminObject.OriginalNetsportShortName.TrimCompleteWordsToLength(100), urlFragment };
            object[] dataTr = new object[] { adminObject.TranslatedNetsportName.TrimCompleteWordsToLength(100), adminObject.TranslatedNetsportShortName.TrimCompleteWordsToLength(100), adminObject.UrlFragment };

            // The rows use the TVP_INT_CHAR_CHAR_CHAR shape: an int followed by three strings,
            // matching the name, short name and fragment order of both arrays.
            DataTable data = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, dataFr, dataTr, DataTableHelper.TVP_INT_CHAR_CHAR_CHAR);

            query.CreateParameter("@TVP_LOCALIZED_NAMES", data);

            #region Associations
            List<IBaseAdminAssociationInfo> addedSportAssocs = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, new AdminDataType[] { AdminDataType.Sport }));
            List<IBaseAdminAssociationInfo> removedSportAssocs = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, new AdminDataType[] { AdminDataType.Sport }));

            // Each association table parameter is created only when its list is non-empty, so an
            // empty list leaves the parameter out of the call.
            if (addedSportAssocs.Count > 0)
            {
                List<object[]> dataSportAdd = new List<object[]>(addedSportAssocs.Count);

                for (int i = 0; i < addedSportAssocs.Count; i++)
                {
                    // Each row holds one int, the NetsportId of the linked sport.
                    dataSportAdd.Add(new object[] { addedSportAssocs[i].Entity.NetsportId });
                }

                var dtInsert = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, dataSportAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_SPORT", dtInsert);
            }

            if (removedSportAssocs.Count > 0)
            {
                List<object[]> dataSportRem = new List<object[]>(removedSportAssocs.Count);

                for (int i = 0; i < removedSportAssocs.Count; i++)
                {
                    dataSportRem.Add(new object[] { removedSportAssocs[i].Entity.NetsportId });
                }

                var dtDelete = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, dataSportRem.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_SPORT", dtDelete);
            }
            #endregion

            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_COMPETITION);

            // Read only after ExecuteProcedure has run, and cast straight to int.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + adminObject.DataType.GetTypeString()].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Hands the work to the base helper with the association procedure, limited to Sport
            // links.
            SaveAssociationsThroughProcedure(netsportId, ref addedAssociations, ref removedAssociations, user, Database.Netsport, "V6PI_ADMIN_COMPETITION_ASSOC", AdminDataType.Sport);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            // The id parameter name comes from the Competition type string.
            query.CreateParameter("@" + AdminDataType.Competition.GetTypeString(), netsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_COMPETITION);
        }

        /// <summary>
        /// When no row comes back, the object is left unchanged. The original names are cast
        /// without a DBNull check. The translated names and fragment are set only when their
        /// columns are not null, so otherwise they keep their earlier values.
        /// </summary>
        protected override void FillAdminObject(AdminCompetitionEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + AdminDataType.Competition.GetTypeString(), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));
            DataRowCollection drc = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_COMPETITION);
            if (drc != null && drc.Count > 0)
            {
                DataRow row = drc[0];
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_COMP_NAME_CH"];
                adminObject.OriginalNetsportShortName = (string)row["ORIGINAL_COMP_SHORTNAME_CH"];
                if (row["COMP_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportName = (string)row["COMP_NAME_CH"];
                }
                if (row["COMP_SHORTNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportShortName = (string)row["COMP_SHORTNAME_CH"];
                }
                if (row["COMP_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.UrlFragment = (string)row["COMP_URLNAME_CH"];
                }
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Competition; }
        }

        protected override AdminCompetitionEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminCompetitionEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// The select, delete and insert procedures are used by FillAdminObject, DeleteAdminObject
        /// and SaveAdminObject.
        /// </summary>
        private const string PS_ADMIN_COMPETITION = "V6PS_ADMIN_COMPETITION";
        private const string PD_ADMIN_COMPETITION = "V6PD_ADMIN_COMPETITION";
        private const string PI_ADMIN_COMPETITION = "V6PI_ADMIN_COMPETITION";

        /// <summary>
        /// Used in both directions: to find the competition id for a fragment, and the fragment for
        /// an id.
        /// </summary>
        private const string PS_ADMIN_COMPETITION_URL = "V6PS_ADMIN_COMPETITION_URL";

        private const int DB_LENGTH_COMP_NAME_CH = 100;
        private const int DB_LENGTH_COMP_SHORTNAME_CH = 100;
        private const int DB_LENGTH_COMP_URLNAME_CH = 255;

        /// <summary>
        /// Generate a competition fragment unique in the database for the given language.
        /// </summary>
        /// <param name="name">Name of the entity.</param>
        /// <param name="originalName">Name of the original entity from Netsport (can match name).</param>
        /// <param name="language">Language of the entry.</param>
        private string GenerateUniqueCompetitionUrlFragment(int competitionId, string name, string originalName, AdminLanguage language)
        {
            // Example: if the base fragment is "cup" and it belongs to another competition,
            // "cup-1" is tried, then "cup-2", and so on. The loop stops on the first candidate
            // that is free (-1) or already belongs to competitionId, so a competition keeps its
            // own fragment.
            string fragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language);
            string competitionFragment = fragment;
            int i = 1;

            int competition = GetEntityByUrlFragment(competitionFragment, language);
            while (competition != competitionId && competition != -1)
            {
                competitionFragment = fragment + "-" + i;
                ++i;
                competition = GetEntityByUrlFragment(competitionFragment, language);
            }

            return competitionFragment;
        }

        /// <summary>
        /// Returns the id from the first matching row, in the column named by the Competition type
        /// string, or -1 when nothing matches.
        /// </summary>
        internal int GetEntityByUrlFragment(string competitionFragment, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@COMP_URLNAME_CH", competitionFragment);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection drc = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_COMPETITION_URL);
            if (drc != null && drc.Count > 0)
            {
                return (int)drc[0][QueryHelper.GetTypeString(AdminDataType.Competition)];
            }

            return -1;
        }

        /// <summary>
        /// Reverse lookup: returns the competition's fragment in the given language, or null when
        /// no row is found.
        /// </summary>
        internal string GetEntityUrlFragment(int competitionId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Competition), competitionId);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection drc = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_COMPETITION_URL);
            if (drc != null && drc.Count > 0)
            {
                return (string)drc[0]["COMP_URLNAME_CH"];
            }

            return null;
        }
    }
}
