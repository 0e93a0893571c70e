/*
 * Builds an encoding request for one video and sends it out. It loads the video, marks encoding as
 * in progress, takes an XML request template, removes the encoding profiles that were not
 * requested and fills its placeholder tokens. Depending on settings, it then writes the XML to a
 * local folder, uploads it by FTP, or uploads it to S3 together with a JSON asset description
 * built by BuildJsonForAssetInflow from the static lookup tables. On success the video status
 * becomes CompressionAskedIAV. On any failure it becomes CompressionError, a video log entry is
 * written and the exception is rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Xml.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using com.dranelio.logging;
using com.dranelio.process.admin.Properties;
using System.Collections.Generic;
using System.Dynamic;
using Newtonsoft.Json;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminVideoEncodingIAVProcess
    {
        /// <summary>
        /// NetsportId of the Topic whose presence as the video's first Topic association marks the
        /// video as a replay in the inflow JSON.
        /// </summary>
        private static int TOPIC_VIDEO_REPLAY = 780;
        /// <summary>
        /// FormatId searched in a picture's formats to pick the 16:9 thumbnail in
        /// GetStoryThumbnail.
        /// </summary>
        private static int PICTURE_FORMAT_16_9 = 85;

        /// <summary>
        /// Maps each language to a pair of ISO code (index 0) and English name (index 1).
        /// International reuses English's pair, so both give "en" and compete for the same i18n
        /// key. Languages absent here get no audio block and no i18n entry.
        /// </summary>
        private static Dictionary<AdminLanguage, string[]> LanIdToLangageCode = new Dictionary<AdminLanguage, string[]>
        { { AdminLanguage.English, new string[] { "en", "English" } },
          { AdminLanguage.German, new string[] { "de", "German" } },
          { AdminLanguage.International, new string[] { "en", "English" } },
          { AdminLanguage.French, new string[] { "fr", "French" } },
          { AdminLanguage.Italian, new string[] { "it", "Italian" } },
          { AdminLanguage.Dutch, new string[] { "nl", "Dutch" } },
          { AdminLanguage.Spanish, new string[] { "es", "Spanish" } },
          { AdminLanguage.Swedish, new string[] { "sv", "Swedish" } },
          { AdminLanguage.Portuguese, new string[] { "pt", "Portuguese" } },
          { AdminLanguage.Turkish, new string[] { "tr", "Turkish" } },
          { AdminLanguage.Greek, new string[] { "el", "Greek" } },
          { AdminLanguage.Danish, new string[] { "da", "Danish" } },
          { AdminLanguage.Finnish, new string[] { "fi", "Finnish" } },
          { AdminLanguage.Norwegian, new string[] { "no", "Norwegian" } },
          { AdminLanguage.Polish, new string[] { "pl", "Polish" } },
          { AdminLanguage.Russian, new string[] { "ru", "Russian" } },
          { AdminLanguage.Czech, new string[] { "cs", "Czech" } },
          { AdminLanguage.Hungarian, new string[] { "hu", "Hungarian" } },
          { AdminLanguage.Romanian, new string[] { "ro", "Romanian" } },
          { AdminLanguage.Bulgarian, new string[] { "bg", "Bulgarian" } },
          { AdminLanguage.Serbian, new string[] { "sr", "Serbian" } },
          { AdminLanguage.Arabic, new string[] { "ar", "Arabic" } }
        };

        /// <summary>
        /// Audio track number written as audioTrack, and only for interactive encodings. Languages
        /// not listed here (for example Greek, Czech, Arabic or International) make
        /// getAudioTrackFromLanguage return -1, so no audioTrack field is written.
        /// </summary>
        private static Dictionary<AdminLanguage, int> LanIdToAudioTrack = new Dictionary<AdminLanguage, int>
        {
            { AdminLanguage.English , 1 }, //Xml value audioTrack = 1 if audio language is english
            { AdminLanguage.German , 2 }, //audioTrack = 2 if audio language is german
            { AdminLanguage.French , 3 }, //french
            { AdminLanguage.Spanish , 4 }, //spanish
            { AdminLanguage.Italian , 5 }, //italian
            { AdminLanguage.Polish , 6 }, //polish
            { AdminLanguage.Russian , 7 }, //russian
            { AdminLanguage.Norwegian , 8 }, //norvegian
            { AdminLanguage.Dutch , 9 }, //dutch
            { AdminLanguage.Swedish , 10 }, //sweaden
            { AdminLanguage.Danish , 11 }, //danish
            { AdminLanguage.Finnish , 12 }, //finish
            { AdminLanguage.Turkish , 13 }, //turkish
            { AdminLanguage.Romanian , 14 }, //romanian
            { AdminLanguage.Hungarian , 15 }, //Hungarian
        };

        /// <summary>
        /// Identifier sent as override.logoDelivreryId for each logo overlay; an unmapped overlay
        /// yields null, which the serializer then drops.
        /// </summary>
        private static Dictionary<LogoOverlay, string> OverlayLogoInflowMapping = new Dictionary<LogoOverlay, string>
        {
            { LogoOverlay.None, "2849206d-ad89-467a-bcb2-8de8c9354784"},
            { LogoOverlay.LogoUp, "d4dd3831-5ee3-4e6f-b052-ee23f5f77cbe"},
            { LogoOverlay.LogoDown, "612a57c3-d272-4a44-8257-df164f93cdc1"},
            { LogoOverlay.LogoDownDark, "6468dd5f-a307-4d80-8e3a-63004ce3b12f"}
        };

        /// <summary>
        /// Keys are full packshot file paths as stored in PackshotStart/PackshotEnd. The default
        /// comparer is ordinal and case-sensitive, so a path differing in case or separators finds
        /// no identifier, and the preroll or postroll id is omitted from the JSON.
        /// </summary>
        private static Dictionary<string, string> PackshotInflowMapping = new Dictionary<string, string>
        {
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_INT_16x9_3s.mp4", "61d7f672-2d23-4fd4-83c7-1930a8f5d3bf"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_INT_16x9_3s.mp4", "69d93bb4-5811-4ceb-a3f3-f13dec98f59a"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\POSTROLL_COM_Tokyo.mp4", "edaab7f0-3371-459e-8da2-16fc93d91bdf"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_DE_16x9_3s.mp4", "8c036b91-6e13-4a8c-96cf-2cebba54a0f0"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_DE_16x9_3s.mp4", "bc087697-482b-4473-b4fd-779c04f56376"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_UK_16x9_3s.mp4", "86953566-6ce6-4ea3-af64-3510bca91eb8"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_UK_16x9_3s.mp4", "da765a23-0590-42d7-b244-e757201ab312"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_FR_16x9_3s.mp4", "329dc68c-284f-4862-a51c-eb664ab27fa0"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_FR_16x9_3s.mp4", "39a00859-65c7-415d-b77f-090df3db6000"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\POSTROLL_FR_MIDOL.mp4", "dcc47801-e520-4754-9093-08df75d40e1f"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\POSTROLL_FR_Tokyo.mp4", "1bb5af7b-ddbe-4c1a-89ac-70149c9a086e"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_IT_16x9_3s.mp4", "41439ce2-2fba-4ae8-bbc0-4ffc2134240d"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_IT_16x9_3s.mp4", "a6d120ac-35db-43eb-9af2-8ba87c8e6dd1"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_NL_16x9_3s.mp4", "ee4d3f2f-c25e-4b2a-b654-38144e9588c9"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_NL_16x9_3s.mp4", "77904531-34c7-464b-ada1-e722c8061f03"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_ES_16x9_3s.mp4", "56a9ce96-0a44-4824-98e8-043f8b1e22ad"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_ES_16x9_3s.mp4", "4560db39-a7d1-4aa1-8f8c-dd8a1c0f93c4"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_SE_16x9_3s.mp4", "1e12b8aa-b201-43e4-a6b2-e1b3fb93a6cc"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_SE_16x9_3s.mp4", "2c0a70d3-7785-43bc-a3e6-f48b6054d238"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_GR_16x9_3s.mp4", "5da3c8b8-3b95-4281-a15e-98d3e8906a5f"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_GR_16x9_3s.mp4", "0c5d018b-42bf-4942-a19f-98cbf901fd34"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_DK_16x9_3s.mp4", "6ba2e4bb-3551-478c-b2ae-8a6b100f0b83"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_DK_16x9_3s.mp4", "1e213a67-31a4-4892-858a-6f06bcef5607"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_FI_16x9_3s.mp4", "cd801c17-c5c9-4448-9e6d-622d11ce00f5"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_FI_16x9_3s.mp4", "f8fcbd07-2933-4be8-9133-ee6d09ad443f"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_NO_16x9_3s.mp4", "fc66f5c9-7a4a-48e1-9f6b-5849b5995e43"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_NO_16x9_3s.mp4", "d956ea91-cfcd-4ed3-a753-1051215ce51a"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_PL_16x9_3s.mp4", "736bc381-b806-4f50-a8df-b174a764df20"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_PL_16x9_3s.mp4", "0151d233-9778-49fe-8730-83f563d63aa9"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_RU_16x9_3s.mp4", "95f743f6-f947-4af4-98ef-debbd6ea405a"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_RU_16x9_3s.mp4", "9f4def11-7584-491d-9af0-5a752f02b679"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\POSTROLL_RU_WIN.mp4", "2e95f3e9-4a5d-4064-bcc7-bfdaf6cb4400"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\PREROLL_RU_WIN.mp4", "ca60c615-ce64-4404-8bb1-7e7d1cf97207"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_RO_16x9_3s.mp4", "abb003ef-80bc-4fce-8220-e03c5bc54d72"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_RO_16x9_3s.mp4", "d04712d9-74c7-45e4-80f1-05842095a1e7"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_HU_16x9_3s.mp4", "199b1b74-cd3c-4668-8872-5e36a5c0bfe7"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_HU_16x9_3s.mp4", "559af1d3-9d6f-4c30-a455-8eb9b3eadf06"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_Logo_W_CZ_16x9_3s.mp4", "74f781dd-798e-4318-a7e4-694218917328"},
            { @"\\fsiaveqcifs\EQUINOXE\packshot\ENDFRAME_WaitIsOver_W_CZ_16x9_3s.mp4", "1265a2f2-2764-4f5a-9147-2df0a3e1019b"},
        };


        #region inflows
        /// <summary>
        /// Returns null for a language missing from the table; callers treat a null or empty code
        /// as "skip this language".
        /// </summary>
        private string getIsoCodeFromLanguage(AdminLanguage language)
        {
            if (!LanIdToLangageCode.Keys.Contains(language))
            {
                return null;
            }
            return LanIdToLangageCode[language][0];
        }

        /// <summary>
        /// Same lookup as getIsoCodeFromLanguage but returns the name slot; null when the language
        /// is not mapped.
        /// </summary>
        private string getLanguageNameFromLanguage(AdminLanguage language)
        {
            if (!LanIdToLangageCode.Keys.Contains(language))
            {
                return null;
            }
            return LanIdToLangageCode[language][1];
        }

        /// <summary>
        /// Returns -1 as the "no track" sentinel, which GetAudioInfos checks with &gt; -1.
        /// </summary>
        private int getAudioTrackFromLanguage(AdminLanguage language)
        {
            if (!LanIdToAudioTrack.Keys.Contains(language))
            {
                return -1;
            }
            return LanIdToAudioTrack[language];
        }

        /// <summary>
        /// Serializes the asset description uploaded next to the XML. Dates are converted to UTC
        /// and written in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) with "Z" appended.
        /// NullValueHandling.Ignore drops the null pieces: audio, each unmatched override id and
        /// the geoblocking profile. Relies on PackshotStart/PackshotEnd already being set on the
        /// video.
        /// </summary>
        public string BuildJsonForAssetInflow(AdminVideoEntity video, string videoName)
        {
            // Only the first Topic association is checked; a video whose replay topic is not first
            // is reported as not a replay.
            bool isReplay = video.Associations.FirstOrDefault(asso => asso.Entity.DataType == AdminDataType.Topic).Entity.NetsportId
                            == TOPIC_VIDEO_REPLAY;

            // The override block resolves logo, preroll and postroll identifiers through the
            // static maps. Empty or null packshot paths are tested before the dictionary lookup,
            // since ContainsKey throws on a null key.
            return JsonConvert.SerializeObject(new
            {
                filePath = video.InternalName,
                title = string.Format("vid{0}", video.NetsportId),
                contentType = "clip",
                usage = new[] { "escom" },
                approach = "avod",
                restrictionStartDate = video.StorageBeginDate.ToUniversalTime().ToString("s") + "Z",
                restrictionEndDate = video.StorageEndDate.ToUniversalTime().ToString("s") + "Z",
                originalFilename = videoName,
                linearDashBraod = false,
                // geoblocking
                geoblockingEnabled = true,
                sport = "dranelio",
                distributionTarget = "equinoxe",
                geoblocking = AdminFactoryHelper.AdminVideoF.GetISOCountriesGeoProfile(video.GeoBlockingFolder),
                duration = (int)video.Duration,
                domainId = "dranelio",
                rating = "0+",
                @override = new
                {
                    logoDelivreryId = OverlayLogoInflowMapping.ContainsKey(video.Logo) ? OverlayLogoInflowMapping[video.Logo] : null,
                    prerollId = !string.IsNullOrEmpty(video.PackshotStart) && PackshotInflowMapping.ContainsKey(video.PackshotStart) ? PackshotInflowMapping[video.PackshotStart] : null,
                    postrollId = !string.IsNullOrEmpty(video.PackshotEnd) && PackshotInflowMapping.ContainsKey(video.PackshotEnd) ? PackshotInflowMapping[video.PackshotEnd] : null,
                },
                audio = GetAudioInfos(video),
                editorial = GetEditorialInfos(video, isReplay)
            }, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Returns a one-element array holding languageCode and languageName, or null when the
        /// language has no ISO code. Example: a Greek interactive video gives code "el" and name
        /// "Greek", but track -1, so the entry has no audioTrack.
        /// </summary>
        private dynamic GetAudioInfos(AdminVideoEntity video)
        {
            var languageCode = getIsoCodeFromLanguage(video.Language);
            var languageName = getLanguageNameFromLanguage(video.Language);
            if (string.IsNullOrEmpty(languageCode))
            {
                return null;
            }

            //A contrario of other preset properties, we keep it inside video JSON
            // Because all encoding processes will have a specific value
            dynamic jsonObject = new object[1];
            // The array is declared as object[] but typed dynamic, so members can be added to the
            // ExpandoObject at runtime.
            jsonObject[0] = new ExpandoObject();
            jsonObject[0].languageCode = languageCode;
            jsonObject[0].languageName = languageName;
            // The track is looked up for every video, but it is written only under the interactive
            // condition below.
            int iAudioTrack = getAudioTrackFromLanguage(video.Language);
            //Specified audioTrackIndex value only for avod interaction 
            if (video.EncodingType == VideoEncodingType.interactive && iAudioTrack > -1)
            {
                jsonObject[0].audioTrack = iAudioTrack;
            }
            return jsonObject;
        }

        /// <summary>
        /// Both members are JSON strings produced by JsonConvert, so in the final document they
        /// appear as string values holding escaped JSON, not as nested objects.
        /// </summary>
        private dynamic GetEditorialInfos(AdminVideoEntity video, bool isReplayBackup)
        {
            return new
            {
                metadata = new { commonMetadata = GetCommonMetadata(video, isReplayBackup) },
                i18nNode = Geti18nNode(video)
            };
        }

        /// <summary>
        /// Produces a separate JSON string with the video duration truncated to int and the replay
        /// flag passed in by the caller.
        /// </summary>
        private string GetCommonMetadata(AdminVideoEntity video, bool isReplayBackup)
        {
            var story = video.Associations.FirstOrDefault(asso => asso.Entity.DataType == default(AdminDataType));

            return JsonConvert.SerializeObject(new
            {
                duration = (int)video.Duration,
                isReplay = isReplayBackup
            }, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Builds one entry per story translation, keyed by ISO code at runtime, e.g. English and
        /// French translations give {"en":{...},"fr":{...}}. Translations whose language has no
        /// code are skipped, and when two share a code (English and International) the later one
        /// overwrites the earlier. With no stories the result is "{}".
        /// </summary>
        private string Geti18nNode(AdminVideoEntity video)
        {
            var story = video.Associations.FirstOrDefault(asso => asso.Entity.DataType == default(AdminDataType));

            // An ExpandoObject cast to a dictionary lets keys come from data while still
            // serializing as a plain JSON object.
            var finalNode = new ExpandoObject() as IDictionary<string, Object>;
            // dynamic node for each story translation
            foreach (var translation in video.Stories)
            {
                var code = getIsoCodeFromLanguage(translation.Language);
                if (!string.IsNullOrEmpty(code))
                {
                    // An empty teaser is turned into null so the Ignore setting removes the field
                    // instead of emitting "".
                    finalNode[code] = new
                    {
                        title = translation.LongTitle,
                        teaser = string.IsNullOrEmpty(translation.LongTeaser) ? null : translation.LongTeaser,
                        thumbnails = GetStoryThumbnail(translation)
                    };
                }
            }

            return JsonConvert.SerializeObject(finalNode, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Returns {"16_9":{"path":...}}, or null when the story has no picture, the picture cannot
        /// be loaded or it has no format matching PICTURE_FORMAT_16_9; a null result drops the
        /// thumbnails field.
        /// </summary>
        private dynamic GetStoryThumbnail(AdminStoryElement story)
        {
            if (story.Picture != null)
            {
                var picture = AdminProcessHelper.AdminPictureP.GetAdminEntity(story.Picture.NetsportId, story.Language);
                if (picture != null)
                {
                    var thumb_16_9 = picture.Formats.FirstOrDefault(format => format.FormatId == PICTURE_FORMAT_16_9);

                    if (thumb_16_9 != null)
                    {
                        // Swaps the image host, then replaces every occurrence of the picture id
                        // in the path. Example: picture 4521 with format record 77 turns
                        // "…/4521.jpg" into "…/4521-77-2560-1440.jpg". A width query of 1920 is
                        // then appended.
                        string path = picture.OriginalFilePath.Replace("i.equinoxe.media.example", "i.media.example");
                        path = path.Replace(
                            picture.NetsportId.ToString(), string.Format("{0}-{1}-2560-1440",
                            picture.NetsportId, thumb_16_9.PictureFormatId)
                        );
                        path += "?w=1920";

                        // An ExpandoObject is used because "16_9" is not a valid C# member name
                        // for an anonymous type.
                        var thumbs = new ExpandoObject();
                        ((IDictionary<string, object>)thumbs)["16_9"] = new
                        {
                            path
                        };
                        return thumbs;
                    }
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Entry point for one video and language. The packshot paths are stored on the loaded
        /// entity before anything else, because the JSON builder reads them from there. The
        /// production flag is set before the try block, so a failure in that call skips the
        /// CompressionError handling below.
        /// </summary>
        public void AskEncodingProcessIAV(int videoId, AdminLanguage videoLanguage, AdminUserListable user, string packshotStart, string packshotEnd)
        {
            AdminVideoEntity video = AdminProcessHelper.AdminVideoP.GetAdminEntity(videoId, videoLanguage);
            video.PackshotEnd = packshotEnd;
            video.PackshotStart = packshotStart;
            Log.Debug("AdminVideoEncodingProcess.AskEncodingProcessIAV(AdminVideoEntity {0}, User {1})", video.NetsportId, user);

            // Setting the encoding production flag
            AdminFactoryHelper.AdminVideoF.UpdateVideoEncodingRequest(video.NetsportId, VideoEncodingRequest.InProgressInternal, null);

            // The stopwatch covers only the XML build and dispatch; its elapsed time is logged in
            // finally on both success and failure.
            var watch = Stopwatch.StartNew();
            try
            {
                XDocument encodingRequestXml = AdminFactoryHelper.AdminVideoEncodingF.BuildEncodingRequestXml(video);
                // Each quality flag missing from the request removes the template's encoding
                // elements for that profile: HD1080 keeps SEQ_PARTNER_HD, HD720 keeps SEQ_WEB_2_SD
                // and SD2 keeps SEQ_WEB_1_SD.
                if (!video.EncodingRequest.HasFlag(VideoEncodingRequest.HD1080))
                    encodingRequestXml.Descendants().Where(e => e.Name == "encoding" && e.HasAttributes && e.Attribute("profile").Value == "SEQ_PARTNER_HD").Remove();
                if (!video.EncodingRequest.HasFlag(VideoEncodingRequest.HD720))
                    encodingRequestXml.Descendants().Where(e => e.Name == "encoding" && e.HasAttributes && e.Attribute("profile").Value == "SEQ_WEB_2_SD").Remove();
                if (!video.EncodingRequest.HasFlag(VideoEncodingRequest.SD2))
                    encodingRequestXml.Descendants().Where(e => e.Name == "encoding" && e.HasAttributes && e.Attribute("profile").Value == "SEQ_WEB_1_SD").Remove();

                var xmlString = encodingRequestXml.ToString();
                // Characters that are invalid in file names are replaced with '-' before the name
                // is used as $(vid_name), e.g. "a/b" becomes "a-b".
                var invalidChars = Path.GetInvalidFileNameChars();
                string internalName = video.InternalName;
                foreach (var invalidChar in invalidChars)
                {
                    internalName = internalName.Replace(invalidChar, '-');
                }
                // Token order is harmless here: "$(output_path)" needs ")" right after "path", so
                // it never matches inside "$(output_path_without_geobloc)". $(now) uses local time
                // as yyyyMMdd, and the source-file token uses brace syntax ${...}.
                xmlString = xmlString.Replace("$(vid_id)", video.NetsportId.ToString())
                                     .Replace("$(lang_id)", ((int)video.Language).ToString())
                                     .Replace("$(vid_filename)", video.FileName)
                                     .Replace("$(output_path)", AdminFactoryHelper.AdminVideoEncodingF.BuildOutputPath(video))
                                     .Replace("$(output_path_without_geobloc)", AdminFactoryHelper.AdminVideoEncodingF.BuildOutputPathWithoutGeoblocking(video))
                                     .Replace("$(vid_name)", internalName)
                                     .Replace("$(now)", DateTime.Now.ToString("yyyyMMdd"))
                                     .Replace("${vid_sourcefile}", video.OriginalSourceFile);

                // Three outputs: S3 inflow (XML plus JSON) when both FTP and inflow settings are
                // on, FTP only when inflow is off, and a local folder when FTP is off.
                if (Settings.Default.UseFtpForVideoEncoding)
                {
                    if (Settings.Default.InflowEncoding)
                    {
                        // The upload name combines FileName with the source file's extension, e.g.
                        // "clip42" and "x.mov" give "clip42.mov". It is stored in the S3 metadata
                        // and as originalFilename in the JSON. The XML is uploaded first, so a
                        // failed JSON upload leaves the XML already in its folder.
                        var videoName = video.FileName + System.IO.Path.GetExtension(video.OriginalSourceFile);
                        var jsonStr = BuildJsonForAssetInflow(video, videoName);
                        CreateFileToS3(videoName, xmlString, string.Format("{0}.xml", video.NetsportId), Settings.Default.XmlFolder);
                        CreateFileToS3(videoName, jsonStr, string.Format("{0}.json", video.NetsportId), Settings.Default.JsonFolder);
                    }
                    else
                    {
                        WriteEncodingRequestToOutputViaFtp(xmlString, video.NetsportId);
                    }
                }
                else
                {
                    WriteEncodingRequestToOutput(xmlString, video.NetsportId);
                }
                // The status change is recorded under a fixed user object, not the user passed to
                // this method.
                AdminProcessHelper.AdminVideoP.UpdateVideoStatus(video.NetsportId, VideoStatus.CompressionAskedIAV, new AdminUserListable { InternalName = "dev", NetsportId = 128 });
            }
            catch (Exception ex)
            {
                // Any failure, including S3, FTP and file errors, is logged, marked as
                // CompressionError and written to the video log before being rethrown to the
                // caller.
                Log.Error(ex);
                AdminProcessHelper.AdminVideoP.UpdateVideoStatus(video.NetsportId, VideoStatus.CompressionError, new AdminUserListable { InternalName = "dev", NetsportId = 128 });
                AdminProcessHelper.AdminVideoP.InsertIntoVideoLog(new VideoLogEntry(video.NetsportId, "AdminBusiness", "ERROR creating XML file or accessing distant server"));
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminVideoEncodingProcess.AskEncodingProcessIAV - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and uploads it to the bucket. The folder is appended to the
        /// bucket name as "bucket/folder", the key is fileDestination and fileName is stored as
        /// object metadata.
        /// </summary>
        public void CreateFileToS3(string fileName, string xmlString, string fileDestination, string folderDestination)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(xmlString);
            using (MemoryStream memStream = new MemoryStream(100))
            {
                memStream.Write(bytes, 0, bytes.Length);

                try
                {
                    // Single throws unless exactly one region's lowercased system name equals the
                    // RegionS3 setting, so the setting must be in lowercase system-name form such
                    // as "eu-west-1". Like any upload error, that exception is wrapped by the
                    // catch below.
                    var region = Amazon.RegionEndpoint.EnumerableAllRegions.Single(s => s.SystemName.ToLower() == Properties.Settings.Default.RegionS3);
                    using (var fileTransferUtility = new Amazon.S3.Transfer.TransferUtility(Settings.Default.AccessKeyS3, Settings.Default.SecretKeyS3, region))
                    {
                        Amazon.S3.Transfer.TransferUtilityUploadRequest request = new Amazon.S3.Transfer.TransferUtilityUploadRequest();
                        request.Metadata.Add("fileName", fileName);
                        request.InputStream = memStream;
                        request.BucketName = string.Format("{0}/{1}", Settings.Default.BucketNameS3, folderDestination);
                        request.Key = fileDestination;
                        fileTransferUtility.Upload(request);
                    }
                }
                catch (Exception ex)
                {
                    // Any transfer error is wrapped with the original kept as the inner exception.
                    // The caller's catch block then turns it into the CompressionError status.
                    throw new Exception("S3 did not succeed to upload xml encoding", ex);
                }
            }
        }

        /// <summary>
        /// Writes the request as "&lt;vidId&gt;.xml" into the configured destination folder, adding
        /// a backslash only when the path lacks one. CreateText overwrites any existing file with
        /// the same name.
        /// </summary>
        private void WriteEncodingRequestToOutput(string xmlRequest, int vidId)
        {
            string outPath = AdminFactoryHelper.AdminVideoEncodingF.GetEncodingDestinationpath();

            string finalPath = string.Empty;
            if (outPath.EndsWith(@"\"))
                finalPath = string.Format(@"{0}{1}.xml", outPath, vidId);
            else
                finalPath = string.Format(@"{0}\{1}.xml", outPath, vidId);

            FileInfo xmlOutFile = new FileInfo(finalPath);
            Log.Info("Trying to write file {0}", finalPath);
            using (StreamWriter sw = xmlOutFile.CreateText())
            {
                sw.Write(xmlRequest);
            }
        }

        /// <summary>
        /// Writes the request to a temp file named "&lt;vidId&gt;.xml", uploads it via FtpHelper,
        /// then deletes the temp file in finally whether or not the upload succeeded.
        /// </summary>
        private void WriteEncodingRequestToOutputViaFtp(string xmlRequest, int vidId)
        {
            FtpHelper ftpHelper = new FtpHelper(Settings.Default.VideoFtpUrl, Settings.Default.VideoFtpLogin, Settings.Default.VideoFtpPassword);

            string tempPath = string.Empty;
            if (Settings.Default.VideoTempDirectory.EndsWith(@"\"))
                tempPath = string.Format(@"{0}{1}.xml", Settings.Default.VideoTempDirectory, vidId);
            else
                tempPath = string.Format(@"{0}\{1}.xml", Settings.Default.VideoTempDirectory, vidId);

            // The temp folder is created on demand so the first write cannot fail on a missing
            // directory.
            if (!System.IO.Directory.Exists(Settings.Default.VideoTempDirectory))
            {
                System.IO.Directory.CreateDirectory(Settings.Default.VideoTempDirectory);
            }

            FileInfo xmlTempFile = new FileInfo(tempPath);
            try
            {
                Log.Info("Trying to write file {0}", tempPath);
                using (StreamWriter sw = xmlTempFile.CreateText())
                {
                    sw.Write(xmlRequest);
                }
                Log.Info("Trying to upload file {0} to FTP {1}", tempPath, Settings.Default.VideoFtpUrl);
                ftpHelper.Upload(xmlTempFile);
            }
            finally
            {
                xmlTempFile.Delete();
            }
        }
    }
}
