/*
 * Reads and writes admin entity data by running named procedures against the reporting admin
 * database: searches, listings, associations, localized names, thumbnails, edit locks and
 * external-provider id mappings. Each public method builds a fresh Query, adds parameters (leaving
 * out optional filters that are unset), runs one procedure and maps the returned rows into
 * business objects. Depending on the method, an empty result gives null, an empty array or an
 * exception. The search methods share BuildIAdminSearchableArray, which enriches each row by type
 * through further factory calls reached via AdminFactoryHelper. Edit locks follow a
 * read-then-write order: GetCurrentLock checks the stored owner before UpdateLock writes the new
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.business.admin.exceptions;
using com.dranelio.data;
using com.dranelio.factory.admin.Properties;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Holds no instance fields. Every method creates its own Query, so calls depend on one another
    /// only where one method calls another.
    /// </summary>
    public class AdminEntityFactory
    {
        #region Const
        static readonly List<int> EXCLUSIVE_SPORTS = new List<int> { 9, 11, 17, 18, 28, 40, 46, 47, 48, 49, 50, 51, 57, 74, 125, 141, 152, 173, 193, 203, 241, 327 };
        static readonly List<int> YAHOO_AUTHORIZED_SEASONS = new List<int> { 84, 78, 86, 85, 87, 88, 89, 90, 91 };
        #endregion Const

        #region SP
        /// <summary>
        /// Procedure names; every query in this class runs one of them against
        /// DRANELIO_REPORTING_ADMIN_DB.
        /// </summary>
        private const string PS_ADMIN_SEARCH = "V6PS_ADMIN_SEARCH";
        private const string PS_ADMIN_LIST = "V6PS_ADMIN_LIST";
        private const string PS_ADMIN_LOCALIZED_GET = "V6PS_ADMIN_LOCALIZED_GET";
        private const string PS_ADMIN_LISTABLE_GET = "V6PS_ADMIN_LISTABLE_GET";
        private const string PS_ADMIN_THUMBNAIL_GET = "V6PS_ADMIN_THUMBNAIL_GET";
        private const string PS_ADMIN_NOTTRANSLATED_GET = "V6PS_ADMIN_NOTTRANSLATED_GET";
        private const string PS_ADMIN_MODIFICATION_INFO = "V6PS_ADMIN_MODIFICATION_INFO";
        private const string PS_ADMIN_ASSOCIATIONS_GET = "V6PS_ADMIN_ASSOCIATIONS_GET";
        private const string PS_ADMIN_ASSOCIATIONS_SIMPLE = "V6PS_ADMIN_ASSOCIATIONS_SIMPLE";

        private const string PS_ADMIN_ENTITY_EXTERNAL_BY_EXT_NUM = "V6PS_ADMIN_EXT_MAPPING_BY_EXT_NUM";
        private const string PS_ADMIN_EXT_MAPPING = "V6PS_ADMIN_EXT_MAPPING";
        private const string PI_ADMIN_ENTITY_EXTERNAL = "V6PI_ADMIN_ENTITY_EXTERNAL";

        private const string PU_ADMIN_LOCK = "V6PU_ADMIN_LOCK";
        private const string PS_ADMIN_LOCK = "V6PS_ADMIN_LOCK";

        private const string PI_ADMIN_ENTITY_EXTERNAL_LOCK = "V6PI_ADMIN_ENTITY_EXTERNAL_LOCK";
        private const string PD_ADMIN_ENTITY_EXTERNAL_LOCK = "V6PD_ADMIN_ENTITY_EXTERNAL_LOCK";
        #endregion SP

        public IAdminSearchable[] FindAdminEntitySearchable(IAdminReference[] associations, string searchString, AdminDataType dataTypeFilter, AdminUserListable lastModificationUser, AdminLanguage language, short numberOfResult, bool restrictProviders)
        {
            // The search text is split with the language passed along. An empty array means no
            // keyword table parameter is sent at all.
            string[] keywords = AdminKeywordHelper.SplitKeywords(searchString, language);
            Query query = new Query();
            if (keywords.Length > 0)
            {
                object[][] paramKeyword = new object[keywords.Length][];
                for (int i = 0; i < keywords.Length; i++)
                {
                    // Each keyword row is (position, text). For example, keywords {"cup","final"}
                    // become {0,"cup"} and {1,"final"}, matching the int-plus-char table shape.
                    paramKeyword[i] = new object[] { i, keywords[i] };
                }
                query.CreateParameter("@TVP_KWD_LABEL", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, paramKeyword));
            }

            if (associations != null && associations.Length > 0)
            {
                object[][] assos = new object[associations.Length][];
                for (int i = 0; i < associations.Length; i++)
                {
                    // Each association row is (position, id, type as short). For example, a second
                    // reference with id 512 and type Team becomes {1, 512, (short)Team}. A null
                    // element throws NullReferenceException when its NetsportId is read.
                    assos[i] = new object[] { i, associations[i].NetsportId, (short)associations[i].DataType };
                }
                query.CreateParameter("@TVP_ASS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, assos));
            }

            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));
            // All means no type restriction, so the parameter is left out rather than sent.
            if (dataTypeFilter != AdminDataType.All)
            {
                query.CreateParameter("@TYP_ID_FILTER", Query.GetSqlValue((short)dataTypeFilter));
            }

            if (lastModificationUser != null)
            {
                query.CreateParameter("@LAST_MODIFIED_USL_ID", lastModificationUser.NetsportId);
            }

            // Zero or a negative count leaves out @MAX_COUNT, so no cap is passed.
            if (numberOfResult > 0)
            {
                query.CreateParameter("@MAX_COUNT", Query.GetSqlValue(numberOfResult));
            }
            query.CreateParameter("@RESTRICT_PROVIDERS", restrictProviders);

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_SEARCH);
            // Rows become typed searchables with per-type enrichment; an empty row set gives null.
            return BuildIAdminSearchableArray(language, rows);
        }

        /// <summary>
        /// Lists entities returned by the not-translated procedure for one language, optionally
        /// restricted to one type. Uses the same row mapping as the search and returns null when
        /// there are no rows.
        /// </summary>
        public IAdminSearchable[] FindAdminEntityToTranslate(AdminDataType dataTypeFilter, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));
            if (dataTypeFilter != AdminDataType.All)
            {
                query.CreateParameter("@TYP_ID_FILTER", Query.GetSqlValue((short)dataTypeFilter));
            }
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_NOTTRANSLATED_GET);
            return BuildIAdminSearchableArray(language, rows);
        }

        public IAdminThumbnailSearchable[] FindAdminEntityThumbnailable(IAdminReference[] associations, string searchString, AdminDataType dataTypeFilter, AdminUserListable lastModificationUser, AdminLanguage language, short numberOfResult, bool restrictProviders)
        {
            string[] keywords = AdminKeywordHelper.SplitKeywords(searchString, language);
            object[][] paramKeyword;
            Query query = new Query();
            // Sent unconditionally; this is the only parameter this method adds beyond the plain
            // search.
            query.CreateParameter("@WITH_THUMBNAILS", 1);

            IAdminSearchable[] adminSearchable;

            if (keywords.Length > 0)
            {
                paramKeyword = new object[keywords.Length][];
                for (int i = 0; i < keywords.Length; i++)
                {
                    paramKeyword[i] = new object[] { i, keywords[i] };
                }
                query.CreateParameter("@TVP_KWD_LABEL", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, paramKeyword));
            }

            if (associations != null && associations.Length > 0)
            {
                object[][] assos = new object[associations.Length][];
                for (int i = 0; i < associations.Length; i++)
                {
                    assos[i] = new object[] { i, associations[i].NetsportId, (short)associations[i].DataType };
                }
                query.CreateParameter("@TVP_ASS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, assos));
            }

            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));
            if (dataTypeFilter != AdminDataType.All)
            {
                query.CreateParameter("@TYP_ID_FILTER", Query.GetSqlValue((short)dataTypeFilter));
            }

            if (lastModificationUser != null)
            {
                query.CreateParameter("@LAST_MODIFIED_USL_ID", lastModificationUser.NetsportId);
            }

            if (numberOfResult > 0)
            {
                query.CreateParameter("@MAX_COUNT", Query.GetSqlValue(numberOfResult));
            }
            query.CreateParameter("@RESTRICT_PROVIDERS", restrictProviders);

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_SEARCH);
            adminSearchable = BuildIAdminSearchableArray(language, rows);

            if (adminSearchable != null && adminSearchable.Length > 0)
            {
                List<IAdminThumbnailSearchable> resultList = new List<IAdminThumbnailSearchable>(adminSearchable.Length);
                foreach (IAdminSearchable item in adminSearchable)
                {
                    // Items whose runtime type does not implement the thumbnail interface are
                    // dropped silently, so the result can be shorter than the row count.
                    IAdminThumbnailSearchable thumbnailSearchable = item as IAdminThumbnailSearchable;
                    if (thumbnailSearchable != null)
                    {
                        resultList.Add(thumbnailSearchable);
                    }
                }
                return resultList.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Lists entities of exactly one type, optionally limited to those tied to the given
        /// associations. Throws ArgumentOutOfRangeException for All, since that single type is
        /// stamped on every returned item. Throws ArgumentNullException on the first null
        /// reference. Returns null when nothing matches.
        /// </summary>
        public IAdminListable[] FindAdminEntityListable(ICollection<IAdminReference> associations, AdminDataType dataTypeFilter)
        {
            if (dataTypeFilter == AdminDataType.All)
            {
                throw new ArgumentOutOfRangeException("DataTypeFilter", AdminDataType.All, "Specify a dataTypeFilter (other then all)");
            }

            Query query = new Query();

            if (associations != null && associations.Count > 0)
            {
                object[][] assos = new object[associations.Count][];
                // A foreach over an ICollection has no index, so the counter is kept by hand to
                // number table rows 0 to Count-1.
                int i = 0;
                foreach (IAdminReference associationItem in associations)
                {
                    // The exception is raised while the table is still being built, so no query is
                    // run.
                    if (associationItem == null)
                    {
                        throw new ArgumentNullException("Reference", "Reference is null");
                    }
                    assos[i] = new object[] { i, associationItem.NetsportId, (short)associationItem.DataType };
                    i++;
                }
                query.CreateParameter("@TVP_ASS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, assos));
            }

            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataTypeFilter));

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_LIST);

            if (rows != null && rows.Count > 0)
            {
                AdminEntityListable[] result = new AdminEntityListable[rows.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    // Every item gets the requested type rather than one read from the row; name
                    // and id come from ENM_NAME and NETSPORT_ID.
                    AdminEntityListable listableItem = new AdminEntityListable(dataTypeFilter);
                    FillIAdminListableFromDataRow(rows[i], listableItem);
                    result[i] = listableItem;
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns bare references (type and id) of entities of one association type linked to the
        /// given entity, read from TYP_ID2 and NETSPORT_ID2. Never returns null: no rows gives an
        /// empty array.
        /// </summary>
        public IAdminReference[] GetAdminEntityAssociations(AdminDataType dataType, int netsportId, AdminDataType associationDataType)
        {
            List<IAdminReference> resultList = new List<IAdminReference>();
            Query query = new Query();
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@ASSOCIATION_TYP_ID", Query.GetSqlValue((short)associationDataType));

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ASSOCIATIONS_SIMPLE);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    IAdminReference adminAssociationInfo = new AdminEntityReference((AdminDataType)row["TYP_ID2"]);
                    adminAssociationInfo.NetsportId = (int)row["NETSPORT_ID2"];
                    resultList.Add(adminAssociationInfo);
                }
            }
            return resultList.ToArray();
        }

        public IBaseAdminAssociationInfo[] GetAdminEntityAssociations(AdminDataType dataType, int netsportId, AdminLanguage language, params AdminDataType[] associationDataType)
        {
            List<IBaseAdminAssociationInfo> resultList = new List<IBaseAdminAssociationInfo>();
            Query query = new Query();
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));

            // The scalar form casts the type to short while the table form casts it to int.
            if(associationDataType.Length == 1)
            {
                query.CreateParameter("@ASSOCIATION_TYP_ID", Query.GetSqlValue((short)associationDataType[0]));
            }
            else
            {
                object[][] assoc = new object[associationDataType.Length][];
                int i = 0;
                foreach (var assoType in associationDataType)
                {
                    assoc[i++] = new object[] { (int)assoType };
                }

                DataTable dataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, assoc);
                query.CreateParameter("@TVP_ASSOCIATION_TYPES", dataTable);
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ASSOCIATIONS_GET);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    // The factory is chosen by the source type, not the association type, and is
                    // looked up again for each row.
                    IBaseAdminAssociationInfo association = AdminFactoryHelper.GetFactory(dataType).BuildAssociationFromDataRow(netsportId, row, language);
                    resultList.Add(association);
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Wraps the single type in an array so the call binds to the params overload, which then
        /// takes its scalar branch.
        /// </summary>
        public IBaseAdminAssociationInfo[] GetAdminEntityAssociations(AdminDataType dataType, int netsportId, AdminLanguage language, AdminDataType associationDataType)
        {
            return this.GetAdminEntityAssociations(dataType, netsportId, language, new AdminDataType[] { associationDataType });
        }

        /// <summary>
        /// Asks for one specific association by also passing the target id. Only the first returned
        /// row is built; extra rows are ignored and no rows gives null.
        /// </summary>
        public IBaseAdminAssociationInfo GetAdminEntityAssociation(AdminDataType dataType, int netsportId, AdminLanguage language, AdminDataType associationDataType, int associationNetsportId)
        {
            List<IBaseAdminAssociationInfo> resultList = new List<IBaseAdminAssociationInfo>();
            Query query = new Query();
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));
            query.CreateParameter("@ASSOCIATION_TYP_ID", Query.GetSqlValue((short)associationDataType));
            query.CreateParameter("@ASSOCIATION_NETSPORT_ID", Query.GetSqlValue(associationNetsportId));

            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ASSOCIATIONS_GET);
            if (rows != null && rows.Count > 0)
            {
                IBaseAdminAssociationInfo association = AdminFactoryHelper.GetFactory(dataType).BuildAssociationFromDataRow(netsportId, rows[0], language);
                resultList.Add(association);
            }
            if (resultList.Count > 0)
                return resultList[0];
            else
                return null;
        }

        /// <summary>
        /// When getLocalizedName is false, no query runs and an object carrying only type, language
        /// and id is returned, with LocalizedName unset. Otherwise the first row's
        /// ELN_LOCALIZED_NAME is used, or null is returned when no row exists.
        /// </summary>
        public IAdminLocalized GetAdminEntityLocalized(AdminDataType dataType, int netsportId, AdminLanguage language, bool getLocalizedName)
        {
            if (getLocalizedName)
            {
                Query query = new Query();
                query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
                query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
                query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)language));

                DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_LOCALIZED_GET);
                if (rows != null && rows.Count > 0)
                {
                    AdminEntityLocalized localized = new AdminEntityLocalized(dataType, language);
                    FillIAdminLocalized(rows[0], netsportId, localized);
                    return localized;
                }
                return null;
            }
            else
            {
                AdminEntityLocalized result = new AdminEntityLocalized(dataType, language);
                result.NetsportId = netsportId;
                return result;
            }
        }

        /// <summary>
        /// The Settings.Default.GetLocalizedNames setting decides whether names are actually
        /// fetched.
        /// </summary>
        public IAdminLocalized GetAdminEntityLocalized(AdminDataType dataType, int netsportId, AdminLanguage language)
        {
            return this.GetAdminEntityLocalized(dataType, netsportId, language, Settings.Default.GetLocalizedNames);
        }

        /// <summary>
        /// Builds an embeddable view for pictures, videos, free stories, competitions, rounds and
        /// teams; any other type falls through the switch and returns null. Pictures and the
        /// competition group pair the localized name, used as both name and legend, with the
        /// thumbnail lookup. Videos and free stories are delegated to the video factory.
        /// </summary>
        public IAdminEmbedded GetAdminEntityEmbedded(AdminDataType dataType, int netsportId, AdminLanguage language)
        {
            IAdminEmbedded adminEmbedded = null;
            switch (dataType)
            {
                case AdminDataType.Picture:
                    IAdminLocalized adminLocalized = GetAdminEntityLocalized(dataType, netsportId, language);
                    // A missing localized picture leaves adminEmbedded null.
                    if (adminLocalized != null)
                    {
                        // The language is taken from the localized result, which was built with
                        // the requested language.
                        adminEmbedded = new AdminPictureEmbedded(adminLocalized.Language)
                        {
                            LocalizedName = adminLocalized.LocalizedName,
                            NetsportId = adminLocalized.NetsportId
                        };
                        adminEmbedded.Legend = adminLocalized.LocalizedName;
                        // The non-generic thumbnail lookup always returns an object, so Thumbnail
                        // just stays unset when no URL is stored.
                        adminEmbedded.Thumbnail = GetAdminEntityThumbnailable(dataType, netsportId).Thumbnail;
                    }
                    break;
                case AdminDataType.Video:
                case AdminDataType.Story_Free:
                    adminEmbedded = AdminFactoryHelper.AdminVideoF.GetVideoEmbeded(dataType, netsportId, language);
                    break;
                case AdminDataType.Competition:
                case AdminDataType.Round:
                case AdminDataType.Team:
                    adminLocalized = GetAdminEntityLocalized(dataType, netsportId, language);
                    // The id comes from the argument rather than from the localized result.
                    adminEmbedded = new AdminEntityEmbedded(dataType, language)
                    {
                        LocalizedName = adminLocalized.LocalizedName,
                        NetsportId = netsportId
                    };
                    adminEmbedded.Legend = adminLocalized.LocalizedName;
                    adminEmbedded.Thumbnail = GetAdminEntityThumbnailable(dataType, netsportId).Thumbnail;
                    break;
            }
            return adminEmbedded;
        }

        /// <summary>
        /// Always returns a thumbnail object stamped with type and id. Thumbnail is set only when
        /// the first row has a non-null ETH_URL, which is expanded from a partial URL into a full
        /// image path.
        /// </summary>
        public IAdminThumbnailable GetAdminEntityThumbnailable(AdminDataType dataType, int netsportId)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, AdminEntityFactory.PS_ADMIN_THUMBNAIL_GET);

            IAdminThumbnailable thumbnailable = new AdminEntityThumbnail(dataType);
            thumbnailable.NetsportId = netsportId;
            if (rows != null && rows.Count > 0 && rows[0]["ETH_URL"] != DBNull.Value)
            {
                thumbnailable.Thumbnail = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string)rows[0]["ETH_URL"]);
            }
            return thumbnailable;
        }

        public T GetAdminEntityThumbnailable<T>(int netsportId)
            where T : AdminEntityThumbnail, IAdminThumbnailable, new()
        {
            T result = new T();

            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)result.DataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, AdminEntityFactory.PS_ADMIN_THUMBNAIL_GET);
            if (rows != null && rows.Count > 0)
            {
                result.NetsportId = netsportId;

                if (rows[0]["ETH_URL"] != DBNull.Value)
                {
                    result.Thumbnail = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string)rows[0]["ETH_URL"]);
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns type, id and the internal name from ENM_NAME of the first row, or null when the
        /// entity has no row.
        /// </summary>
        public IAdminListable GetAdminEntityListable(int netsportId, AdminDataType dataType)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_LISTABLE_GET);

            if (rows != null && rows.Count > 0)
            {
                AdminEntityListable listable = new AdminEntityListable(dataType);
                listable.InternalName = (string)rows[0]["ENM_NAME"];
                listable.NetsportId = netsportId;
                return listable;
            }
            return null;
        }

        /// <summary>
        /// Generic form that reads the type from a new T. Because T is constrained to a class,
        /// default(T) here is null.
        /// </summary>
        public T GetAdminEntityListable<T>(int netsportId)
            where T : AdminEntityListable, new()
        {
            T result = new T();
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)result.DataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, AdminEntityFactory.PS_ADMIN_LISTABLE_GET);
            if (rows != null && rows.Count > 0)
            {
                result.InternalName = (string)rows[0]["ENM_NAME"];
                result.NetsportId = netsportId;
                return result;
            }
            return default(T);
        }

        /// <summary>
        /// Takes the edit lock for a user. The current lock is read first; if another user holds
        /// it, AdminEntityLockedException is thrown carrying that lock. A lock already held by the
        /// same user is rewritten with the current time. A missing entity surfaces as
        /// AdminEntityNotFoundException from GetCurrentLock.
        /// </summary>
        public AdminLock Lock(AdminDataType dataType, int netsportId, AdminUserContactable user)
        {
            AdminLock lastLock = GetCurrentLock(dataType, netsportId);
            if (lastLock.Type != AdminLockType.NotLocked && lastLock.UserDate.User.NetsportId != user.NetsportId)
            {
                throw new AdminEntityLockedException(lastLock);
            }
            // DateTime.Now is local time, and that value is both stored and returned.
            AdminLock newLock = UpdateLock(dataType, netsportId, AdminLockType.LockedByUser, DateTime.Now, user);
            return newLock;
        }

        /// <summary>
        /// Clears the lock by writing NotLocked with no user and no date. Uses the same ownership
        /// check as Lock, except that DataProvider entities can be unlocked by any user.
        /// </summary>
        public AdminLock Unlock(AdminDataType dataType, int netsportId, AdminUserContactable user)
        {
            AdminLock lastLock = GetCurrentLock(dataType, netsportId);
            if (lastLock.Type != AdminLockType.NotLocked && lastLock.UserDate.User.NetsportId != user.NetsportId && dataType != AdminDataType.DataProvider)
            {
                throw new AdminEntityLockedException(lastLock);
            }

            AdminLock newLock = UpdateLock(dataType, netsportId, AdminLockType.NotLocked, null, null);
            return newLock;
        }

        /// <summary>
        /// Reads the stored lock from the first row. A null LOCK_STATUS yields a parameterless
        /// AdminLock. Otherwise the user is loaded by LOCK_USL_ID and LOCK_STATUS is cast straight
        /// to AdminLockType. No row at all throws AdminEntityNotFoundException.
        /// </summary>
        public AdminLock GetCurrentLock(AdminDataType dataType, int netsportId)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, AdminEntityFactory.PS_ADMIN_LOCK);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                AdminLock adminLock = null;
                if (row["LOCK_STATUS"] != DBNull.Value)
                {
                    AdminUserContactable user = AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LOCK_USL_ID"]);
                    adminLock = new AdminLock((AdminLockType)row["LOCK_STATUS"], user, (DateTime)row["LOCK_DATE"]);
                }
                else
                {
                    adminLock = new AdminLock();
                }
                return adminLock;
            }
            throw new AdminEntityNotFoundException(netsportId, dataType);
        } 
        /// <summary>
        /// Returns the last modifier, loaded by user id, and the last modification date from the
        /// first row. Throws AdminEntityNotFoundException when there is no row.
        /// </summary>
        public AdminUserDate GetModificationInfo(AdminDataType dataType, int netsportId)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_MODIFICATION_INFO);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                return new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]), (DateTime)row["LAST_MODIFIED_DATE"]);
            }
            throw new AdminEntityNotFoundException(netsportId, dataType);
        }

        /// <summary>
        /// Shared lookup of the rows mapping an entity to one external provider; the callers below
        /// read only the first row.
        /// </summary>
        private DataRowCollection GetExternalMappingRows(int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)externalProvider));

            return query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_EXT_MAPPING);
        }

        /// <summary>
        /// Reverse lookup of the rows mapping an external number back to admin entities for one
        /// provider and type; several rows can come back.
        /// </summary>
        private DataRowCollection GetExternalMappingRowsByExtNum(int ext_num, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Query query = new Query();
            query.CreateParameter("@EXT_NUM", Query.GetSqlValue(ext_num));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)externalProvider));

            return query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_ENTITY_EXTERNAL_BY_EXT_NUM);
        }

        /// <summary>
        /// Returns the first row's text external id. Returns null when no mapping exists or its
        /// EXT_CHAR column is null.
        /// </summary>
        public string GetExternalMappingChar(int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            DataRowCollection rows = GetExternalMappingRows(netsportId, dataType, externalProvider);
            if (rows != null && rows.Count > 0 && rows[0]["EXT_CHAR"] != DBNull.Value)
            {
                return (string)rows[0]["EXT_CHAR"];
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the text version, returning EXT_NUM instead; null when no mapping exists
        /// or that column is null.
        /// </summary>
        public int? GetExternalMappingID(int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            DataRowCollection rows = GetExternalMappingRows(netsportId, dataType, externalProvider);
            if (rows != null && rows.Count > 0 && rows[0]["EXT_NUM"] != DBNull.Value)
            {
                return (int)rows[0]["EXT_NUM"];
            }
            return null;
        }

        /// <summary>
        /// Maps an external number back to an admin id. A null result or no rows gives null, and
        /// one row gives its NETSPORT_ID. With several rows only the first is read; a null EXT_NUM
        /// there gives null. competitionID matters only for one hard-coded pair: EXT_NUM 42 with
        /// competition 1210 returns 25111.
        /// </summary>
        public int? GetExternalMappingByExtNum(int ext_num, int competitionID, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            int? adminID = null;
            DataRowCollection rows = GetExternalMappingRowsByExtNum(ext_num, dataType, externalProvider);
            if (rows != null && rows.Count == 0)
                adminID = null;
            if (rows != null && rows.Count == 1)
            {
                if (rows[0]["NETSPORT_ID"] != DBNull.Value)
                    adminID = (int)rows[0]["NETSPORT_ID"];
            }
            if (rows != null && rows.Count > 1 && rows[0]["EXT_NUM"] != DBNull.Value)
            {
                // adminID briefly holds the external number so the special pair can be tested. It
                // is then replaced by NETSPORT_ID, unless that column is null, in which case the
                // EXT_NUM value is what is returned.
                adminID = (int)rows[0]["EXT_NUM"];
                if (adminID == 42 && competitionID == 1210)
                    adminID = 25111;
                else if (rows[0]["NETSPORT_ID"] != DBNull.Value)
                    adminID = (int)rows[0]["NETSPORT_ID"];
            }
            return adminID;
        }

        /// <summary>
        /// True when any mapping row exists, whatever its id columns hold.
        /// </summary>
        public bool HasExternalMapping(int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            DataRowCollection rows = GetExternalMappingRows(netsportId, dataType, externalProvider);
            return rows != null && rows.Count > 0;
        }

        public void SaveExternalMapping(int externalId, int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            this.SaveExternalMapping(externalId.ToString(), netsportId, dataType, externalProvider);
        }

        public void SaveExternalMapping(string externalId, int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)externalProvider));

            int intExternalId;
            if (Int32.TryParse(externalId, out intExternalId))
            {
                query.CreateParameter("@EXT_NUM", Query.GetSqlValue(intExternalId));
            }
            else
            {
                query.CreateParameter("@EXT_CHAR", Query.GetSqlValue(externalId));
            }

            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PI_ADMIN_ENTITY_EXTERNAL);
        }

        #region Private Methods
        /// <summary>
        /// Copies name and id from a listing row; the caller must already have set the object's
        /// type.
        /// </summary>
        private void FillIAdminListableFromDataRow(DataRow dataRow, IAdminListable listableObject)
        {
            listableObject.InternalName = (string)dataRow["ENM_NAME"];
            listableObject.NetsportId = (int)dataRow["NETSPORT_ID"];
        }

        /// <summary>
        /// Only the name column is read; the id comes from the caller's argument.
        /// </summary>
        private void FillIAdminLocalized(DataRow dataRow, int netsportId, IAdminLocalized localizedObject)
        {
            localizedObject.LocalizedName = (string)dataRow["ELN_LOCALIZED_NAME"];
            localizedObject.NetsportId = netsportId;
        }

        /// <summary>
        /// Copies name and id, then sets the thumbnail for objects that also implement
        /// IAdminThumbnailable and whose row has a non-null ETH_URL.
        /// </summary>
        private void FillIAdminSearchableFromDataRow(DataRow dataRow, IAdminSearchable searchableObject)
        {
            searchableObject.LocalizedName = (string)dataRow["ELN_LOCALIZED_NAME"];
            searchableObject.NetsportId = (int)dataRow["NETSPORT_ID"];

            IAdminThumbnailable thumbnailableObject = searchableObject as IAdminThumbnailable;
            if (thumbnailableObject != null && dataRow["ETH_URL"] != DBNull.Value)
            {
                // The UseCachedPicturesInSearch setting picks the cached image path over the plain
                // one for every search result.
                if (Settings.Default.UseCachedPicturesInSearch)
                {
                    thumbnailableObject.Thumbnail = AdminPictureFactory.GetInternetCachedImagePathFromPartialImageUrl((string)dataRow["ETH_URL"]);
                }
                else
                {
                    thumbnailableObject.Thumbnail = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string)dataRow["ETH_URL"]);
                }
            }
        }

        /// <summary>
        /// Writes the new lock state and returns an AdminLock built from the arguments, not re-read
        /// from the database. A null date leaves UserDate null even when a user is given. NotLocked
        /// is sent as a null status, and a missing user or date is each sent as null.
        /// </summary>
        private AdminLock UpdateLock(AdminDataType dataType, int netsportId, AdminLockType lockType, DateTime? lockDate, AdminUserContactable lockUser)
        {
            AdminLock newLock = new AdminLock();
            newLock.Type = lockType;
            if (lockDate == null)
            {
                newLock.UserDate = null;
            }
            else
            {
                newLock.UserDate = new AdminUserDate(lockUser, (DateTime)lockDate);
            }

            Query query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            // Storing NotLocked as a database null matches GetCurrentLock, which reads a null
            // status as no lock.
            query.CreateParameter("@LOCK_STATUS", lockType == AdminLockType.NotLocked ? (object)DBNull.Value : Query.GetSqlValue((int)lockType));
            query.CreateParameter("@LOCK_USL_ID", lockUser == null ? (object)DBNull.Value : Query.GetSqlValue(lockUser.NetsportId));
            query.CreateParameter("@LOCK_DATE", lockDate == null ? (object)DBNull.Value : Query.GetSqlValue((DateTime)lockDate));
            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PU_ADMIN_LOCK);
            return newLock;
        }

        /// <summary>
        /// Turns search rows into typed searchables and adds per-type details. Stories get their
        /// associated entity and first topic, teams and events their first competition association,
        /// and promotion lists their container. Pictures are gathered by id and passed once to
        /// GetPicturesAgency after the loop. Every row triggers a user lookup and some types
        /// trigger more queries, so cost grows with row count. Returns null for no rows.
        /// </summary>
        private IAdminSearchable[] BuildIAdminSearchableArray(AdminLanguage language, DataRowCollection rows)
        {
            if (rows != null && rows.Count > 0)
            {
                AdminEntitySearchable[] items = new AdminEntitySearchable[rows.Count];
                Dictionary<int, AdminPictureSearchable> sPicture = new Dictionary<int, AdminPictureSearchable>(rows.Count);
                for (int i = 0; i < items.Length; i++)
                {
                    AdminUserDate userDate = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)rows[i]["LAST_MODIFIED_USL_ID"]),
                                                                        (DateTime)rows[i]["LAST_MODIFIED_DATE"]);
                    // The concrete class is chosen from TYP_ID. The casts below rely on the helper
                    // returning the matching subclass for each type.
                    AdminEntitySearchable adminSearchable = AdminFactoryHelper.GetAdminEntitySearchableFromDataType((AdminDataType)rows[i]["TYP_ID"], language, userDate);
                    FillIAdminSearchableFromDataRow(rows[i], adminSearchable);

                    if (adminSearchable.DataType == AdminDataType.Story)
                    {
                        ((AdminStorySearchable)adminSearchable).AssociatedEntity = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(adminSearchable.NetsportId);
                        // Goes through the shared AdminEntityF instance rather than this one, and
                        // keeps only the first topic.
                        IAdminReference[] topics = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminSearchable.DataType, adminSearchable.NetsportId, AdminDataType.Topic);
                        if (topics != null && topics.Length > 0)
                        {
                            ((AdminStorySearchable)adminSearchable).Topic = topics[0];
                        }
                    }

                    if (adminSearchable.DataType == AdminDataType.Picture)
                    {
                        // The dictionary is keyed by NetsportId, so a second picture row with the
                        // same id makes Dictionary.Add throw ArgumentException.
                        sPicture.Add(adminSearchable.NetsportId, adminSearchable as AdminPictureSearchable);
                    }

                    if (adminSearchable.DataType == AdminDataType.Team)
                    {
                        IBaseAdminAssociationInfo[] competitionName = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminSearchable.DataType, adminSearchable.NetsportId, language, AdminDataType.Competition);
                        if ((competitionName != null) && (competitionName.Length > 0))
                            ((AdminTeamSearchable)adminSearchable).AssociatedEntityValue = competitionName[0];
                    }
                    if (adminSearchable.DataType == AdminDataType.Event)
                    {
                        IBaseAdminAssociationInfo[] orgaEventName = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminSearchable.DataType, adminSearchable.NetsportId, language, AdminDataType.Competition);
                        if ((orgaEventName != null) && (orgaEventName.Length > 0))
                            ((AdminEventSearchable)adminSearchable).AssociatedEntityValue = orgaEventName[0];
                    }
                    if(adminSearchable.DataType == AdminDataType.PromotionList)
                    {
                        AdminPromotionContainer adminPromotionContainer = AdminFactoryHelper.AdminPromotionListF.GetAdminPromotionListContainer(adminSearchable.NetsportId);
                        ((AdminPromotionListSearchable)adminSearchable).AssociatedContainer = adminPromotionContainer;
                    }
                    items[i] = adminSearchable;
                }
                if (sPicture.Count > 0)
                {
                    // Called once for all pictures, with the dictionary passed by ref. The
                    // dictionary holds the same objects as items, so changes made to those objects
                    // show in the returned array.
                    AdminFactoryHelper.AdminPictureF.GetPicturesAgency(ref sPicture, language);
                }
                return items;
            }
            return null;
        }
        #endregion Private Methods

        /// <summary>
        /// Requests a lock on an external entity identified by text id, provider and type. Returns
        /// true only when the procedure returns at least one row.
        /// ReleaseLockAdminExternalEntityLock takes the same three values.
        /// </summary>
        public bool LockAdminExternalEntity(string externalChar, AdminDataProvider provider, AdminDataType dataType)
        {
            Query query = new Query();
            query.CreateParameter("@EXT_CHAR", Query.GetSqlValue(externalChar));
            query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)provider));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PI_ADMIN_ENTITY_EXTERNAL_LOCK);

            return rows != null && rows.Count > 0;
        }

        /// <summary>
        /// Releases the lock by the same text id, provider and type. Nothing is returned, so a lock
        /// that did not exist gives no signal here.
        /// </summary>
        public void ReleaseLockAdminExternalEntityLock(string externalChar, AdminDataProvider provider, AdminDataType dataType)
        {
            Query query = new Query();
            query.CreateParameter("@EXT_CHAR", Query.GetSqlValue(externalChar));
            query.CreateParameter("@EXT_PVD_ID", Query.GetSqlValue((int)provider));
            query.CreateParameter("@TYP_ID", Query.GetSqlValue((short)dataType));
            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PD_ADMIN_ENTITY_EXTERNAL_LOCK);
        }
    }
}
