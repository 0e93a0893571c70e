/*
 * Stores animation records and their files. Saving writes the record, its mandatory topic and
 * agency links and its story element in one procedure call. When a source file path is set, it
 * then writes the file to disk under a dated path built from the new id and stores that path with
 * a second procedure. Loading reads the first row for the id and language and fetches the story
 * element, and deleting removes the story element before the animation. GenerateAnimation and
 * GetFileExtension are public helpers that the save path calls only after the id is known, because
 * the file name is the id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.logging;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminAnimationFactory : BaseAdminEntityFactory<AdminAnimationEntity>
    {
        #region private constants

        /// <summary>
        /// The first three procedures serve load, delete and save. The URL update procedure runs
        /// only after a file is generated, to store the path that contains the new id.
        /// </summary>
        private const string PS_ADMIN_ANIMATION = "V6PS_ADMIN_ANIMATION";
        private const string PD_ADMIN_ANIMATION = "V6PD_ADMIN_ANIMATION";
        private const string PI_ADMIN_ANIMATION = "V6PI_ADMIN_ANIMATION";
        private const string PU_ADMIN_ANIMATION_URL = "V6PU_ADMIN_ANIMATION_URL";

        /// <summary>
        /// The stored description is trimmed to 70 characters, while the localized and internal
        /// names use the base class's DB_LENGTH_ENTITY_NAME limit.
        /// </summary>
        private const Int32 DB_LENGTH_DESCRIPTION_CH = 70;

        private static readonly String FilePathFormat;

        #endregion private constants
        static AdminAnimationFactory()
        {
            // The format is built once from the configured prefix. {0} becomes year/month/day
            // folders from the time of writing, {1} the id and {2} the extension, so id 42 with
            // .gif yields the prefix, the date folders and 42.gif.
            AdminAnimationFactory.FilePathFormat = Properties.Settings.Default.AnimationFilePathPrefix + "{0:yyyy/MM/dd}/{1}{2}";
        }

        protected override AdminAnimationEntity SaveAdminObject(AdminAnimationEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, Boolean isUpdate, AdminUserListable user)
        {
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.Description, DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;
            Query query = new Query();
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((Int32)adminObject.Language));
            query.CreateParameter("@ANI_DESCRIPTION_CH", Query.GetSqlValue(StringUtil.TrimCompleteWordsToLength(adminObject.Description, DB_LENGTH_DESCRIPTION_CH)));
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.CreateParameter("@ANI_FILE_SIZE_NU", adminObject.Size);
            query.CreateParameter("@ANI_WIDTH_NU", adminObject.Width);
            query.CreateParameter("@ANI_HEIGHT_NU", adminObject.Height);
            // A non-empty path is parsed as an absolute URI. When its host starts with either
            // listed prefix, only its path is kept under /img, so a URL on such a host with path
            // /a/b.gif is stored as /img/a/b.gif. Paths on other hosts are stored as given.
            if (adminObject.UrlFilePath != String.Empty)
            {
                Uri uri = new Uri(adminObject.UrlFilePath);
                if ((uri.Host.StartsWith("i.dranelio")) || (uri.Host.StartsWith("i.equinoxe.dranelio")))
                    adminObject.UrlFilePath = "/img" + uri.AbsolutePath;
            }
            query.CreateParameter("@ANI_URLNAME_CH", adminObject.UrlFilePath);
            query.CreateOutputParameter("@OUTPUT_" + utils.QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            // Topic and agency are handled as mandatory single associations and written into this
            // same query, so they are saved together with the animation row.
            utils.QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Topic, adminObject, addedAssociations, removedAssociations, isUpdate);
            utils.QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Agency, adminObject, addedAssociations, removedAssociations, isUpdate);
            // The story element must be created or updated before the procedure runs, because its
            // id is sent as @STO_ID. The returned element replaces adminObject.Story.
            adminObject.Story = utils.AdminFactoryHelper.AdminStoryF.ManageAssociatedStoryElement(adminObject, adminObject.Story, ref addedAssociations, ref removedAssociations, isUpdate, user);
            query.CreateParameter("@STO_ID", adminObject.Story.NetsportId);
            // Only topic associations go into the added and removed tables, and each table
            // parameter is added only when the helper returns a table.
            List<AdminDataType> askedAssociationTypes = new List<AdminDataType>();
            // We have to manage only the keywords. The Main Entity is always mandatory.
            askedAssociationTypes.Add(AdminDataType.Topic);
            DataTable addedAssociationsDataTable = utils.AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, askedAssociationTypes);
            if (addedAssociationsDataTable != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", addedAssociationsDataTable);
            DataTable removedAssociationsDataTable = utils.AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, askedAssociationTypes);
            if (removedAssociationsDataTable != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removedAssociationsDataTable);
            query.ExecuteProcedure(Database.INFO, PI_ADMIN_ANIMATION);
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + utils.QueryHelper.GetTypeString(adminObject.DataType)].Value;
            // The file is written only after the insert, because its name uses the id just
            // returned. The path that GenerateAnimation sets on the entity is then saved with a
            // separate procedure call.
            if(!string.IsNullOrEmpty(adminObject.OriginalFilePath))
            {
                    GenerateAnimation(adminObject);
                    //Update animation Url
                    query = new Query();
                    query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Animation), Query.GetSqlValue(adminObject.NetsportId));
                    query.CreateParameter("@ANI_URLNAME_CH", Query.GetSqlValue(adminObject.UrlFilePath));
                    query.ExecuteProcedure(Database.INFO, PU_ADMIN_ANIMATION_URL);
            }
            // The thumbnail comes from the story element's picture, so Story and its Picture must
            // be set at this point.
            adminObject.Thumbnail = adminObject.Story.Picture.Thumbnail;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Only topic associations are saved, through the base class helper and the named
            // procedure.
            SaveAssociationsThroughProcedure(netsportId, ref addedAssociations, ref removedAssociations, user, Database.INFO, "V6PI_ADMIN_ANIMATION_ASSOC", AdminDataType.Topic);
        }

        protected override void DeleteAdminObject(Int32 netsportId, AdminUserListable user)
        {
            // The linked story element, if there is one, is deleted first in its own language.
            // Then the animation row is deleted along with the deleting user's id.
            AdminStoryElement adminStoryElement = utils.AdminFactoryHelper.AdminStoryF.GetAdminStoryElement(DataType, netsportId);
            if (adminStoryElement != null)
                utils.AdminFactoryHelper.AdminStoryF.Delete(adminStoryElement.NetsportId, adminStoryElement.Language, user);
            Query query = new Query();
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Animation), netsportId);
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.INFO, PD_ADMIN_ANIMATION);
        }

        protected override void FillAdminObject(AdminAnimationEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Animation), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((Int32)adminObject.Language));
            DataRowCollection rows = query.GetRowsFromSP(Database.INFO, PS_ADMIN_ANIMATION);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // Only the first row is read. The description, size, width, height and URL columns
                // are cast directly, so they must be non-null. The stored partial URL is turned
                // back into a full image URL by the picture factory helper.
                adminObject.Description = (String)row["ANI_DESCRIPTION_CH"];
                adminObject.Story = utils.AdminFactoryHelper.AdminStoryF.GetAdminStoryElement(adminObject);
                adminObject.Size = (int)row["ANI_FILE_SIZE_NU"];
                adminObject.Width = (int)row["ANI_WIDTH_NU"];
                adminObject.Height = (int)row["ANI_HEIGHT_NU"];
                adminObject.UrlFilePath = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((String)row["ANI_URLNAME_CH"]);
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Animation; }
        }

        protected override AdminAnimationEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, Boolean wasTranslated)
        {
            return new AdminAnimationEntity(language, modificationInfo, dataProvider);
        }

        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminAnimationEntity entity, Boolean isUpdate)
        {
            return GetSingleNameList(entity);
        }


        public void GenerateAnimation(AdminAnimationEntity animation)
        {
            FileInfo adminImageFile = null;
            String fileExtension = null;
            // CreationFile holds the bytes to write. The path uses DateTime.Now, so files written
            // on different days land in different folders, and the animation's id must already be
            // set.
            byte[] fileContent = animation.CreationFile;
            fileExtension = this.GetFileExtension(animation.OriginalFilePath);
            animation.UrlFilePath = string.Format(FilePathFormat, DateTime.Now, animation.NetsportId, fileExtension);
            // The picture factory maps the URL path to a local file path. Missing folders are
            // created, and File.WriteAllBytes replaces any file already at that path.
            adminImageFile = new FileInfo(utils.AdminFactoryHelper.AdminPictureF.GetLocalFilerImagePathFromInternetImagePath(animation.UrlFilePath));
            if (!adminImageFile.Directory.Exists)
                adminImageFile.Directory.Create();
            File.WriteAllBytes(adminImageFile.FullName, fileContent);
        }

        public String GetFileExtension(String filename)
        {
            // Path.GetExtension keeps the leading dot, so Clip.GIF gives .gif. A name with no
            // extension, or a null or empty name, falls back to .gif.
            String fileExtension = Path.GetExtension(filename);
            if (String.IsNullOrEmpty(fileExtension))
                fileExtension = ".gif";
            else
              fileExtension = fileExtension.ToLowerInvariant();
            return fileExtension;
        }
    }
}
