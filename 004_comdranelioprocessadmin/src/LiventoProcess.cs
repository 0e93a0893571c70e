/*
 * Accepts instant replays and quick videos handed over by Livento and, for accepted instant
 * replays, publishes them. The Validate methods unpack positional path arrays and pass them to
 * LiventoFactory, logging and rethrowing failures. When an instant replay's new status is anything
 * other than "NOK", CreateVodGroup loads the replay and its related sport, match, event and
 * labels. It then saves a picture, builds one story per listed site, attaches a video to a new VOD
 * group and saves the group. CreateVodGroup logs and swallows its own failures, so an accepted
 * replay stays accepted even when nothing gets published.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using System.Transactions;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin
{
    public static class LiventoProcess
    {
        /// <summary>
        /// These ids are set as NetsportId on agency entities: AGENCY_DRANELIO is loaded per site
        /// language for each story's agency, and AGENCY_DRANELIOPLAYER is associated with the saved
        /// picture.
        /// </summary>
        public const int AGENCY_DRANELIO = 16;
        public const int AGENCY_DRANELIOPLAYER = 406;

        /// <summary>
        /// Validate a log action to ready status.
        /// </summary>
        /// <param name="instantReplayId"></param>
        /// <param name="newStatus"></param>
        /// <param name="urlImage"></param>
        /// <param name="urlStreams"></param>
        /// <returns></returns>
        public static bool ValidateInstantReplay(int instantReplayId, string newStatus, string urlImage, string[] urlStreams)
        {
            Log.Info("LiventoProcess.ValidateInstantReplay(instantReplayId {0}, newStatus {1}, urlImage {2}, ...)",
                     instantReplayId, newStatus, urlImage);

            var watch = Stopwatch.StartNew();
            bool success = true;

            try
            {
                var urlStream = string.Empty;
                var videoFilePath = string.Empty;
                var imagePath = string.Empty;

                // The array is read by position: index 0 is the stream URL, 1 the video file path,
                // 2 the image path; missing positions stay empty, so a two-element array leaves
                // imagePath empty.
                if (urlStreams != null)
                {
                    if (urlStreams.Length > 0)
                    {
                        urlStream = urlStreams[0];
                    }

                    if (urlStreams.Length > 1)
                    {
                        videoFilePath = urlStreams[1];
                    }

                    if (urlStreams.Length > 2)
                    {
                        imagePath = urlStreams[2];
                    }

                    Log.Info("LiventoProcess.ValidateInstantReplay(..., urlStream {0}, videoFilePath {1}, imagePath {2})",
                             urlStream, videoFilePath, imagePath);
                }

                // The returned action id is what CreateVodGroup loads the replay by; -1 makes it
                // do nothing.
                int actionId = LiventoFactory.AcceptInstantReplay(instantReplayId, newStatus, urlImage, urlStream,
                                                                  videoFilePath, imagePath);

                // The comparison is exact and case-sensitive, so "nok" or a null status still
                // leads to VOD group creation.
                if (newStatus != "NOK")
                {
                    // Exceptions from CreateVodGroup never reach this catch, because it catches
                    // and logs its own.
                    CreateVodGroup(actionId);
                }
            }
            catch (Exception exc)
            {
                Log.Error("LiventoProcess.ValidateInstantReplay", exc);
                success = false;
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("LiventoProcess.ValidateInstantReplay - Elapsed time {0}", watch.ElapsedMilliseconds);
            }

            // Only reached when nothing was thrown, so the method returns true or throws.
            return success;
        }

        /// <summary>
        /// The order of saves matters: the picture is saved first because the stories' thumbnails
        /// and the VOD group's picture association use the saved picture's id and thumbnail; the
        /// VOD group, carrying the video and its stories, is saved last.
        /// </summary>
        public static void CreateVodGroup(int actionId)
        {
            try
            {
                // -1 is the action id that means no action was created, so there is nothing to
                // publish.
                if (actionId == -1)
                {
                    return;
                }

                LiventoVideo instantReplay = LiventoFactory.GetEquinoxeVideo(actionId);

                // A missing replay ends the method quietly, with nothing saved.
                if (instantReplay == null)
                {
                    return;
                }

                AdminUserListable user = AdminFactoryHelper.AdminUserF.GetAdminUserListable(instantReplay.UserId);

                // The user is only logged here; a null user is still passed to both saves below.
                if (user != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - User {0}", user.InternalName);
                }

                // We use a date based user because for moment, the employee Institution is not compatible with the data provider Matanz
                AdminUserDate userDate = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable(instantReplay.UserId));

                //LABEL
                AdminLabelEntity labelActionType = AdminFactoryHelper.AdminLabelF.Get(instantReplay.ActionType,
                                                                                      instantReplay.Language);

                // These labels are only logged; they are loaded again below before the comment is
                // generated.
                if (labelActionType != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - labelActionType {0}", labelActionType.InternalName);
                }

                AdminLabelEntity labelComment = AdminFactoryHelper.AdminLabelF.Get(instantReplay.dynamicComment,
                                                                                   instantReplay.Language);

                if (labelComment != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - labelComment {0}", labelComment.InternalName);
                }

                //AGENCIES
                AdminAgencyEntity agencyDranelio = new AdminAgencyEntity(AdminLanguage.NotSet, userDate,
                                                                          AdminDataProvider.Matanz) { NetsportId = AGENCY_DRANELIO };
                // Both agencies are built in memory with only their id set, for use as association
                // targets and not loaded from storage.
                AdminAgencyEntity agencyDranelioPlayer = new AdminAgencyEntity(AdminLanguage.NotSet, userDate,
                                                                                AdminDataProvider.Matanz) { NetsportId = AGENCY_DRANELIOPLAYER };

                //SPORT
                AdminSportEntity sportEntity = AdminFactoryHelper.AdminSportF.Get(instantReplay.SportId, instantReplay.Language);

                if (sportEntity != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - sportEntity {0}", sportEntity.InternalName);
                }

                //TOPIC SPORTS
                AdminTopicEntity topicEntity = AdminFactoryHelper.AdminTopicF.Get(9, instantReplay.Language);

                // The topic id is a fixed value and not taken from the replay.
                if (topicEntity != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - topicEntity {0}", topicEntity.InternalName);
                }

                //MATCH
                AdminMatchEntity matchEntity = AdminFactoryHelper.AdminMatchF.Get(instantReplay.MatchId,
                                                                                  instantReplay.Language);
                AdminEventEntity eventEntity = null;

                // The event is reached only through the match's first Event association; with no
                // match or no such association, the VOD group gets no event association.
                if (matchEntity != null)
                {
                    Log.Info("LiventoFactory.CreateVodGroup - matchEntity {0}", matchEntity.InternalName);

                    //get the associated event
                    IBaseAdminAssociationInfo eventEntityAssociation =
                      matchEntity.Associations.FirstOrDefault(assoc => assoc.Entity.DataType == AdminDataType.Event);

                    if (eventEntityAssociation != null)
                    {
                        eventEntity = AdminFactoryHelper.AdminEventF.Get(eventEntityAssociation.Entity.NetsportId, instantReplay.Language);

                        if (eventEntity != null)
                        {
                            Log.Info("LiventoFactory.CreateVodGroup - eventEntity {0}", eventEntity.InternalName);
                        }
                    }
                }

                //mandatory for calling this in GenerateComment(..)
                //use to generate language and internal name
                labelActionType = AdminFactoryHelper.AdminLabelF.Get(instantReplay.ActionType, instantReplay.Language);
                labelComment = AdminFactoryHelper.AdminLabelF.Get(instantReplay.dynamicComment, instantReplay.Language);

                // If either label was not found, LocalizedName throws here; the outer catch logs
                // it and nothing has been saved yet.
                instantReplay.Generatecomment(labelActionType.LocalizedName,
                                              labelComment.LocalizedName);

                Log.Info("LiventoFactory.CreateVodGroup - Creating VodGroup...");

                // The group is given the replay's language in the constructor but is stored with
                // AdminLanguage.NotSet.
                AdminVodGroupEntity adminVodGroup = new AdminVodGroupEntity(instantReplay.Language, userDate, AdminDataProvider.Matanz)
                {
                    DataProvider = AdminDataProvider.Matanz,
                    Language = AdminLanguage.NotSet,
                    LocalizedName = instantReplay.LongTitle,
                    InternalName = instantReplay.LongTitle
                };

                Log.Info("LiventoFactory.CreateVodGroup - LongTitle {0}", instantReplay.LongTitle);
                Log.Info("LiventoFactory.CreateVodGroup - ShortTeaser {0}", instantReplay.ShortTeaser);

                //PICTURE
                AdminPictureEntity picture = new AdminPictureEntity(AdminLanguage.Internationally_United_States,
                                                                    userDate, AdminDataProvider.Matanz);
                // The folder setting and the image path are joined by plain concatenation after
                // forward slashes become backslashes, so the setting must end with a separator:
                // "C:\ir\" plus "x/y.jpg" gives "C:\ir\x\y.jpg".
                var pathImage = Settings.Default.InstantReplayFolder + instantReplay.ImageFilePath.Replace("/", "\\");

                Log.Info("LiventoFactory.CreateVodGroup - Image File Path {0}", pathImage);
                // A missing or unreadable file throws here, ending creation before anything is
                // saved.
                picture.CreationFile = File.ReadAllBytes(pathImage);
                Log.Info("LiventoFactory.CreateVodGroup - Image Successfully Retreived");

                picture.InternalName = adminVodGroup.InternalName;
                picture.LocalizedName = adminVodGroup.LocalizedName;
                picture.LocalizedDescription = adminVodGroup.LocalizedName;
                picture.OriginalDescription = adminVodGroup.LocalizedName;
                picture.OriginalFilePath = instantReplay.ImageFilePath;
                // The picture is kept in storage for fifty years from the current local time.
                picture.StorageEndDate = DateTime.Now.AddYears(50);

                var picAssociations = new List<IBaseAdminAssociationInfo>();
                var picDeletedAssociations = new List<IBaseAdminAssociationInfo>();

                if (sportEntity != null)
                {
                    picAssociations.Add(new BaseAdminAssociationInfo(sportEntity, AdminDataProvider.Matanz));
                }

                picAssociations.Add(new BaseAdminAssociationInfo(agencyDranelioPlayer, AdminDataProvider.Matanz));

                // The saved picture replaces the local one, so its NetsportId and Thumbnail below
                // are the stored values; it is tied to the sport, if one was found, and to the
                // player agency.
                picture = AdminProcessHelper.AdminPictureP.SaveAdminEntity(picture,
                                                                          picAssociations,
                                                                          picDeletedAssociations,
                                                                          user,
                                                                          false,
                                                                          false);

                //STORIES
                ObservableCollection<AdminStoryElement> stories = new ObservableCollection<AdminStoryElement>();

                // Sites is a comma-separated list of integer ids cast to AdminLanguage, one story
                // each; "3,,5" gives stories for languages 3 and 5. A non-numeric entry throws
                // after the picture is already saved, leaving it without a VOD group.
                foreach (string siteId in instantReplay.Sites.Split(','))
                {
                    if (!string.IsNullOrWhiteSpace(siteId))
                    {
                        AdminLanguage siteLanguage = (AdminLanguage) Convert.ToInt32(siteId);

                        AdminStoryElement story = new AdminStoryElement(userDate)
                        {
                            Agency =
                              (AdminAgencySearchable)
                              AdminFactoryHelper.AdminAgencyF.Get(AGENCY_DRANELIO, siteLanguage),
                            Language = siteLanguage,
                            SEOTitle = instantReplay.LongTitle,
                            LongTitle = instantReplay.LongTitle,
                            ShortTeaser = instantReplay.ShortTeaser,
                            AssociatedEntity = adminVodGroup,
                            Picture = new AdminPictureThumbnail()
                            {
                                NetsportId = picture.NetsportId,
                                Thumbnail = picture.Thumbnail
                            }
                        };

                        stories.Add(story);
                    }
                }

                //VIDEO
                Log.Info("LiventoFactory.CreateVodGroup - Creating Video Entity...");
                // The logo depends on the channel: ChannelId 700 or more gives ET, so 700 yields
                // ET and 699 yields EE. The file name is the video path without directory or
                // extension, and the status asks for compression.
                AdminVideoEntity video = new AdminVideoEntity(instantReplay.Language,
                                                              userDate, AdminDataProvider.Matanz)
                {
                    DataProvider = AdminDataProvider.Matanz,
                    Language = instantReplay.Language,
                    SourceLanguage = instantReplay.Language,
                    LocalizedName = adminVodGroup.LocalizedName,
                    InternalName = adminVodGroup.InternalName,
                    Description = instantReplay.VideoDescription,
                    StorageBeginDate = DateTime.Now,
                    StorageEndDate = instantReplay.ValidityEndDate,
                    Type = VideoType.VideoOnDemand,
                    EncodingType = VideoEncodingType.MasterH264RTMP,
                    OriginalSourceFile = instantReplay.VideoFilePath,
                    GeoBlockingFolder = instantReplay.GeoBlocking,
                    NotifyJournalistsOnEncodingEnded = instantReplay.NotifyJournalist,
                    Logo = instantReplay.ChannelId >= 700 ? LogoOverlay.ET : LogoOverlay.EE,
                    AspectRatio = "16:9",
                    AudioType = "stereo",
                    Duration = instantReplay.Duration,
                    FileName = Path.GetFileNameWithoutExtension(instantReplay.VideoFilePath),
                    NewStatus = VideoStatus.CompressionAsked,
                    Stories = stories
                };
                // A newly built group may have no video collection yet, so one is created before
                // the video is added.
                if (adminVodGroup.Videos == null)
                {
                    adminVodGroup.Videos = new ObservableCollection<AdminVideoEntity>();
                }
                adminVodGroup.Videos.Add(video);

                // Only the related entities that were found are associated; sport, topic and event
                // are each skipped when null.
                var vodAssociations = new List<IBaseAdminAssociationInfo>();

                if (sportEntity != null)
                {
                    vodAssociations.Add(new BaseAdminAssociationInfo(sportEntity, AdminDataProvider.Matanz));
                }

                if (topicEntity != null)
                {
                    vodAssociations.Add(new BaseAdminAssociationInfo(topicEntity, AdminDataProvider.Matanz));
                }

                if (eventEntity != null)
                {
                    vodAssociations.Add(new BaseAdminAssociationInfo(eventEntity, AdminDataProvider.Matanz));
                }

                if (picture != null)
                {
                    vodAssociations.Add(new BaseAdminAssociationInfo(picture, AdminDataProvider.Matanz));
                }

                // Null is passed as the removed associations, since a new group has nothing to
                // remove.
                AdminProcessHelper.AdminVodGroupP.SaveAdminEntity(adminVodGroup,
                                                                 vodAssociations,
                                                                 null,
                                                                 user,
                                                                 false,
                                                                 false);
            }
            catch (Exception exception)
            {
                // The failure is only logged; callers such as ValidateInstantReplay see no
                // exception.
                Log.Error("LiventoProcess.CreateVodGroup", exception);
            }
        }

        /// <summary>
        /// Validate a sport video to ready status.
        /// </summary>
        /// <param name="quickyVidzId"></param>
        /// <param name="newStatus"></param>
        /// <param name="urls"></param>
        /// <returns></returns>
        public static bool ValidateQuickyVidz(int quickyVidzId, string newStatus, string[] urls)
        {
            // Unlike an instant replay, an accepted quick video creates no VOD group here.
            Log.Info("LiventoProcess.ValidateQuickyVidz(quickyVidzId {0}, newStatus {1}, ...)", quickyVidzId, newStatus);

            Stopwatch watch = Stopwatch.StartNew();
            bool success = true;

            try
            {
                string videoFilePath = string.Empty;
                string imagePath = string.Empty;
                
                // Positions are index 0 for the video path and 1 for the image path; missing ones
                // stay empty.
                if (urls != null)
                {
                    if (urls.Length > 0)
                    {
                        videoFilePath = urls[0];
                    }

                    if (urls.Length > 1)
                    {
                        imagePath = urls[1];
                    }

                    Log.Info("LiventoProcess.ValidateQuickyVidz(..., videoFilePath {0}, imagePath {1})", videoFilePath, imagePath);
                }

                // The last two arguments are always passed as null.
                LiventoFactory.AcceptQuickyVidz(quickyVidzId, newStatus, videoFilePath, imagePath, null, null);
            }
            catch (Exception exc)
            {
                Log.Error("LiventoProcess.ValidateQuickyVidz", exc);
                success = false;
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("LiventoProcess.ValidateQuickyVidz - Elapsed time {0}", watch.ElapsedMilliseconds);
            }

            return success;
        }
    }
}
