/*
 * Moves pictures between the admin entity and the reporting admin database, and converts picture
 * addresses between their stored, internet and filer forms. A read copies the first table's row
 * into the entity and rebuilds its formats from the second table. A save turns the internet path
 * back into the stored form and sends names, focal point, agency and dirty crops in one procedure
 * call. It then reads the id back and, for an uploaded file, writes it to the filer. The
 * association step then removes agency entries from both lists, and the format list is read once,
 * on first access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.Properties;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Reads and saves the pictures and their formats, and turns picture addresses from one form
    /// to another: the partial url stored in the database ("/img/2024/01/02/12.jpg"), the internet
    /// path shown to users (the pictures host followed by "/2024/01/02/12.jpg") and the file on the
    /// local filer.
    /// </summary>
    public class AdminPictureFactory : BaseAdminEntityFactory<AdminPictureEntity>
    {
        /// <summary>
        /// GetPartialImageUrlFromInternetImagePath adds this prefix and
        /// GetPartialImageUrlWithoutImgFromInternetImagePath strips it, so the hosts never see it
        /// in their paths.
        /// </summary>
        private const string PARTIAL_URL_PREFIX = "/img";

        /// <summary>
        /// These procedure names are run, on the reporting admin database, by FillAdminObject,
        /// LoadPictureFormats, GetPicturesAgency, SaveAdminObject, SaveAdminObjectAssociations and
        /// DeleteAdminObject.
        /// </summary>
        private const string PS_ADMIN_PICTURE = "V6PS_ADMIN_PICTURE";
        private const string PS_ADMIN_PICTURE_FORMATS = "V6PS_ADMIN_PICTURE_FORMATS";
        private const string PS_ADMIN_PICTURES_AGENCY = "V6PS_ADMIN_PICTURES_AGENCY";
        private const string PI_ADMIN_PICTURE = "V6PI_ADMIN_PICTURE";
        private const string PU_ADMIN_PICTURE_ASSOCIATIONS = "V6PU_ADMIN_PICTURE_ASSOCIATIONS";
        private const string PD_ADMIN_PICTURE = "V6PD_ADMIN_PICTURE";

        /// <summary>
        /// Lazy runs LoadPictureFormats only on the first read of PictureFormats and, in its
        /// default thread-safe mode, only once even when threads race. If the read throws, the
        /// exception is cached and thrown again on later reads.
        /// </summary>
        private static readonly Lazy<AdminPictureFormat[]> s_pictureFormats = new Lazy<AdminPictureFormat[]>(LoadPictureFormats);

        #region Addresses

        /// <summary>
        /// Every picture format (their crops and sizes), read once.
        /// </summary>
        public static AdminPictureFormat[] PictureFormats
        {
            get { return s_pictureFormats.Value; }
        }

        /// <summary>
        /// "/img/2024/01/02/12.jpg" gives the pictures host followed by "/2024/01/02/12.jpg"; null
        /// or empty stays as it is.
        /// </summary>
        public static string GetInternetImagePathFromPartialImageUrl(string partialImageUrl)
        {
            // The host comes from the application settings, so changing that setting moves every
            // returned address without touching stored data.
            return CombineHost(Settings.Default.PicturesInternetUrl, partialImageUrl);
        }

        /// <summary>
        /// As GetInternetImagePathFromPartialImageUrl, on the host of the cached pictures.
        /// </summary>
        public static string GetInternetCachedImagePathFromPartialImageUrl(string partialImageUrl)
        {
            return CombineHost(Settings.Default.PicturesCachedInternetUrl, partialImageUrl);
        }

        /// <summary>
        /// The stored form of an internet path: "/img" followed by its path. Null for no path.
        /// </summary>
        public static string GetPartialImageUrlFromInternetImagePath(string internetImagePath)
        {
            // Stripping first means input already in stored form is not prefixed twice:
            // "/img/2024/a.jpg" becomes "/2024/a.jpg" and then "/img/2024/a.jpg" again.
            string path = GetPartialImageUrlWithoutImgFromInternetImagePath(internetImagePath);
            // Null and empty input both come back as null here, while the other conversions return
            // such input unchanged.
            return string.IsNullOrEmpty(path) ? null : PARTIAL_URL_PREFIX + path;
        }

        /// <summary>
        /// The path of an internet path (or of a partial url), without the host nor "/img":
        /// "http://host/2024/01/02/12.jpg" and "/img/2024/01/02/12.jpg" both give "/2024/01/02/12.jpg".
        /// </summary>
        public static string GetPartialImageUrlWithoutImgFromInternetImagePath(string internetImagePath)
        {
            if (string.IsNullOrEmpty(internetImagePath))
                return internetImagePath;

            string path = internetImagePath;
            Uri uri;
            // Only absolute http or https addresses lose their scheme and host. Anything else,
            // such as "/img/a.jpg" or "2024/a.jpg", is handled as a path as it is. AbsolutePath
            // drops any query string and keeps escaped characters escaped.
            if (Uri.TryCreate(internetImagePath, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                path = uri.AbsolutePath;
            // The prefix is removed only when a slash follows, and case is ignored. "/IMG/a.jpg"
            // gives "/a.jpg", while "/images/a.jpg" is kept whole.
            if (path.StartsWith(PARTIAL_URL_PREFIX + "/", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(PARTIAL_URL_PREFIX.Length);
            // A leading slash is always added, so "2024/a.jpg" gives "/2024/a.jpg". This lets
            // CombineHost append the result directly after a host whose trailing slash was
            // trimmed.
            return path.StartsWith("/") ? path : "/" + path;
        }

        /// <summary>
        /// The file on the local filer of an internet path (or partial url).
        /// </summary>
        public string GetLocalFilerImagePathFromInternetImagePath(string internetImagePath)
        {
            string path = GetPartialImageUrlWithoutImgFromInternetImagePath(internetImagePath);
            // Only null or empty input reaches this point, since any other input comes back with
            // at least a leading slash; it is returned as it is.
            if (string.IsNullOrEmpty(path))
                return path;
            // Path.Combine drops the filer root when its second part is rooted, so the leading
            // slash is trimmed first. The remaining slashes become the platform separator:
            // "/2024/01/a.jpg" under root R gives R\2024\01\a.jpg on Windows.
            return Path.Combine(Settings.Default.PicturesLocalFilerPath, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Internet path of the original file of a picture.
        /// </summary>
        public string GetPictureOriginalUrl(AdminPictureReference picture)
        {
            // The entity is loaded through the inherited Get by the reference's id, with no
            // particular language; when nothing is found the method returns null.
            AdminPictureEntity entity = Get(picture.NetsportId, AdminLanguage.NotSet);
            return entity == null ? null : GetInternetImagePathFromPartialImageUrl(entity.OriginalFilePath);
        }

        /// <summary>
        /// Fills the agency of each picture found (keyed by picture id) in one read.
        /// </summary>
        public void GetPicturesAgency(ref Dictionary<int, AdminPictureSearchable> pictures, AdminLanguage language)
        {
            // With no keys, no query is sent and the dictionary is left as it is.
            if (pictures == null || pictures.Count == 0)
                return;

            Query query = new Query();
            // All picture ids go in one table-valued parameter, so a single call covers the whole
            // dictionary however many pictures it holds.
            query.CreateParameter("@TVP_PICTURES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT, pictures.Keys.ToArray()));
            query.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_PICTURES_AGENCY);
            // Without rows, every picture keeps the agency it had.
            if (rows == null)
                return;

            foreach (DataRow row in rows)
            {
                AdminPictureSearchable picture;
                // The id columns are named by QueryHelper.GetTypeString, the same naming used for
                // the parameters. A row whose picture id is not a key in the dictionary is
                // skipped.
                if (pictures.TryGetValue((int)row[QueryHelper.GetTypeString(AdminDataType.Picture)], out picture))
                {
                    // A new agency object replaces any earlier one and takes the picture's
                    // modification info and the requested language. If two rows name the same
                    // picture, the last row wins.
                    picture.Agency = new AdminAgencySearchable(language, picture.ModificationInfo)
                    {
                        NetsportId = (int)row[QueryHelper.GetTypeString(AdminDataType.Agency)],
                        LocalizedName = (string)row["ELN_LOCALIZED_NAME"]
                    };
                }
            }
        }

        #endregion Addresses

        #region BaseAdminEntityFactory

        public override AdminDataType DataType
        {
            get { return AdminDataType.Picture; }
        }

        protected override AdminPictureEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPictureEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        protected override void FillAdminObject(AdminPictureEntity adminObject)
        {
            Query query = new Query();
            // Parameter names are "@" followed by the type string of the data type, the same
            // naming as the id columns read back.
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);
            DataSet data = query.GetDataSetFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_PICTURE);
            // When there is no data set, no table or no row, the entity is left as constructed,
            // and Formats is not reset.
            if (data == null || data.Tables.Count == 0 || data.Tables[0].Rows.Count == 0)
                return;

            FillFromDataRow(adminObject, data.Tables[0].Rows[0]);
            // Once a row is found, Formats is replaced by a fresh collection, so formats from an
            // earlier fill never remain. It stays empty when the procedure returns no second
            // table.
            adminObject.Formats = new ObservableCollection<AdminPictureFormat>();
            if (data.Tables.Count > 1)
            {
                foreach (DataRow row in data.Tables[1].Rows)
                    adminObject.Formats.Add(BuildPictureFormat(row));
            }
        }

        /// <summary>
        /// Copies one picture row into the entity: original file (as an internet path),
        /// descriptions, photographer, storage end and focal point (both coordinates or none).
        /// </summary>
        internal static void FillFromDataRow(AdminPictureEntity adminObject, DataRow row)
        {
            // The stored partial url becomes an internet path as it is read; SaveAdminObject turns
            // it back into the "/img" form.
            adminObject.OriginalFilePath = row["PIC_URLNAME_CH"] == DBNull.Value ? null : GetInternetImagePathFromPartialImageUrl((string)row["PIC_URLNAME_CH"]);
            // The thumbnail is the same address as the original file.
            adminObject.Thumbnail = adminObject.OriginalFilePath;
            adminObject.OriginalDescription = row["PIC_DESCRIPTION_CH"] == DBNull.Value ? null : (string)row["PIC_DESCRIPTION_CH"];
            adminObject.LocalizedDescription = row["PIL_DESCRIPTION_CH"] == DBNull.Value ? adminObject.OriginalDescription : (string)row["PIL_DESCRIPTION_CH"];
            adminObject.Photographer = row["PIC_PHOTOGRAPHER_CH"] == DBNull.Value ? null : (string)row["PIC_PHOTOGRAPHER_CH"];
            // A NULL end date leaves StorageEndDate at whatever value the entity already held.
            if (row["PIC_STORAGEENDDATE_DT"] != DBNull.Value)
                adminObject.StorageEndDate = (DateTime)row["PIC_STORAGEENDDATE_DT"];
            // Convert.ToInt32 accepts any numeric column type. X = 120 with Y NULL gives no focal
            // point at all.
            adminObject.FocalPoint = row["PIC_FOCAL_X_NU"] == DBNull.Value || row["PIC_FOCAL_Y_NU"] == DBNull.Value
                ? (Point?)null
                : new Point(Convert.ToInt32(row["PIC_FOCAL_X_NU"]), Convert.ToInt32(row["PIC_FOCAL_Y_NU"]));
        }

        /// <summary>
        /// One format row (of the format list, or of a picture's crops).
        /// </summary>
        internal static AdminPictureFormat BuildPictureFormat(DataRow row)
        {
            // FOR_ID is unboxed directly, so it must be an int column; the sizes go through
            // Convert.ToInt32 and accept any numeric type. A NULL active flag reads as inactive.
            var format = new AdminPictureFormat
            {
                FormatId = (int)row["FOR_ID"],
                Description = row["FOR_DESCRIPTION_CH"] == DBNull.Value ? null : (string)row["FOR_DESCRIPTION_CH"],
                Dimensions = new Size(Convert.ToInt32(row["FOR_WIDTH_NU"]), Convert.ToInt32(row["FOR_HEIGHT_NU"])),
                IsActive = row["FOR_ISACTIVE_BL"] != DBNull.Value && (bool)row["FOR_ISACTIVE_BL"],
            };
            // Each optional column is read only when the table has it and its value is not NULL.
            // This lets the same builder serve rows with or without picture-specific data.
            if (row.Table.Columns.Contains("PFO_ID") && row["PFO_ID"] != DBNull.Value)
                format.PictureFormatId = (int)row["PFO_ID"];
            // Only X is checked. When X is present, Y, width and height must be too, because
            // Convert.ToInt32 throws on DBNull.
            if (row.Table.Columns.Contains("PFO_CROP_X_NU") && row["PFO_CROP_X_NU"] != DBNull.Value)
                format.Crop = new Rectangle(Convert.ToInt32(row["PFO_CROP_X_NU"]), Convert.ToInt32(row["PFO_CROP_Y_NU"]),
                    Convert.ToInt32(row["PFO_CROP_WIDTH_NU"]), Convert.ToInt32(row["PFO_CROP_HEIGHT_NU"]));
            if (row.Table.Columns.Contains("FOR_ID_MASTER") && row["FOR_ID_MASTER"] != DBNull.Value)
                format.MasterFormatId = (int)row["FOR_ID_MASTER"];
            if (row.Table.Columns.Contains("FOR_MINCROPWIDTH_NU") && row["FOR_MINCROPWIDTH_NU"] != DBNull.Value)
                format.MinimumCropWidth = Convert.ToInt32(row["FOR_MINCROPWIDTH_NU"]);
            return format;
        }

        protected override AdminPictureEntity SaveAdminObject(AdminPictureEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Names are derived from the descriptions, or kept as they are when a description is
            // null. They are trimmed by StringUtil to DB_LENGTH_ENTITY_NAME before being sent.
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalDescription ?? adminObject.InternalName, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.LocalizedDescription ?? adminObject.LocalizedName, DB_LENGTH_ENTITY_NAME);

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), Query.GetSqlValue(adminObject.NetsportId));
            // The procedure fills this output parameter with the picture id, which is read back
            // after the call.
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(DataType), DbType.Int32);
            query.CreateParameter("@PIC_URLNAME_CH", Query.GetSqlValue(GetPartialImageUrlFromInternetImagePath(adminObject.OriginalFilePath)));
            query.CreateParameter("@PIC_PHOTOGRAPHER_CH", Query.GetSqlValue(adminObject.Photographer));
            query.CreateParameter("@PIC_STORAGEENDDATE_DT", Query.GetSqlValue(adminObject.StorageEndDate));
            // X and Y are sent together or both as DBNull, matching the all-or-none rule of the
            // read.
            query.CreateParameter("@PIC_FOCAL_X_NU", adminObject.FocalPoint.HasValue ? (object)adminObject.FocalPoint.Value.X : DBNull.Value);
            query.CreateParameter("@PIC_FOCAL_Y_NU", adminObject.FocalPoint.HasValue ? (object)adminObject.FocalPoint.Value.Y : DBNull.Value);
            // The original and localized descriptions go as a one-row translations table; isUpdate
            // and the language are passed to the helper that builds it.
            query.CreateParameter("@TVP_LOCALIZED_NAMES", AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, DataType,
                new object[] { adminObject.OriginalDescription }, new object[] { adminObject.LocalizedDescription }, DataTableHelper.TVP_INT_CHAR));
            // The agency association is added to this same query, along with the added and removed
            // lists and isUpdate.
            query.ManageMandatoryUniqueAssocQuery(AdminDataType.Agency, adminObject, addedAssociations, removedAssociations, isUpdate);
            if (adminObject.Formats != null)
            {
                // Only crops marked dirty are sent, one row per format holding its id and the four
                // rectangle values. When none is dirty, the @TVP_CROPS parameter is left out
                // entirely.
                var crops = adminObject.Formats.Where(f => f.IsCropDirty)
                    .Select(f => new object[] { f.FormatId, f.Crop.X, f.Crop.Y, f.Crop.Width, f.Crop.Height })
                    .ToArray();
                if (crops.Length > 0)
                    query.CreateParameter("@TVP_CROPS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_INT, crops));
            }
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            // One procedure serves both inserts and updates; the id parameter and isUpdate tell
            // the two apart.
            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PI_ADMIN_PICTURE);
            // The id read back becomes the entity's id, so for a new picture the file step and the
            // caller both see the saved id.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(DataType)].Value;

            // the file of a new picture goes to the filer under its stored name
            if (adminObject.CreationFile != null && !string.IsNullOrEmpty(adminObject.OriginalFilePath))
            {
                // This runs after the database call, and the folder tree is created when it does
                // not exist. File.WriteAllBytes overwrites any file already at that path.
                var file = new FileInfo(GetLocalFilerImagePathFromInternetImagePath(adminObject.OriginalFilePath));
                if (!file.Directory.Exists)
                    file.Directory.Create();
                File.WriteAllBytes(file.FullName, adminObject.CreationFile);
            }
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // the agency is the picture's own column; the other associations are generic ones
            var agencyTypes = new List<AdminDataType> { AdminDataType.Agency };
            // When the helper returns no table, the method stops here, before any agency entry is
            // removed from the lists.
            DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, agencyTypes);
            if (added == null)
                return;

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PU_ADMIN_PICTURE_ASSOCIATIONS);
            // The lists are passed by ref, so the caller gets them back without agency entries.
            addedAssociations.RemoveAll(a => a.Entity.DataType == AdminDataType.Agency);
            // Only removedAssociations is checked for null here; addedAssociations was already
            // handed to the helper above.
            if (removedAssociations != null)
                removedAssociations.RemoveAll(a => a.Entity.DataType == AdminDataType.Agency);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            // Deletion sends only the picture id and the user id.
            query.ExecuteProcedure(Database.DRANELIO_REPORTING_ADMIN_DB, PD_ADMIN_PICTURE);
        }

        #endregion BaseAdminEntityFactory

        private static AdminPictureFormat[] LoadPictureFormats()
        {
            // The format list takes no parameters. No rows gives an empty array, which Lazy then
            // keeps for every later read.
            DataRowCollection rows = new Query().GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_PICTURE_FORMATS);
            if (rows == null)
                return new AdminPictureFormat[0];
            // The same builder used for a picture's crops turns each row into a format.
            return rows.Cast<DataRow>().Select(BuildPictureFormat).ToArray();
        }

        private static string CombineHost(string host, string partialImageUrl)
        {
            // Returning null or empty as it is keeps the method from answering with the bare host.
            if (string.IsNullOrEmpty(partialImageUrl))
                return partialImageUrl;
            // The host's trailing slash is trimmed and the path always starts with one, so host
            // "h/" and "/img/2024/a.jpg" give "h/2024/a.jpg", never a doubled slash.
            return host.TrimEnd('/') + GetPartialImageUrlWithoutImgFromInternetImagePath(partialImageUrl);
        }
    }
}
