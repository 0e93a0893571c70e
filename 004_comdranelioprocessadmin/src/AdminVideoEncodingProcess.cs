/*
 * Handles the encoding workflow for a video, from the first request to publishing.
 * AskEncodingProcess reads the video's encoding request flags. When BAM encoding is requested and
 * the first video track and the audio tracks pass the compliance checks, it copies the source file
 * as an MXF format to a network share, records that format, clears flags and starts the BAM and
 * IAV encodings in background tasks; otherwise it clears flags and starts only IAV.
 * CompressionEnded runs when an encoding task finishes: it records the finished flag and then
 * either starts BAM encoding or calls CompressionSuccess, which sets the status, publishes and
 * sends mail. The SaveVideoFormat overloads record output formats, building the path when none is
 * given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminVideoEncodingProcess
    {
        /// <summary>
        /// Sets CompressionInProgress on the BAM path, and CompressionError when anything in the
        /// try block throws; the follow-up encodings run in background tasks after this method
        /// returns.
        /// </summary>
        public void AskEncodingProcess(AdminVideoEntity vid, AdminUserListable user)
        {
            Log.Debug(string.Format("AdminVideoEncodingProcess.AskEncodingProcess(AdminVideoEntity {0}, User {1})",
                vid.NetsportId, user));
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Packshot bounds are read once before branching, so every IAV launch below gets
                // the same values.
                var packshotStart = vid.PackshotStart;
                var packshotEnd = vid.PackshotEnd;

                // Without EncodeBAM the video skips the compliance check and only IAV encoding is
                // started.
                if (vid.EncodingRequest.HasFlag(VideoEncodingRequest.EncodeBAM))
                {
                    // Get allowed codec for bam compliancy
                    var bamAllowedCodecs = Properties.Settings.Default.BAMCompliantAllowedCodecs.Split(',');

                    // Call Process
                    AdminProcessHelper.AdminVideoP.UpdateVideoStatus(vid.NetsportId, VideoStatus.CompressionInProgress, user);

                    // Only the first video track is checked. For example, a 1920x1080 track at 25
                    // fps with an allowed codec, a bitrate at or above the setting and exactly two
                    // audio tracks passes, but 1280x720 at 30 fps, or one or three audio tracks,
                    // goes to the else branch. A null MediaInfoVideos throws here and ends in
                    // CompressionError, while a null MediaInfoAudios is checked before use.
                    if (vid.MediaInfoVideos.Any() &&
                        bamAllowedCodecs.Contains(vid.MediaInfoVideos[0].Codec) // Check codec
                        &&
                        vid.MediaInfoVideos[0].BitRate >=
                        Properties.Settings.Default.BAMCompliantBitrate // Check bitrate
                        &&
                        (vid.MediaInfoVideos[0].FrameRate == 25 || vid.MediaInfoVideos[0].FrameRate == 50) //25i and 50p
                        &&
                        ((vid.MediaInfoVideos[0].Height == 1080 && vid.MediaInfoVideos[0].Width == 1920) //1920*1080
                         ||
                         (vid.MediaInfoVideos[0].Height == 720 && vid.MediaInfoVideos[0].Width == 1280)) //1280*720
                        &&
                        vid.MediaInfoAudios != null && vid.MediaInfoAudios.Any() && vid.MediaInfoAudios.Count == 2
                        ) // 2 audio tracks
                    {
                        // Get destination filer file path
                        string destFileRelativePath =
                            string.Format("/{0}/{1}-{2}-{3}-{4}-{5}{6}",
                                AdminFactoryHelper.AdminVideoEncodingF.BuildOutputPath(vid),
                                vid.FileName,
                                vid.NetsportId,
                                Math.Round(vid.MediaInfoVideos[0].BitRate/1000d),
                                vid.MediaInfoVideos[0].Width,
                                vid.MediaInfoVideos[0].Height,
                                Path.GetExtension(vid.OriginalSourceFile).ToLower());

                        // The relative path keeps forward slashes for the database record at the
                        // SaveVideoFormat call; only this filesystem copy uses backslashes. For
                        // example, output path "a/b", file "clip", id 42, bitrate 8000500,
                        // 1920x1080 and source ".MOV" give "/a/b/clip-42-8000-1920-1080.mov",
                        // since 8000.5 rounds to the even 8000 and the extension is lowercased.
                        string destinationfilePath = "\\\\filerweb.example\\vod\\mlb" + destFileRelativePath.Replace("/", "\\");

                        // Get source file path
                        string sourceFileName = vid.FileName + Path.GetExtension(vid.OriginalSourceFile);
                        // The source name keeps the original extension case, unlike the lowercased
                        // destination name.
                        string sourcefilePath = Path.Combine(Properties.Settings.Default.VideoFtpUrl, sourceFileName);

                        // Create directory if not exist
                        Directory.CreateDirectory(destinationfilePath.Substring(0, destinationfilePath.LastIndexOf('\\')));

                        // Copy or Move file
                        Log.Info("BAM compliant. Move source file ({0}) to MXF format destination ({1}).", sourcefilePath,
                            destinationfilePath);
                        // DownloadFile overwrites an existing destination file. Any transfer
                        // failure throws before the format is saved or the flags are reset, so the
                        // video falls into the CompressionError path.
                        using (WebClient client = new WebClient())
                        {
                            // FTP login and password come from application settings.
                            client.Credentials = new NetworkCredential(Properties.Settings.Default.VideoFtpLogin, Properties.Settings.Default.VideoFtpPassword);
                            client.DownloadFile(sourcefilePath, destinationfilePath);
                        }
                        // File size and MD5 are taken from the first video track's media info, not
                        // measured on the copied file.
                        AdminProcessHelper.AdminVideoEncodingP.SaveVideoFormat(vid.NetsportId, (int) vid.Language, (int)VideoFormat.MXF, destFileRelativePath, vid.MediaInfoVideos[0].FileSize, (long) vid.Duration, vid.MediaInfoVideos[0].Md5CheckSum, user );

                        //Reset encoding flag
                        AdminFactoryHelper.AdminVideoF.UpdateVideoEncodingRequest(vid.NetsportId, null,
                            VideoEncodingRequest.EncodeBAM | VideoEncodingRequest.TEST_HTTP_ACCESS);
                        // Both follow-up encodings are started without waiting. Exceptions thrown
                        // inside these tasks never reach the catch of this method, so they do not
                        // set CompressionError.
                        Task.Factory.StartNew(() =>
                        {
                            // Both lambdas capture vid and user, so they read the same objects
                            // after this method has returned.
                            AdminProcessHelper.AdminVideoEncodingBAMP.AskEncodingProcessBAM(vid.NetsportId, vid.Language,
                                user);
                        });
                        Task.Factory.StartNew(() =>
                        {
                            AdminProcessHelper.AdminVideoEncodingIAVP.AskEncodingProcessIAV(vid.NetsportId, vid.Language,
                                user, packshotStart, packshotEnd);
                        });
                    }
                    else
                    {
                        // Reset encoding flag
                        AdminFactoryHelper.AdminVideoF.UpdateVideoEncodingRequest(vid.NetsportId, null,
                            VideoEncodingRequest.EncodeBAM | VideoEncodingRequest.COMPRESSED_IPHONE | VideoEncodingRequest.TEST_HTTP_ACCESS);
                        // Unlike the compliant branch, COMPRESSED_IPHONE is cleared here too;
                        // CompressionEnded only starts BAM encoding when that flag is set.
                        Task.Factory.StartNew(() =>
                        {
                            AdminProcessHelper.AdminVideoEncodingIAVP.AskEncodingProcessIAV(vid.NetsportId, vid.Language,
                                user, packshotStart, packshotEnd);
                        });
                    }
                }
                else
                {
                    // The second argument's flags are set and the third's cleared, so this marks
                    // the video as needing no compression.
                    AdminFactoryHelper.AdminVideoF.UpdateVideoEncodingRequest(vid.NetsportId,
                        VideoEncodingRequest.COMPRESSION_NOT_NECESSARY, null);
                    Task.Factory.StartNew(() =>
                    {
                        AdminProcessHelper.AdminVideoEncodingIAVP.AskEncodingProcessIAV(vid.NetsportId, vid.Language,
                            user, packshotStart, packshotEnd);
                    });
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // The error status is recorded under a fixed user object instead of the caller.
                AdminProcessHelper.AdminVideoP.UpdateVideoStatus(vid.NetsportId, VideoStatus.CompressionError, new AdminUserListable() { InternalName = "dev", NetsportId = 128 });
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(vid.NetsportId, "AdminBusiness", "ERROR creating XML file or accessing distant server"));
                // Rethrown after logging, so the caller still sees the failure.
                throw;
            }
            finally
            {
                // The elapsed time is logged on success and on failure.
                stopwatch.Stop();
                Log.Debug(string.Format("AdminVideoEncodingProcess.AskEncodingProcess - TimeTaken {0}", stopwatch.Elapsed));
            }
        }

        /// <summary>
        /// Called when one encoding task finishes; finishedTask is set among the video's flags and
        /// the resulting flags decide the next step.
        /// </summary>
        public void CompressionEnded(VideoEncodingRequest finishedTask, int videoId, int langId, AdminUserListable user)
        {
            Log.Info("AdminVideoEncodingProcess.CompressionEnded(finishedTask {0}, videoId {1}, langId {2}, user {3})", finishedTask, videoId, langId, user);
            // Returns the full flag set after the update, so the check below sees every task
            // finished so far.
            var newRequests = AdminFactoryHelper.AdminVideoF.UpdateVideoEncodingRequest(videoId, finishedTask, null);
            // For example, with EncodeBAM and COMPRESSED_IPHONE already set and finishedTask
            // COMPRESSED_FLASH_VIDEO, all three are present, FLASH_AUDIO and FinishedBAM are
            // absent, and BAM encoding starts. A later call with FinishedBAM fails the check and
            // reaches CompressionSuccess.
            if (newRequests.HasFlag(VideoEncodingRequest.EncodeBAM)
                && newRequests.HasFlag(VideoEncodingRequest.COMPRESSED_IPHONE)
                && newRequests.HasFlag(VideoEncodingRequest.COMPRESSED_FLASH_VIDEO)
                && !newRequests.HasFlag(VideoEncodingRequest.COMPRESSED_FLASH_AUDIO)
                && !newRequests.HasFlag(VideoEncodingRequest.FinishedBAM)
                )
            {
                // Reloaded with the given language so the BAM task gets the stored id and
                // language.
                var video = AdminProcessHelper.AdminVideoP.GetAdminEntity(videoId, (AdminLanguage) langId);

                // Run process on BAM Compliant
                Task.Factory.StartNew(() =>
                {
                    AdminProcessHelper.AdminVideoEncodingBAMP.AskEncodingProcessBAM(video.NetsportId,
                        video.Language, user);
                });

                // CompressionFinished is set here without auto-publish or mail. The return skips
                // CompressionSuccess, so publishing waits for a later call.
                AdminProcessHelper.AdminVideoP.UpdateVideoStatus(videoId, VideoStatus.CompressionFinished, user);
                return;
            }
            // Called through the helper's instance, not this one.
            AdminProcessHelper.AdminVideoEncodingP.CompressionSuccess(videoId, langId, user);
        }

        /// <summary>
        /// Sets the status to finished, logs success and tries to publish; mail is sent only when
        /// publishing succeeds.
        /// </summary>
        public void CompressionSuccess(int videoId, int langId, AdminUserListable user)
        {
            //Update the status
            AdminProcessHelper.AdminVideoP.UpdateVideoStatus(videoId, VideoStatus.CompressionFinished, user);
            // Log entries go to the video's own log, apart from the application log.
            AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "Process", "## Encoding Process SUCCESSFUL ##"));
            //Publish the video
            if (AdminProcessHelper.AdminVideoP.PublishVideo(videoId, user))
            {
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "AutoPublish", "Auto Publish Done"));
                
                //Send the mail
                AdminProcessHelper.AdminVideoEncodingP.SendMail(videoId, langId);
                // SendMail catches and logs its own exceptions, so this entry is written even when
                // sending failed.
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "Email", "Email sent"));
            }
            else
            {
                // A failed publish leaves the status CompressionFinished, and no mail is sent.
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "AutoPublish", "Cannot Publish the Video"));
            }
        }

        /// <summary>
        /// Sends the mail
        /// </summary>
        /// <param name="videoId">the video identifier</param>
        /// <param name="langId">the language id</param>
        public void SendMail(int videoId, int langId)
        {
            Log.Debug("AdminVideoEncodingProcess.SendMail(VideoId {0}, LangId {1})", videoId, langId);
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Both the group and the language-specific video entity are needed to build the
                // mails.
                var group = AdminProcessHelper.AdminVideoP.GetVodGroupEntityFromVideoId(videoId);
                var video = AdminProcessHelper.AdminVideoP.GetAdminEntity(videoId, (AdminLanguage) langId);

                AdminFactoryHelper.AdminVideoEncodingF.SendMails(video, group);
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and not rethrown, so CompressionSuccess goes on.
                Log.Warn("SendMail(int videoId {0}, int langId {1})", ex, videoId, langId);
            }
            finally
            {
                stopwatch.Stop();
                Log.Debug("AdminVideoEncodingProcess.SendMail - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Sends the mail
        /// </summary>
        /// <param name="videoId">the video identifier</param>
        /// <param name="langId">the language id</param>
        public void SendAvidMail(int videoId, int langId)
        {
            // Unlike SendMail this has no catch, so any failure reaches the caller after the
            // timing is logged.
            Log.Debug("AdminVideoEncodingProcess.SendAvidMail(VideoId {0}, LangId {1})", videoId, langId);
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var group = AdminProcessHelper.AdminVideoP.GetVodGroupEntityFromVideoId(videoId);
                var video = AdminProcessHelper.AdminVideoP.GetAdminEntity(videoId, (AdminLanguage)langId);

                AdminFactoryHelper.AdminVideoEncodingF.SendAvidMails(video, group);
            }
            finally
            {
                stopwatch.Stop();
                Log.Debug("AdminVideoEncodingProcess.SendAvidMail - TimeTaken {0}", stopwatch.Elapsed);
            }
        }


        /// <summary>
        /// Builds the stored path from the video and format id. If the video no longer exists, it
        /// logs a warning and saves nothing, without throwing.
        /// </summary>
        public void SaveVideoFormat(int videoId, int langId, int formatId, AdminUserListable user)
        {
            Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat(VideoId {0}, LangId {1}, FormatId {2}, User {3})", videoId, langId, formatId, user);
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var video = AdminFactoryHelper.AdminVideoF.Get(videoId,(AdminLanguage) langId);
                if (video != null)
                {

                    // The false argument is passed unchanged to the factory; its meaning is not
                    // visible here.
                    var path = AdminFactoryHelper.AdminVideoEncodingF.BuildOutputFileName(video, formatId, false);

                    AdminProcessHelper.AdminVideoP.SaveVideoFormat(videoId, formatId, path, user);
                }
                else
                {
                    Log.Warn("The video N{0} was deleted since compression was asked", videoId);
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoFormat", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Stores the given path as is; langId is only logged. AskEncodingProcess uses this
        /// overload for the MXF copy.
        /// </summary>
        public void SaveVideoFormat(int videoId, int langId, int formatId, string path, long videoSize, long videoDuration, string videoMd5Checksum, AdminUserListable user)
        {

            Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat(VideoId {0}, LangId {1}, FormatId {2}, path {3}, videoFileSize = {4}, videoDuration = {5} videoMd5Checksum = {6} , User {7})", videoId, langId, formatId, path, videoSize, videoDuration, videoMd5Checksum, user);
            var stopwatch = Stopwatch.StartNew();

            try
            {
                

                    // Exceptions are logged and rethrown, so callers such as AskEncodingProcess
                    // can set the error status.
                    AdminProcessHelper.AdminVideoP.SaveVideoFormat(videoId, formatId, path, videoSize, videoDuration, videoMd5Checksum, user);
                
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoFormat", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Same as the first overload, but also stores size, duration and checksum with the built
        /// path.
        /// </summary>
        public void SaveVideoFormat(int videoId, int langId, int formatId, long videoSize, long videoDuration, string videoMd5Checksum, AdminUserListable user)
        {

            Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat(VideoId {0}, LangId {1}, FormatId {2}, videoFileSize = {3}, videoDuration = {4} videoMd5Checksum = {5} , User {6})", videoId, langId, formatId, videoSize, videoDuration, videoMd5Checksum, user);
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // A null result means the video was deleted after compression was asked; that case
                // is only logged.
                var video = AdminFactoryHelper.AdminVideoF.Get(videoId, (AdminLanguage)langId);
                if (video != null)
                {
                    var path = AdminFactoryHelper.AdminVideoEncodingF.BuildOutputFileName(video, formatId, false);
                    
                    AdminProcessHelper.AdminVideoP.SaveVideoFormat(videoId, formatId, path, videoSize, videoDuration, videoMd5Checksum, user);
                }
                else
                {
                    Log.Warn("The video N{0} was deleted since compression was asked", videoId);
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoFormat", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Debug("AdminVideoEncodingProcess.SaveVideoFormat - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Calls the factory directly, with no logging, timing or error handling.
        /// </summary>
        public void SaveVideoFormat(int videoId, int formatId, string path)
        {
            AdminFactoryHelper.AdminVideoF.SaveVideoFormat(videoId, formatId, path);
        }


    }
}
