/*
 * Loads and saves admin video entities through stored procedures on the Logstream database,
 * building each call from scalar parameters and table-valued parameters. SaveAdminObject is the
 * central path. It resolves the sport association and fills the scalar video fields. It rewrites
 * live manifest formats, moves mp4 files whose geo-blocking folder changed, deletes stories no
 * longer listed and saves each listed story through the story factory. It then sends formats,
 * story ids, associations and media info in one insert procedure and updates the status last if it
 * changed. FillAdminObject reverses this, reading the main row and then formats, stories and media
 * info through the reader methods of this class. Many remaining methods each run a single
 * procedure for status, encoding requests, logs, formats, playlists or geo-blocking countries.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.toolkit;
using AdminFactoryHelper = com.dranelio.factory.admin.utils.AdminFactoryHelper;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Video factory built on the generic admin factory; the overrides in the first region are its
    /// hooks, and UpdateEntity reaches the save path through the inherited SaveEntity.
    /// </summary>
    public class AdminVideoFactory : BaseAdminEntityFactory<AdminVideoEntity>
    {
        /// <summary>
        /// Procedure names: every PS one is read through GetRowsFromSP or GetDataSetFromSP, and the
        /// PI, PU and PD ones run through ExecuteProcedure, except PU_ADMIN_VIDEO_ENCODING_REQUEST,
        /// whose result rows are read.
        /// </summary>
        private const string PS_ADMIN_VIDEO = "V6PS_ADMIN_VIDEO";
        private const string PS_ADMIN_VIDEO_FORMATS = "V6PS_ADMIN_VIDEO_FORMATS";
        private const string PS_ADMIN_VIDEO_STORIES = "V6PS_ADMIN_VIDEO_STORIES";
        private const string PD_ADMIN_VIDEO = "V6PD_ADMIN_VIDEO";
        private const string PI_ADMIN_VIDEO = "V6PI_ADMIN_VIDEO";
        private const string PS_ADMIN_VIDEO_LOG = "V6PS_ADMIN_VIDEO_LOG";
        private const string PI_ADMIN_VIDEO_LOG = "V6PI_ADMIN_VIDEO_LOG";
        private const string PU_ADMIN_VIDEO_STATUS = "V6PU_ADMIN_VIDEO_STATUS";
        private const string PU_ADMIN_VIDEO_ENCODING_REQUEST = "V6PU_ADMIN_VIDEO_ENCODING_REQUEST";
        private const string PI_ADMIN_VIDEO_FORMAT = "V6PI_ADMIN_VIDEO_FORMAT";
        private const string PI_ADMIN_VIDEO_FORMAT_WITHMEDIAINFO = "V6PI_ADMIN_VIDEO_FORMAT_WITHMEDIAINFO";
        private const string PU_ADMIN_VIDEO_PUBLISH = "V6PU_ADMIN_VIDEO_PUBLISH";
        private const string PS_ADMIN_VIDEO_FINDBYSTATUS = "V6PS_ADMIN_VIDEO_FINDBYSTATUS";
        private const string PS_ADMIN_VIDEO_EMBEDDED = "V6PS_ADMIN_VIDEO_EMBEDDED";
        private const string PS_ADMIN_VIDEO_PLAYLIST = "V6PS_ADMIN_VIDEO_PLAYLIST";
        private const string PD_ADMIN_VIDEO_PLAYLIST = "V6PD_ADMIN_VIDEO_PLAYLIST";
        private const string PI_ADMIN_VIDEO_PLAYLIST = "V6PI_ADMIN_VIDEO_PLAYLIST";
        private const string PS_EXISTS_STORY_ASSOCIATING = "V6PS_ADMIN_VIDEO_ASSOCIATING_STORY_EXISTS";
        private const string PU_ADMIN_VIDEO_SHORT = "V6PU_ADMIN_VIDEO_SHORT";
        private const string PS_ADMIN_GEOBLOCKING_LIST = "V6PS_ADMIN_GEOBLOCKING_ISO_COUNTRY";
        private const string PS_ADMIN_MEDIAINFO_AUDIO = "V6PS_ADMIN_MEDIAINFO_AUDIO";
        private const string PS_ADMIN_MEDIAINFO_VIDEO = "V6PS_ADMIN_MEDIAINFO_VIDEO";
        private const int DB_LENGTH_VID_DESC_CH = 510;

        #region BaseAdminEntityFactory Overrides

        /// <summary>
        /// Collects every value into one Query and runs PI_ADMIN_VIDEO once near the end. Story
        /// deletions, story saves and file moves happen earlier, while the parameters are still
        /// being built. The ref association lists can be changed by ManageFamilyAssocQuery, and new
        /// story links are appended to addedAssociations, so the caller sees both changes.
        /// </summary>
        protected override AdminVideoEntity SaveAdminObject(AdminVideoEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Taken once so that every new story created in this save gets the same Date.
            DateTime ct = DateTime.Now;
            
            // Getting Association ID, Sport, by rapport with unique vs non-unique
            Int32 entityIdentifier = AssociationHelper.GetMandatoryUniqueAssociationId(adminObject, AdminDataType.Sport, addedAssociations, removedAssociations, isUpdate);
            // The lists are passed by ref, so anything this call changes is what ComputeSharing
            // and the association tables further down work with.
            QueryHelper.ManageFamilyAssocQuery(entityIdentifier, adminObject, ref addedAssociations, ref removedAssociations, isUpdate);
            
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // A null file name is stored back on the entity as empty, so the parameter always gets
            // a string.
            if (adminObject.FileName == null) adminObject.FileName = string.Empty;
            query.CreateParameter("@VID_SOURCEPATH_CH", adminObject.FileName);
            // Written as 1 for live and 0 otherwise; FillAdminObject reads 0 as VideoOnDemand and
            // any other value as Live.
            query.CreateParameter("@VID_ISLIVE_BL", adminObject.Type == VideoType.Live ? 1 : 0);


            // Only live videos whose source contains "/manifest.f4m" take this branch; other live
            // videos keep whatever formats the entity arrived with.
            if (adminObject.Type == VideoType.Live &&
                !string.IsNullOrEmpty(adminObject.OriginalSourceFile) &&
                adminObject.OriginalSourceFile.Contains("/manifest.f4m"))
            {
                // Formats already on the entity are discarded, and the three added here, each at
                // step 1 of 1 with empty text, become the only formats of the video.
                adminObject.Formats.Clear();
                adminObject.Formats.Add(new AdminVideoFormat((int)VideoFormat.HDS_FREE, string.Empty, (byte)1, string.Empty, (byte)1));
                adminObject.Formats.Add(new AdminVideoFormat((int)VideoFormat.HLS_FREE, string.Empty, (byte)1, string.Empty, (byte)1));
                adminObject.Formats.Add(new AdminVideoFormat(79, string.Empty, (byte)1, string.Empty, (byte)1));

                int i = 0;
                string[] sourceParts = adminObject.OriginalSourceFile.Split('|');
                foreach (AdminVideoFormat format in adminObject.Formats)
                {
                    // Part i of OriginalSourceFile goes to format i, in the order they were added.
                    // For example, "u1|u2|u3" gives 77→u1, 78→u2 and 79→u3. A format without a
                    // matching part gets an empty URL.
                    format.Url = i < sourceParts.Length ? sourceParts[i] : string.Empty;
                    // Marking them modified makes each one pass the IsModified check below, so all
                    // three land in @TVP_FORMATS.
                    format.IsModified = true;
                    i++;
                }
            }

            query.CreateParameter("@VID_GEOBLOCKINGFOLDER_CH", adminObject.GeoBlockingFolder);
            // Defaulted only after the manifest check above, which already guards null; the
            // resulting empty string is what @VID_URLNAME_CH receives.
            if (adminObject.OriginalSourceFile == null) adminObject.OriginalSourceFile = string.Empty;
            query.CreateParameter("@VID_ASPECTRATIO", Query.GetSqlValue(adminObject.AspectRatio));
            query.CreateParameter("@VID_DURATION", Query.GetSqlValue(adminObject.Duration));
            query.CreateParameter("@VID_AUDIOTYPE", Query.GetSqlValue(adminObject.AudioType));
            // Enum values are cast to byte, so the procedure receives the numeric member value.
            query.CreateParameter("@VID_ENCODINGTYPE", (byte)adminObject.EncodingType);
            query.CreateParameter("@VID_NOTIFYJOURNALISTS", adminObject.NotifyJournalistsOnEncodingEnded ? 1 : 0);
            query.CreateParameter("@VID_LOGO", (byte)adminObject.Logo);
            query.CreateParameter("@VID_URLNAME_CH", adminObject.OriginalSourceFile);
            query.CreateParameter("@LAN_ID", (int)adminObject.SourceLanguage);
            query.CreateParameter("@VID_STORAGEBEGINDATE_DT", Query.GetSqlValue(adminObject.StorageBeginDate), DbType.DateTime);
            query.CreateParameter("@VID_STORAGEENDDATE_DT", Query.GetSqlValue(adminObject.StorageEndDate), DbType.DateTime);
            // The editing user's id goes under a parameter name built from the User data type
            // string, as in the other write procedures here.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            // A null or empty description is sent as empty; longer text is cut back on word
            // boundaries to fit DB_LENGTH_VID_DESC_CH.
            query.CreateParameter("@VID_DESC", string.IsNullOrEmpty(adminObject.Description) ? string.Empty : StringUtil.TrimCompleteWordsToLength(adminObject.Description, DB_LENGTH_VID_DESC_CH));
            query.CreateParameter("@GEOBLOCKING_COUNTRY_LIST_CH", Query.GetSqlValue(adminObject.GeoBlockingCountryList));
            query.CreateParameter("@GEOBLOCKING_COUNTRY_AUTHORIZED_BL", adminObject.GeoBlockingCountryAuthorized ? 1 : 0);
            // Computed from the pending added and removed lists, so the flag reflects the
            // associations being saved in this call rather than only those already stored.
            query.CreateParameter("@VID_SHAREABLE_BL", ComputeSharing(adminObject, addedAssociations, removedAssociations, isUpdate));
            // The encoding request is attached only when the requested status is CompressionAsked;
            // for any other status the parameter is left out.
            if (adminObject.NewStatus.HasValue && adminObject.NewStatus == VideoStatus.CompressionAsked)
            {
                query.CreateParameter("@VID_ENCODING_REQUEST_NU", (int)adminObject.EncodingRequest);
            }

            List<object[]> formatValues = new List<object[]>();
            // Non-live videos replace Formats with a fresh read from GetVideoFormats, dropping any
            // Url or IsModified set in memory; for them only the geo-blocking step below can
            // produce rows for @TVP_FORMATS.
            if (adminObject.Type != VideoType.Live)
            {
                // For live videos original source file passed from admin may be a manifest URL
                // In this case, we should not override the already existing formats that
                // may have already been set in the code above
                adminObject.Formats = GetVideoFormats(adminObject.NetsportId);
            }
            foreach (var format in adminObject.Formats)
            {
                // Move file on CDN if its geo-blocking folder changed
                var est = AdminVideoEncodingConfigurationHelper.Instance.EncodingProfiles.FirstOrDefault(ep => ep.FormatId == format.FormatId);
                if (est != null && est.Extension == "mp4")
                {
                    string url = adminObject.GeoBlockingFolder;
                    // A move happens only when this returns a non-empty URL that differs from the
                    // current one.
                    var generatedUrl = AdminFactoryHelper.AdminVideoEncodingF.UpdateGeoBlockingFolder(url, format.Url);

                    if (!String.IsNullOrEmpty(generatedUrl) && format.Url != generatedUrl)
                    {
                        // folder before the new geo-blocking selection
                        string oldGeoBlockingFolder = format.Url.Split('/')[1];

                        // update video files for their new folder
                        format.Url = generatedUrl;
                        // The move runs on a separate long-running task that is not awaited, so
                        // the save continues and the new URL is stored while the file is still
                        // being moved.
                        Task.Factory.StartNew(() => AkamaiFTPClient.MoveFile(oldGeoBlockingFolder, format.Url), TaskCreationOptions.LongRunning);
                        format.IsModified = true;
                    }
                }
                if (format.IsModified)
                {
                    // Each modified format becomes one (FormatId, Url) row, matching the
                    // int-and-char table type used below.
                    formatValues.Add(new object[] { format.FormatId, format.Url });
                }
            }

            // When nothing changed, @TVP_FORMATS is not created at all.
            if (formatValues.Count > 0)
            {
                DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, formatValues.ToArray());
                query.CreateParameter("@TVP_FORMATS", table);
            }
            
            // Remove stories that are not in the list to save
            if (isUpdate)
            {
                // Stories stored for the video but missing from adminObject.Stories (compared by
                // NetsportId) are deleted in their stored language; new stories carry -1 and never
                // match a stored one.
                foreach (AdminStoryElement aftd in GetVideoStories(adminObject.NetsportId))
                {
                    bool found = false;

                    foreach (AdminStoryElement al in adminObject.Stories)
                    {
                        if (aftd.NetsportId == al.NetsportId)
                        {
                            found = true;
                            break;
                        }
                    }

                    // Deletion runs before any listed story is saved and before the insert
                    // procedure, so it already stands if a later step throws.
                    if (!found)
                        AdminFactoryHelper.AdminStoryF.Delete(aftd.NetsportId, aftd.Language, user);
                }
            }


            // The list is reused to collect story ids; the formats table was built from a ToArray
            // copy, so clearing the list does not touch that table.
            formatValues.Clear();
            // Saving all stories which have been selected for rendering
            foreach (AdminStoryElement ase in adminObject.Stories)
            {
                AdminStoryEntity entity;
                var entityAddedAssociations = addedAssociations != null ? new List<IBaseAdminAssociationInfo>(addedAssociations) : new List<IBaseAdminAssociationInfo>();
                var storyRemovedAssociations = removedAssociations;

                // editing new stories
                if (ase.NetsportId == -1)
                {
                    // The new story takes its texts and picture from the element, the shared save
                    // time as Date, and no highlight.
                    entity = new AdminStoryEntity(ase.Language, adminObject.ModificationInfo, adminObject.DataProvider);
                    entity.Date = ct;
                    entity.Highlight = HighlightType.None;
                    entity.LongTeaser = ase.LongTeaser;
                    entity.LongTitle = ase.LongTitle;
                    entity.Picture = ase.Picture;
                    entity.ShortTeaser = ase.ShortTeaser;
                    entity.SEOTitle = ase.SEOTitle;
                    entity.LastEditorialUpdate = DateTime.Now;

                    // The agency link is built with the video's language, not the story element's.
                    entityAddedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Agency, adminObject.Language) { NetsportId = ase.Agency.NetsportId }, AdminDataProvider.Dranelio));

                    if (isUpdate)
                    {
                        // On update, the associations GetAdminEntityAssociations returns for the
                        // stored video with target type (AdminDataType)(-1) are appended, so the
                        // new story picks them up.
                        entityAddedAssociations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(
                            adminObject.DataType,
                            adminObject.NetsportId,
                            adminObject.Language,
                            (AdminDataType)(-1)));

                        // Associations being removed from the video in this save are taken out of
                        // the story's additions; removals are then set to null because a brand-new
                        // story has nothing stored to remove.
                        if (removedAssociations != null)
                        {
                            entityAddedAssociations.RemoveAll(addedAssoc => storyRemovedAssociations.Contains(addedAssoc));
                            storyRemovedAssociations = null;
                        }
                    }
                    // The added list goes through FilterAssociations with the Story_Free,
                    // AdminTemplate and Story types, the same set applied to the removals just
                    // below, and is wrapped in a new list.
                    entityAddedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(entityAddedAssociations, new AdminDataType[] { AdminDataType.Story_Free, AdminDataType.AdminTemplate, AdminDataType.Story }));

                    // Filter making sure we do not try to remove these
                    if (storyRemovedAssociations != null)
                    {
                        storyRemovedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(storyRemovedAssociations, new AdminDataType[] { AdminDataType.Story_Free, AdminDataType.AdminTemplate, AdminDataType.Story }));
                    }

                    // Saved with the last argument false for a new story; the returned entity
                    // carries the generated id.
                    entity = AdminFactoryHelper.AdminStoryF.Save(entity, entityAddedAssociations, storyRemovedAssociations, user, false);
                    // The new story is linked to the video through the video's own added list, so
                    // the link is written with @TVP_ASSOCIATIONS_ADDED.
                    addedAssociations.Add(new BaseAdminAssociationInfo(entity, AdminDataProvider.Dranelio));
                }
                // editing story
                else
                {
                    // Stored stories are reloaded; element texts and picture overwrite them only
                    // when the element is marked modified, but LastEditorialUpdate is refreshed on
                    // every save.
                    entity = AdminFactoryHelper.AdminStoryF.Get(ase.NetsportId, ase.Language);
                    if (ase.IsModified)
                    {
                        entity.LongTeaser = ase.LongTeaser;
                        entity.LongTitle = ase.LongTitle;
                        entity.ModificationInfo = ase.ModificationInfo;
                        entity.ParagraphsXml = null;
                        entity.Picture = ase.Picture;
                        entity.ShortTeaser = ase.ShortTeaser;
                        entity.SEOTitle = ase.SEOTitle;
                    }
                    entity.LastEditorialUpdate = DateTime.Now;

                    List<IBaseAdminAssociationInfo> storyRemovedAssoc;
                    if (removedAssociations != null)
                    {
                        // A copy, so the agency swap below never touches the video's removed list.
                        storyRemovedAssoc = new List<IBaseAdminAssociationInfo>(removedAssociations);
                    }
                    else
                    {
                        storyRemovedAssoc = new List<IBaseAdminAssociationInfo>();
                    }

                    // When the element names a different agency than the stored one, the new
                    // agency is added and the old one removed in the same story save; for example,
                    // stored 5 and chosen 8 gives add 8 and remove 5.
                    var v = entity.Associations.Find(ass => ass.Entity.DataType == AdminDataType.Agency);
                    if (ase.Agency.NetsportId != v.Entity.NetsportId)
                    {
                        entityAddedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Agency, adminObject.Language) { NetsportId = ase.Agency.NetsportId }, AdminDataProvider.Dranelio));
                        storyRemovedAssoc.Add(v);
                    }
                    // Saved with the last argument true for an existing story.
                    entity = AdminFactoryHelper.AdminStoryF.Save(entity, entityAddedAssociations, storyRemovedAssoc, user, true);
                }
                // The element is refreshed from the saved entity, so after the call the caller
                // sees the real id, lock and modification info, including ids created for new
                // stories.
                ase.LockInfo = entity.LockInfo;
                ase.ModificationInfo = entity.ModificationInfo;
                ase.NetsportId = entity.NetsportId;
                ase.Picture = entity.Picture;
                ase.Priorities = entity.Priorities;
                ase.ShortTeaser = entity.ShortTeaser;
                ase.SEOTitle = entity.SEOTitle;
                ase.LongTitle = entity.LongTitle;
                // Every listed story, new or existing, contributes its id to @TVP_STORIES.
                formatValues.Add(new object[] { ase.NetsportId });
            }

            if (formatValues.Count > 0)
            {
                DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, formatValues.ToArray());
                query.CreateParameter("@TVP_STORIES", table);
            }

            // Saving all the assotiation
            DataTable dtAdded = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            // A null table means no added associations, and the parameter is then omitted; this
            // list now also holds the links to newly created stories.
            if (dtAdded != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", dtAdded);
            }

            DataTable dtRemoved = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (dtRemoved != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", dtRemoved);
            }

            #region SavingMediaInfoVideo
            // Media info is sent only when the list is not null; an empty list still sends an
            // empty table.
            if (adminObject.MediaInfoVideos != null)
            {
                List<object[]> values = new List<object[]>();
                foreach (var metadata in adminObject.MediaInfoVideos)
                {
                    // Positions must follow the table type name: TrackId, Height, Width and
                    // BitRate as INT, FrameRate as FLOAT, FileSize as BIGINT, then Codec,
                    // Container, ScanType and Md5CheckSum as CHAR.
                    values.Add(new object[] { metadata.TrackId, metadata.Height, metadata.Width, metadata.BitRate, metadata.FrameRate, metadata.FileSize, metadata.Codec, metadata.Container, metadata.ScanType, metadata.Md5CheckSum });
                }
                DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_FLOAT_BIGINT_CHAR_CHAR_CHAR_CHAR, values.ToArray());
                query.CreateParameter("@TVP_MEDIAINFO_VIDEOS", table);
            }
            #endregion
            #region SavingMediaInfoAudio
            if (adminObject.MediaInfoAudios != null)
            {
                List<object[]> values = new List<object[]>();
                foreach (var metadata in adminObject.MediaInfoAudios)
                {
                    // Positions follow TVP_INT_INT_INT_CHAR: TrackId, BitRate and SamplingRate as
                    // INT, then Codec as CHAR.
                    values.Add(new object[] { metadata.TrackId, metadata.BitRate, metadata.SamplingRate, metadata.Codec });
                }

                DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_CHAR, values.ToArray());
                query.CreateParameter("@TVP_MEDIAINFO_AUDIOS", table);
            }
            #endregion
           
            try
            {
                // On failure, both query dumps are logged at debug level and the exception is
                // rethrown; stories deleted or saved above and moves already started are not
                // reverted here.
                query.ExecuteProcedure(Database.Logstream, PI_ADMIN_VIDEO);
            }
            catch (Exception ex)
            {
                Log.Debug("{0} -  SP: {1}", query.LogAsAdminDump, query.LogAsSQLDump);
                throw ex;
            }

            // The output parameter holds the video id the procedure reports, which for a new video
            // is its newly created id.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
            
            // Status is written by a separate procedure after the insert, using the id just read,
            // and only when a new status exists and differs from the one FillAdminObject loaded.
            if (adminObject.NewStatus.HasValue && adminObject.NewStatus != adminObject.OriginalStatus)
                this.UpdateVideoStatus(adminObject.NetsportId, adminObject.NewStatus.Value, user);

            return adminObject;
        }

        /// <summary>
        /// Writes association changes alone through V6PI_ADMIN_VIDEO_ASSOC, whatever their types.
        /// Both ref lists are replaced by new lists, with null becoming empty, so the caller's
        /// original lists are never modified.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // every association type goes through the video's own association procedure
            addedAssociations = new List<IBaseAdminAssociationInfo>(addedAssociations ?? new List<IBaseAdminAssociationInfo>());
            removedAssociations = new List<IBaseAdminAssociationInfo>(removedAssociations ?? new List<IBaseAdminAssociationInfo>());
            // With nothing added or removed, no procedure runs, and the caller gets back two fresh
            // empty lists.
            if (addedAssociations.Count == 0 && removedAssociations.Count == 0)
                return;

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            if (added != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
            DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (removed != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            // The procedure name is a literal here rather than one of the constants above.
            query.ExecuteProcedure(Database.Logstream, "V6PI_ADMIN_VIDEO_ASSOC");

            // Filtering runs after the write, so it changes only what the caller sees afterward,
            // not what was stored.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        /// <summary>
        /// Each attached story is deleted through the story factory first; the video's story list
        /// must be read before PD_ADMIN_VIDEO removes the video.
        /// </summary>
        protected override void DeleteAdminObject(Int32 netsportId, AdminUserListable user)
        {
            foreach (AdminStoryElement story in GetVideoStories(netsportId))
            {
                AdminFactoryHelper.AdminStoryF.Delete(story.NetsportId, story.Language, user);
            }

            Query query = new Query();
            query.CreateParameter("@VID_ID", netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Logstream, PD_ADMIN_VIDEO);
        }

        /// <summary>
        /// Checks associations and determine video sharing.
        /// </summary>
        /// <param name="video"></param>
        /// <returns></returns>
        public bool ComputeSharing(AdminVideoEntity video)
        {
            // Passes no pending changes and isUpdate true, so sharing depends only on what
            // AssociationHelper finds for the video as it stands.
            return ComputeSharing(video, null, null, true);
        }

        /// <summary>
        /// Checks associations and determine video sharing.
        /// </summary>
        /// <param name="video"></param>
        /// <param name="addedAssociations"></param>
        /// <param name="removedAssociations"></param>
        /// <param name="isUpdate"></param>
        /// <returns></returns>
        public bool ComputeSharing(AdminVideoEntity video, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            // Defaults to false. On an exception the value reached so far is returned: a French
            // video whose sport lookup throws returns true, because the language step already set
            // it.
            bool result = false;

            try
            {
                // First step: check video language
                switch (video.Language)
                {
                    case AdminLanguage.French:
                    case AdminLanguage.Italian:
                    case AdminLanguage.German:
                    case AdminLanguage.Greek:
                    case AdminLanguage.Spanish:
                    case AdminLanguage.Turkish:
                    case AdminLanguage.Portuguese:
                    case AdminLanguage.PortugueseBR:
                    case AdminLanguage.Japanese:
                    case AdminLanguage.Mandarin:
                    case AdminLanguage.Cantonese:
                    case AdminLanguage.Australia:
                    case AdminLanguage.NewZealand:
                        result = true;
                        break;
                }

                string logSharing = "Sharing for Video id " + video.NetsportId + ", Language " + video.Language;

                // Second step: check excluded family, sport and recurring event
                if (result)
                {
                    // Fixed id lists checked with Contains; changing sharing rules means editing
                    // these arrays.
                    int[] excludedFamilies = new int[] { 13 };
                    int[] excludedSports = new int[] { 6, 13, 14, 25, 28, 29, 31, 39, 43, 54, 56, 64, 76, 90, 101, 144, 204, 224, 239, 25001, 25003, 25004, 25084 };
                    int[] excludedRecurringEvents = new int[] { 830, 1293, 703, 740, 807, 851, 906, 914, 929, 935, 996, 1003, 1031, 1034, 1035, 1036, 1037, 1038, 1043, 1046, 1047, 1048, 1049, 1050, 1051, 1055, 1060, 311, 314, 323, 510, 1311, 1421, 1610, 1614, 1615, 1616, 1617, 1621, 840, 783, 800, 565, 900, 1619, 1620, 1414, 1482 };

                    // A competition id of 109 forces true, whatever the family, sport or event.
                    int competitionId = AssociationHelper.GetOptionalUniqueAssociationId(video, AdminDataType.Competition, addedAssociations, removedAssociations);
                    int familyId = AssociationHelper.GetOptionalUniqueAssociationId(video, AdminDataType.Family, addedAssociations, removedAssociations);
                    logSharing += ", Family " + familyId;

                    if (competitionId == 109)
                    {
                        result = true;
                    }
                    else if (familyId != -1 && excludedFamilies.Contains(familyId))
                    {
                        result = false;
                    }
                    else
                    {
                        // Sport is read as a mandatory association and, unlike the other lookups,
                        // takes isUpdate.
                        int sportId = AssociationHelper.GetMandatoryUniqueAssociationId(video, AdminDataType.Sport, addedAssociations, removedAssociations, isUpdate);
                        logSharing += ", Sport " + sportId;

                        if (sportId != -1 && excludedSports.Contains(sportId))
                        {
                            result = false;
                        }
                        else
                        {
                            int eventId = AssociationHelper.GetOptionalUniqueAssociationId(video, AdminDataType.Event, addedAssociations, removedAssociations);
                            logSharing += ", Event " + eventId;

                            if (eventId != -1)
                            {
                                // The recurring event is looked up in French whatever the video's
                                // language, and only the first one returned is checked.
                                IBaseAdminAssociationInfo[] recurringEvents = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, eventId, AdminLanguage.French, AdminDataType.RecurringEvent);
                                if (recurringEvents != null && recurringEvents.Length > 0)
                                {
                                    int recurringEventId = recurringEvents[0].Entity.NetsportId;
                                    logSharing += ", RecurringEvent " + recurringEventId;

                                    if (excludedRecurringEvents.Contains(recurringEventId))
                                    {
                                        result = false;
                                    }
                                }
                            }
                        }
                    }
                }

                // Produces lines such as "Sharing for Video id 12, Language French, Family -1,
                // Sport 22, Event -1: set to True"; parts appear only for the steps that were
                // reached.
                Log.Info(logSharing + ": set to {0}", result);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to compute sharing authorization for video {0}: set to {1}", ex, video.NetsportId, result);
            }

            return result;
        }
        /// <summary>
        /// Reads the first row of the first table of PS_ADMIN_VIDEO; with no row, the entity is
        /// left as it was. Source path, URL name, language and storage dates are cast without
        /// DBNull checks, unlike the optional columns.
        /// </summary>
        protected override void FillAdminObject(AdminVideoEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", adminObject.NetsportId);
            DataSet dataSet = query.GetDataSetFromSP(Database.Logstream, PS_ADMIN_VIDEO);

            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                DataRow dataRow = dataSet.Tables[0].Rows[0];
                adminObject.FileName = (string)dataRow["VID_SOURCEPATH_CH"];
                // Mirrors the save: 0 gives VideoOnDemand and any other value gives Live.
                adminObject.Type = (int)dataRow["VID_ISLIVE_BL"] == 0 ? VideoType.VideoOnDemand : VideoType.Live;

                if (dataRow["VID_GEOBLOCKINGFOLDER_CH"] != DBNull.Value)
                {
                    adminObject.GeoBlockingFolder = (string)dataRow["VID_GEOBLOCKINGFOLDER_CH"];
                }
                else
                {
                    // for broken videos in BDD
                    adminObject.GeoBlockingFolder = "nogeo";
                }
                adminObject.OriginalSourceFile = (string)dataRow["VID_URLNAME_CH"];

                if (dataRow["VID_SHAREABLE_BL"] != DBNull.Value)
                {
                    adminObject.IsShareable = (bool)dataRow["VID_SHAREABLE_BL"];
                }
                if (dataRow["VID_STATUS_NU"] != DBNull.Value)
                {
                    adminObject.OriginalStatus = (VideoStatus)dataRow["VID_STATUS_NU"];
                }
                if (dataRow["VID_ASPECTRATIO_CH"] != DBNull.Value)
                {
                    adminObject.AspectRatio = (string)dataRow["VID_ASPECTRATIO_CH"];
                }
                if (dataRow["VID_DURATION_NU"] != DBNull.Value)
                {
                    adminObject.Duration = (double)dataRow["VID_DURATION_NU"];
                }
                else
                {
                    // NaN marks a video with no stored duration.
                    adminObject.Duration = Double.NaN;
                }
                if (dataRow["VID_AUDIOTYPE_CH"] != DBNull.Value)
                {
                    adminObject.AudioType = (string)dataRow["VID_AUDIOTYPE_CH"];
                }
                if (dataRow["VID_ENCODINGTYPE_NU"] != DBNull.Value)
                {
                    adminObject.EncodingType = (VideoEncodingType)dataRow["VID_ENCODINGTYPE_NU"];
                }
                if (dataRow["VID_LOGOOVERLAY_NU"] != DBNull.Value)
                {
                    adminObject.Logo = (LogoOverlay)dataRow["VID_LOGOOVERLAY_NU"];
                }
                if (dataRow["VID_NOTIFYJOURNALISTS_BL"] != DBNull.Value)
                {
                    adminObject.NotifyJournalistsOnEncodingEnded = (bool)dataRow["VID_NOTIFYJOURNALISTS_BL"];
                }

                if (dataRow["VID_DESC_CH"] != DBNull.Value)
                {
                    adminObject.Description = (string)dataRow["VID_DESC_CH"];
                }

                // The column is checked for presence first, so the read still works when the
                // procedure does not return it.
                if (dataRow.Table.Columns.Contains("VID_ENCODING_REQUEST_NU") && dataRow["VID_ENCODING_REQUEST_NU"] != DBNull.Value)
                {
                    adminObject.EncodingRequest = (VideoEncodingRequest)dataRow["VID_ENCODING_REQUEST_NU"];
                }

                adminObject.SourceLanguage = (AdminLanguage)dataRow["LAN_ID"];
                adminObject.StorageBeginDate = (DateTime)dataRow["VID_STORAGEBEGINDATE_DT"];
                adminObject.StorageEndDate = (DateTime)dataRow["VID_STORAGEENDDATE_DT"];

                // Formats, stories and media info each come from their own procedure through the
                // readers below, one call per list.
                adminObject.Formats = GetVideoFormats(adminObject.NetsportId);
                adminObject.Stories = GetVideoStories(adminObject.NetsportId);
               
               

                 adminObject.MediaInfoAudios = GetMediaInfoAudio(adminObject.NetsportId);
                adminObject.MediaInfoVideos = GetMediaInfoVideo(adminObject.NetsportId);

                // GeoBlocking
                if (dataSet.Tables.Count > 1 && dataSet.Tables[1].Rows.Count > 0)
                {
                    // The second result table, when it has rows, holds the geo-blocking country
                    // list and whether those countries are authorized.
                    dataRow = dataSet.Tables[1].Rows[0];
                    if (dataRow["COUNTRY_LIST_CH"] != DBNull.Value) adminObject.GeoBlockingCountryList = (string)dataRow["COUNTRY_LIST_CH"];
                    if (dataRow["AUTHORIZED_BL"] != DBNull.Value) adminObject.GeoBlockingCountryAuthorized = (bool)dataRow["AUTHORIZED_BL"];
                }
            }
        }

        /// <summary>
        /// Gets AdminDataType associated with the factory.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Video; }
        }

        /// <summary>
        /// Gets a boolean value indicating if the object translations have to be cleaned.
        /// </summary>
        protected override bool DeleteTranslations
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a new instance of V6 object with the specified parameters.
        /// </summary>
        /// <param name="language">Language for V6 object.</param>
        /// <param name="modificationInfo">User and date for creation/update for V6 object.</param>
        /// <param name="dataProvider">Provider for V6 object.</param>
        /// <param name="wasTranslated">Indicates if the V6 object has just been translated.</param>
        /// <returns>A new instance of the specified V6 object type.</returns>
        protected override AdminVideoEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminVideoEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        #endregion

        /// <summary>
        /// Returns the first Story_Free association of the video. Without one, it returns the first
        /// AdminTemplate association, and null when neither exists.
        /// </summary>
        public IAdminReference GetParent(Int32 videoNetsportId, AdminLanguage language)
        {
            // Getting association AdminStoy : IBaseAdminAssociationInfo[]
            IBaseAdminAssociationInfo[] assoc = com.dranelio.factory.admin.utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Video, videoNetsportId, language, AdminDataType.Story_Free);

            if (assoc != null && assoc.Length > 0) // if not orphan, return story
            {
                return (assoc[0].Entity);
            }
            else // if orphan, return template
            {
                assoc = com.dranelio.factory.admin.utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Video, videoNetsportId, language, AdminDataType.AdminTemplate);
                if (assoc != null && assoc.Length > 0) // if found, return template
                {
                    return (assoc[0].Entity);
                }
            }

            return null;
        }

        /// <summary>
        /// True when ExecuteProcedure reports more than zero; the user argument is not sent to the
        /// procedure.
        /// </summary>
        public Boolean UpdateVideoStatus(Int32 videoId, VideoStatus status, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            query.CreateParameter("@VID_STATUS_NU", status);

            return (query.ExecuteProcedure(Database.Logstream, PU_ADMIN_VIDEO_STATUS) > 0);
        }

        /// <summary>
        /// Each request value is sent only when it has a value. The result is
        /// VID_ENCODING_REQUEST_NU from the first returned row, or NotSet when there is no row or
        /// the value is null.
        /// </summary>
        public VideoEncodingRequest UpdateVideoEncodingRequest(Int32 videoId, VideoEncodingRequest? appendEncodingRequest, VideoEncodingRequest? overrideEncodingRequest)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);

            if (appendEncodingRequest.HasValue)
            {
                query.CreateParameter("@VID_ENCODING_REQUEST_NU", appendEncodingRequest.Value);
            }

            if (overrideEncodingRequest.HasValue)
            {
                query.CreateParameter("@VID_ENCODING_REQUEST_OVERRIDE_NU", overrideEncodingRequest.Value);
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PU_ADMIN_VIDEO_ENCODING_REQUEST);
            if (rows != null && rows.Count > 0 && rows[0]["VID_ENCODING_REQUEST_NU"] != DBNull.Value)
            {
                return (VideoEncodingRequest)rows[0]["VID_ENCODING_REQUEST_NU"];
            }
            return VideoEncodingRequest.NotSet;
        }

        public Boolean PublishVideo(Int32 videoId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            return (query.ExecuteProcedure(Database.Logstream, PU_ADMIN_VIDEO_PUBLISH) > 0);
        }

        /// <summary>
        /// Returns null rather than an empty array when no row matches. Each row triggers one
        /// listable lookup for its name, and "No story found" stands in when the lookup returns
        /// null.
        /// </summary>
        public AdminEntityLocalized[] FindVideosWithStatus(VideoStatus? status)
        {
            Query query = new Query();
            query.CreateParameter("@VID_STATUS_NU", status);

            DataRowCollection drsVideoStatus = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_FINDBYSTATUS);
            if (drsVideoStatus != null && drsVideoStatus.Count > 0)
            {
                AdminEntityLocalized[] results = new AdminEntityLocalized[drsVideoStatus.Count];
                for (int i = 0; i < drsVideoStatus.Count; i++)
                {
                    AdminEntityLocalized videoResult = new AdminEntityLocalized(AdminDataType.Video, (AdminLanguage)drsVideoStatus[i]["LAN_ID"]);
                    videoResult.NetsportId = (int)drsVideoStatus[i][QueryHelper.GetTypeString(AdminDataType.Video)];

                    IAdminListable videoResultData = com.dranelio.factory.admin.utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityListable(videoResult.NetsportId, videoResult.DataType);
                    if (videoResultData != null)
                        videoResult.LocalizedName = videoResultData.InternalName;
                    else
                        videoResult.LocalizedName = "No story found";

                    results[i] = videoResult;
                }
                return results;
            }
            return null;
        }

        /// <summary>
        /// Only Video and Story_Free are handled, with the parameter named after the data type
        /// string; any other type, or no rows, returns null. Only the first row's picture and video
        /// ids are used, and the legend repeats the localized name.
        /// </summary>
        internal AdminVideoEmbedded GetVideoEmbeded(AdminDataType dataType, Int32 netsportId, AdminLanguage language)
        {
            Query query = new Query();
            if (dataType == AdminDataType.Video || dataType == AdminDataType.Story_Free)
            {
                query.CreateParameter("@" + QueryHelper.GetTypeString(dataType), netsportId);
                query.CreateParameter("@LAN_ID", (int)language);
                DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_EMBEDDED);

                if (rows != null && rows.Count > 0)
                {
                    int pictureId = (int)rows[0]["PIC_ID"];
                    int idVideo = (int)rows[0]["VID_ID"];

                    IAdminLocalized videoResultData = com.dranelio.factory.admin.utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Video, idVideo, language);

                    AdminVideoEmbedded result = new AdminVideoEmbedded(language)
                    {
                        LocalizedName = videoResultData.LocalizedName,
                        NetsportId = videoResultData.NetsportId,
                        Legend = videoResultData.LocalizedName,
                        Picture = com.dranelio.factory.admin.utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(pictureId)
                    };
                    return result;
                }
            }
            return null;
        }

        public Boolean ExistsStoryAssociating(Int32 videoId)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", (videoId));
            // The answer is the VID_ISASSOCIATED flag of the first returned row.
            return (bool)query.GetRowsFromSP(Database.Logstream, PS_EXISTS_STORY_ASSOCIATING)[0]["VID_ISASSOCIATED"];
        }

        public VideoLogEntry[] GetVideoLog(Int32[] videoNetsportIds)
        {
            Query query = new Query();

            // With a null or empty id array, @TVP_VID_IDS is not sent at all.
            if (videoNetsportIds != null && videoNetsportIds.Length > 0)
            {
                object[][] values = new object[videoNetsportIds.Length][];
                for (int i = 0; i < videoNetsportIds.Length; i++)
                {
                    values[i] = new object[] { videoNetsportIds[i] };
                }

                query.CreateParameter("@TVP_VID_IDS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT, values));
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_LOG);
            if (rows != null && rows.Count > 0)
            {
                VideoLogEntry[] results = new VideoLogEntry[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    // Columns map positionally to the constructor as ref_id, SRVNAME, MESSAGE and
                    // msg_date; null is returned when there are no rows.
                    results[i] = new VideoLogEntry((Int32)rows[i]["ref_id"], (String)rows[i]["SRVNAME"], (String)rows[i]["MESSAGE"], (DateTime)rows[i]["msg_date"]);
                }
                return results;
            }
            return null;
        }

        public Boolean InsertIntoVideoLog(VideoLogEntry videoLogEntry)
        {
            // Rejects, without touching the database, a negative video id, an empty message or
            // action, or an unset date (DateTime.MinValue).
            if (videoLogEntry.VideoNetsportId < 0 || String.IsNullOrEmpty(videoLogEntry.Message) || String.IsNullOrEmpty(videoLogEntry.Action) || videoLogEntry.Date == DateTime.MinValue) { return false; }

            Query query = new Query();
            query.CreateParameter("@VID_ID", videoLogEntry.VideoNetsportId);
            // The entry's Action is stored in the SRVNAME column, the same column GetVideoLog
            // reads back.
            query.CreateParameter("@SRVNAME", videoLogEntry.Action);
            query.CreateParameter("@MESSAGE", videoLogEntry.Message);
            query.CreateParameter("@msg_date", videoLogEntry.Date);
            return (query.ExecuteProcedure(Database.Logstream, PI_ADMIN_VIDEO_LOG) > 0);
        }

        /// <summary>
        /// Uses the WITHMEDIAINFO procedure to store size, duration and checksum along with the
        /// path; the three-argument overload below stores the path only.
        /// </summary>
        public Boolean SaveVideoFormat(Int32 videoId, Int32 formatId, string path, Int64 videoFileSize, Int64 videoDuration, string videoMd5Checksum)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            query.CreateParameter("@FOR_ID", formatId);
            query.CreateParameter("@PATH_CH", path);

            query.CreateParameter("@FILESIZE", videoFileSize);
            query.CreateParameter("@DURATION", videoDuration);
            query.CreateParameter("@MD5CHECKSUM", videoMd5Checksum);

            return (query.ExecuteProcedure(Database.Logstream, PI_ADMIN_VIDEO_FORMAT_WITHMEDIAINFO) > 0);
        }

        public Boolean SaveVideoFormat(Int32 videoId, Int32 formatId, string path)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            query.CreateParameter("@FOR_ID", formatId);
            query.CreateParameter("@PATH_CH", path);

            return (query.ExecuteProcedure(Database.Logstream, PI_ADMIN_VIDEO_FORMAT) > 0);
        }

        /// <summary>
        /// Always returns a collection, empty when no rows come back.
        /// </summary>
        public ObservableCollection<AdminVideoFormat> GetVideoFormats(Int32 videoId)
        {
            ObservableCollection<AdminVideoFormat> results = new ObservableCollection<AdminVideoFormat>();

            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_FORMATS);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    // Builds labels such as "HD (1280x720)" from DESCRIPTION "HD", WIDTH 1280 and
                    // HEIGHT 720.
                    string displayText = (string)row["DESCRIPTION"] + " (" + (int)row["WIDTH"] + "x" + (int)row["HEIGHT"] + ")";
                    Int32 formatId = (int)row["FOR_ID"];
                    byte videoEncodingStep = default(byte);
                    // Missing step values stay at 0 and a missing step name stays empty.
                    if (row["VIF_CURRENT_STEP_NU"] != DBNull.Value) videoEncodingStep = (byte)row["VIF_CURRENT_STEP_NU"];
                    byte numberOfSteps = default(byte);
                    if (row["VIF_TOTAL_STEPS_NU"] != DBNull.Value) numberOfSteps = (byte)row["VIF_TOTAL_STEPS_NU"];
                    string stepName = string.Empty;
                    if (row["VIF_STEP_NAME_CH"] != DBNull.Value) stepName = (string)row["VIF_STEP_NAME_CH"];

                    AdminVideoFormat adminVideoFormat = new AdminVideoFormat(formatId, displayText, videoEncodingStep, stepName, numberOfSteps);
                    if (row["PATH_CH"] != DBNull.Value) adminVideoFormat.Url = (string)row["PATH_CH"];
                    // These three columns are optional in the result set, so each is checked for
                    // presence before being read.
                    if (row.Table.Columns.Contains("DURATION") && row["DURATION"] != DBNull.Value) adminVideoFormat.Duration = (Int32)row["DURATION"];
                    if (row.Table.Columns.Contains("FILESIZE") && row["FILESIZE"] != DBNull.Value) adminVideoFormat.FileSize = (Int64)row["FILESIZE"];
                    if (row.Table.Columns.Contains("MD5CHECKSUM") && row["MD5CHECKSUM"] != DBNull.Value) adminVideoFormat.Md5Checksum = (string)row["MD5CHECKSUM"];
                    results.Add(adminVideoFormat);
                }
            }

            return results;
        }

        /// <summary>
        /// Uses the language and title passed in, not the entity's own language, and sends only the
        /// entity id from it.
        /// </summary>
        public void UpdateVideoShort(AdminVideoEntity entity, AdminLanguage language, string longTitle)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", entity.NetsportId);
            query.CreateParameter("@LAN_ID", language);
            query.CreateParameter("@VID_DESCRIPTION_CH", longTitle);
            query.ExecuteProcedure(Database.Logstream, PU_ADMIN_VIDEO_SHORT);
        }

        public void UpdateEntity(AdminVideoEntity entity, bool isUpdate, AdminUserListable user, bool resetTranslations)
        {
            // Saves with no association changes, through the inherited SaveEntity.
            SaveEntity(entity, null, null, isUpdate, user, resetTranslations);
        }

        /// <summary>
        /// Returns an empty list, never null, when the profile has no countries.
        /// </summary>
        public List<String> GetISOCountriesGeoProfile(string geoProfile)
        {
            List<String> countries = new List<string>();

            Query query = new Query();
            query.CreateParameter("@GEO_PROFILE", geoProfile);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_GEOBLOCKING_LIST);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    countries.Add((string)row["CNT_GEO_CODE"]);
                }
            }

            return countries;
        }

        public ListElement<Int32>[] GetVideoFormatList()
        {
            Query query = new Query();
            // The procedure name is a literal and has no V6 prefix, unlike the constants above.
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, "PS_ADMIN_FORMAT_VIDEO");
            if (rows != null && rows.Count > 0)
            {
                ListElement<Int32>[] results = new ListElement<Int32>[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    results[i] = new ListElement<Int32>((string)rows[i]["DESCRIPTION"], (int)rows[i]["FOR_ID"]);
                }
                return results;
            }
            // Returns null rather than an empty array when no format rows exist.
            return null;
        }

        public Boolean SaveVideoPlaylist(AdminVideoPlaylist playlist)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", playlist.VideoId);
            query.CreateParameter("@VPI_ID", -1, ParameterDirection.Output);

            // Items are written as (Order, Uri) rows in the collection's enumeration order; the
            // result is whether the insert reports more than zero.
            object[][] values = new object[playlist.PlaylistItems.Count][];
            int i = 0;
            foreach (VideoPlaylistItem item in playlist.PlaylistItems)
            {
                values[i++] = new object[] { item.Order, item.Uri };
            }

            query.CreateParameter("@TVP_PLAYLISTITEMS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, values));

            return (query.ExecuteProcedure(Database.Logstream, PI_ADMIN_VIDEO_PLAYLIST) > 0);
        }

        public AdminVideoPlaylist GetVideoPlaylist(int videoId)
        {
            // Always returns a playlist carrying the video id, with no items when no rows come
            // back.
            AdminVideoPlaylist playlist = new AdminVideoPlaylist { VideoId = videoId };

            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_PLAYLIST);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    playlist.AddVideoPlaylistItem(new VideoPlaylistItem()
                        {
                            Uri = (String)row["VPI_URI_CH"],
                            Order = (int)row["VPI_ORDER_NU"]
                        });
                }
            }

            return playlist;
        }

        public void DeleteVideoPlaylist(int videoId)
        {
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            query.ExecuteProcedure(Database.Logstream, PD_ADMIN_VIDEO_PLAYLIST);
        }

        /// <summary>
        /// Groups consecutive rows by story id. For rows story 10 with a priority, story 10 with a
        /// priority, then story 11 with PRI_ID null, the result is story 10 with two priorities and
        /// story 11 with none. The element is filled from the first row of its group, so a story's
        /// rows must arrive together.
        /// </summary>
        public ObservableCollection<AdminStoryElement> GetVideoStories(Int32 videoId)
        {
            ObservableCollection<AdminStoryElement> videoTargetDestination = new ObservableCollection<AdminStoryElement>();

            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_VIDEO_STORIES);
            if (rows != null && rows.Count > 0)
            {
                int i = 0;
                while (i < rows.Count)
                {
                    AdminStoryElement videoTargetDestinationData = AdminFactoryHelper.AdminStoryF.FillAdminStoryElement(rows[i], new AdminEntityReference(AdminDataType.Video) { NetsportId = videoId });

                    // Here rows[i] is still the group's first row; the inner loop starts on it, so
                    // that row also yields a priority.
                    if (rows[i]["PRI_ID"] != DBNull.Value)
                    {
                        List<AdminEntityPriority> targetDestinationPriorities = new List<AdminEntityPriority>();
                        for (; i < rows.Count && (int)rows[i][QueryHelper.GetTypeString(AdminDataType.Story)] == videoTargetDestinationData.NetsportId; i++)
                        {
                            AdminEntityPriority priority = AdminFactoryHelper.AdminStoryF.BuildAdminEntityPriorityFromDataRow(rows[i]);
                            targetDestinationPriorities.Add(priority);
                        }
                        videoTargetDestinationData.Priorities = targetDestinationPriorities.ToArray();
                    }
                    else
                    {
                        // A story row without a priority is consumed on its own, one element per
                        // row.
                        i++;
                    }

                    videoTargetDestination.Add(videoTargetDestinationData);
                }
            }

            return videoTargetDestination;
        }

        public List<AdminStoryEntity> GetVideoStoriesForSiteMap(Int32 videoId)
        {
            List<AdminStoryEntity> resultStories = new List<AdminStoryEntity>();
            // Goes through the shared AdminVideoF instance rather than this one, then makes one
            // GetStoryForNotifications call per story.
            var stories = AdminFactoryHelper.AdminVideoF.GetVideoStories(videoId);
            if (stories != null && stories.Count > 0)
            {
                foreach (var storyElement in stories)
                {
                    resultStories.Add(AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(storyElement.NetsportId, storyElement.Language));
                }
            }

            return resultStories;
        }

        /// <summary>
        /// Adds one translated name per story, from its LongTitle trimmed to DB_LENGTH_ENTITY_NAME.
        /// When no story is in the entity's language, an untranslated name from InternalName is
        /// added. For example, a French video with English and German stories yields three names,
        /// with the French one untranslated.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminVideoEntity entity, bool isUpdate)
        {
            List<AdminLocalizedName> localizedNames = new List<AdminLocalizedName>();
            Boolean entityLanguageIncluded = false;
            foreach (	AdminStoryElement ase in entity.Stories)
            {
                localizedNames.Add(new AdminLocalizedName() { IsTranslated = true, Language = ase.Language, Name = StringUtil.TrimCompleteWordsToLength(ase.LongTitle,DB_LENGTH_ENTITY_NAME) });
                if (ase.Language == entity.Language) entityLanguageIncluded = true;
            }
            if(!entityLanguageIncluded) localizedNames.Add(new AdminLocalizedName() { IsTranslated = false, Language = entity.Language, Name = StringUtil.TrimCompleteWordsToLength(entity.InternalName, DB_LENGTH_ENTITY_NAME) });

            return localizedNames;
        }

        /// <summary>
        /// One entry per audio track row, or an empty list when there are none; every column is
        /// cast without a DBNull check.
        /// </summary>
        public List<AdminMediaInfoAudio> GetMediaInfoAudio(Int32 videoId)
        {
            List<AdminMediaInfoAudio> mediaInfoAudios = new List<AdminMediaInfoAudio>();
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_MEDIAINFO_AUDIO);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    mediaInfoAudios.Add(new AdminMediaInfoAudio()
                    {
                        VideoId = (int)row["VID_ID"],
                        TrackId = (int)row["MIA_TRACK_ID"],
                        Codec = (string)row["MIA_CODEC_CH"],
                        BitRate = (int)row["MIA_BITRATE_NU"],
                        SamplingRate = (int)row["MIA_SAMPLINGRATE_NU"]
                    });
                }
            }
            return mediaInfoAudios;
        }

        /// <summary>
        /// One entry per video track row, or an empty list when there are none; every column is
        /// cast directly, and frame rate is read as double and file size as long.
        /// </summary>
        public List<AdminMediaInfoVideo> GetMediaInfoVideo(Int32 videoId)
        {
            List<AdminMediaInfoVideo> mediaInfoVideos = new List<AdminMediaInfoVideo>();
            Query query = new Query();
            query.CreateParameter("@VID_ID", videoId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Logstream, PS_ADMIN_MEDIAINFO_VIDEO);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    mediaInfoVideos.Add(new AdminMediaInfoVideo()
                    {
                        VideoId = (int)row["VID_ID"],
                        TrackId = (int)row["MIV_TRACK_ID"],
                        Height = (int)row["MIV_HEIGHT_NU"],
                        Width = (int)row["MIV_WIDTH_NU"],
                        FrameRate = (double)row["MIV_FRAMERATE_NU"],
                        Codec = (string)row["MIV_CODEC_CH"],
                        Container = (string)row["MIV_CONTAINER_CH"],
                        ScanType = (string)row["MIV_SCANTYPE_CH"],
                        BitRate = (int)row["MIV_BITRATE_NU"],
                        FileSize = (long)row["MIV_FILESIZE_NU"],
                        Md5CheckSum = (string)row["MIV_MD5CHECKSUM_CH"]
                    });
                }
            }
            return mediaInfoVideos;
        }
    }
}
