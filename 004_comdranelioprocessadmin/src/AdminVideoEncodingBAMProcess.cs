/*
 * Builds an encoding request for one video, keeps only its BAM player encodings, and hands it to
 * the encoders by FTP upload or as a file in the encoding destination folder.
 * AskEncodingProcessBAM drives the work: it filters the request XML with IsBamEncoding, fills the
 * placeholders through BuildRequest and names the file with RequestFileName. Success and failure
 * both go into the video log, and a failure also sets the video status before the exception is
 * rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.Properties;
using com.dranelio.process.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// Asks the encoders for the BAM player encoding (format BAM_VIDEO_PLAYER) of a video whose
    /// source was found BAM compliant. Same request as the IAV encoding, reduced to the BAM
    /// profiles, written beside it under its own name so that the two requests never overwrite
    /// each other.
    /// </summary>
    public class AdminVideoEncodingBAMProcess
    {
        public void AskEncodingProcessBAM(int videoId, AdminLanguage videoLanguage, AdminUserListable user)
        {
            Log.Debug("AdminVideoEncodingBAMProcess.AskEncodingProcessBAM(VideoId {0}, Language {1}, User {2})", videoId, videoLanguage, user);
            // The elapsed time is logged in the outer finally, so it is written on failure too.
            var watch = Stopwatch.StartNew();

            try
            {
                AdminVideoEntity video = AdminProcessHelper.AdminVideoP.GetAdminEntity(videoId, videoLanguage);

                XDocument encodingRequestXml = AdminFactoryHelper.AdminVideoEncodingF.BuildEncodingRequestXml(video);
                // Only the encodings of the BAM player format are kept.
                encodingRequestXml.Descendants().Where(e => e.Name == "encoding" && !IsBamEncoding(e)).Remove();

                // Placeholders are filled in the serialized text after filtering, so only the kept
                // encodings are touched.
                var xmlString = BuildRequest(encodingRequestXml.ToString(), video);

                if (Settings.Default.UseFtpForVideoEncoding)
                {
                    // Both paths use the same "{videoId}-bam.xml" name. FtpHelper.Upload takes its
                    // target name from this temp file, so video 42 is uploaded as "42-bam.xml".
                    var tempFile = new FileInfo(Path.Combine(Settings.Default.VideoTempDirectory, RequestFileName(videoId)));
                    // CreateDirectory does nothing when the folder exists. Without it,
                    // WriteAllText fails on a fresh temp directory.
                    Directory.CreateDirectory(Settings.Default.VideoTempDirectory);
                    try
                    {
                        File.WriteAllText(tempFile.FullName, xmlString);
                        new FtpHelper(Settings.Default.VideoFtpUrl, Settings.Default.VideoFtpLogin, Settings.Default.VideoFtpPassword).Upload(tempFile);
                    }
                    finally
                    {
                        // Runs whether the write or upload succeeds or throws, so no request file
                        // stays in the temp folder.
                        tempFile.Delete();
                    }
                }
                else
                {
                    File.WriteAllText(Path.Combine(AdminFactoryHelper.AdminVideoEncodingF.GetEncodingDestinationpath(), RequestFileName(videoId)), xmlString);
                }

                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "AdminBusiness", "BAM encoding asked"));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Any failure, including FTP or file errors, marks the video CompressionError. The
                // throw below rethrows with the original stack trace.
                AdminProcessHelper.AdminVideoP.UpdateVideoStatus(videoId, VideoStatus.CompressionError, new AdminUserListable { InternalName = "dev", NetsportId = 128 });
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(videoId, "AdminBusiness", "ERROR creating BAM XML file or accessing distant server"));
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminVideoEncodingBAMProcess.AskEncodingProcessBAM - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// An encoding element belongs to the BAM request when its formatid is BAM_VIDEO_PLAYER.
        /// </summary>
        private static bool IsBamEncoding(XElement encoding)
        {
            var formatId = encoding.Attribute("formatid");
            // An encoding with no formatid counts as not BAM and is removed. The match is on text,
            // so a value with leading zeros or spaces does not match the enum number.
            return formatId != null && formatId.Value == ((int)VideoFormat.BAM_VIDEO_PLAYER).ToString();
        }

        private static string RequestFileName(int videoId)
        {
            return string.Format("{0}-bam.xml", videoId);
        }

        /// <summary>
        /// Replaces the placeholders of the request template, as the IAV request does.
        /// </summary>
        private static string BuildRequest(string xmlString, AdminVideoEntity video)
        {
            string internalName = video.InternalName;
            // Each character invalid in file names becomes '-', so an internal name "a/b" gives
            // "a-b". Only $(vid_name) uses this cleaned name.
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
            {
                internalName = internalName.Replace(invalidChar, '-');
            }
            // A placeholder missing from the template leaves the text unchanged. $(now) becomes
            // the local date as eight digits: year, month, day.
            return xmlString.Replace("$(vid_id)", video.NetsportId.ToString())
                            .Replace("$(lang_id)", ((int)video.Language).ToString())
                            .Replace("$(vid_filename)", video.FileName)
                            .Replace("$(output_path)", AdminFactoryHelper.AdminVideoEncodingF.BuildOutputPath(video))
                            .Replace("$(output_path_without_geobloc)", AdminFactoryHelper.AdminVideoEncodingF.BuildOutputPathWithoutGeoblocking(video))
                            .Replace("$(vid_name)", internalName)
                            .Replace("$(now)", DateTime.Now.ToString("yyyyMMdd"))
                            .Replace("${vid_sourcefile}", video.OriginalSourceFile);
        }
    }
}
