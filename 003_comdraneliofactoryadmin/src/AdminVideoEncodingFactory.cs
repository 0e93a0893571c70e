using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.Properties;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.mail.library;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Builds what a video encoding needs from the encoding configuration file: the request sent
    /// to the encoder, the output paths of the encoded files, and the mails sent when it ends.
    /// </summary>
    public class AdminVideoEncodingFactory
    {
        /// <summary>
        /// Encoding request of a video: the video itself, the preprocess actions of its context,
        /// each encoding profile that matches the video with its partners, and the postprocess and
        /// log actions.
        /// </summary>
        public XDocument BuildEncodingRequestXml(AdminVideoEntity video)
        {
            AdminVideoEncodingConfigurationHelper config = AdminVideoEncodingConfigurationHelper.Instance;
            int? sportId = GetFirstAssociationId(video, AdminDataType.Sport);
            int? eventId = GetFirstAssociationId(video, AdminDataType.Event);

            var request = new XElement("encodingrequest",
                new XAttribute("videoid", video.NetsportId),
                new XAttribute("languageid", (int)video.Language),
                new XElement("source", video.OriginalSourceFile),
                new XElement("output", BuildOutputPath(video)),
                new XElement("outputwithoutgeoblocking", BuildOutputPathWithoutGeoblocking(video)));

            if (config.PreProcessActions != null)
                request.Add(new XElement("preprocess", MatchingPartners(config.PreProcessActions, sportId, eventId, video)));

            var profiles = new XElement("profiles");
            if (config.EncodingProfiles != null)
            {
                foreach (EncodingProfile profile in config.EncodingProfiles.Where(p => p.MatchVideo(video)))
                {
                    profiles.Add(new XElement("encoding",
                        new XAttribute("profile", profile.Name ?? string.Empty),
                        new XAttribute("formatid", profile.FormatId.HasValue ? profile.FormatId.Value : -1),
                        new XElement("output", profile.FormatId.HasValue ? BuildOutputFileName(video, profile.FormatId.Value, false) : string.Empty),
                        profile.CommonPrePartners,
                        MatchingPartners(profile.Partners, sportId, eventId, video),
                        profile.CommonPostPartners));
                }
            }
            request.Add(profiles);

            if (config.PostProcessActions != null)
                request.Add(new XElement(config.PostProcessActions));
            if (config.LogAction != null)
                request.Add(new XElement(config.LogAction));

            return new XDocument(request);
        }

        /// <summary>
        /// Folder of the encoded files of a video, below its geoblocking folder:
        /// "{geoblocking}/{yyyy}/{MM}/{dd}/{videoid}/".
        /// </summary>
        public string BuildOutputPath(AdminVideoEntity video)
        {
            string geoBlocking = string.IsNullOrEmpty(video.GeoBlockingFolder) ? string.Empty : video.GeoBlockingFolder.Trim('/') + "/";
            return geoBlocking + BuildOutputPathWithoutGeoblocking(video);
        }

        /// <summary>
        /// Folder of the encoded files of a video, without the geoblocking folder:
        /// "{yyyy}/{MM}/{dd}/{videoid}/", dated by the start of the video's storage.
        /// </summary>
        public string BuildOutputPathWithoutGeoblocking(AdminVideoEntity video)
        {
            return string.Format("{0:yyyy}/{0:MM}/{0:dd}/{1}/", video.StorageBeginDate, video.NetsportId);
        }

        /// <summary>
        /// Relative path of the file of one format: the output folder (with or without the
        /// geoblocking folder), then "{videoid}_{formatid}.{extension}", the extension being that of
        /// the encoding profile of the format ("mp4" when none gives one).
        /// </summary>
        public string BuildOutputFileName(AdminVideoEntity video, int formatId, bool withoutGeoblocking)
        {
            string extension = null;
            List<EncodingProfile> profiles = AdminVideoEncodingConfigurationHelper.Instance.EncodingProfiles;
            if (profiles != null)
            {
                EncodingProfile profile = profiles.FirstOrDefault(p => p.FormatId == formatId && !string.IsNullOrEmpty(p.Extension));
                if (profile != null)
                    extension = profile.Extension;
            }
            string folder = withoutGeoblocking ? BuildOutputPathWithoutGeoblocking(video) : BuildOutputPath(video);
            return string.Format("{0}{1}_{2}.{3}", folder, video.NetsportId, formatId, (extension ?? "mp4").TrimStart('.'));
        }

        /// <summary>
        /// Folder where the encoding requests are written for the encoder.
        /// </summary>
        public string GetEncodingDestinationpath()
        {
            return Settings.Default.EncodingRequestsPath;
        }

        /// <summary>
        /// The url with its geoblocking folder (its first path segment) replaced by the given
        /// folder: ("fr", "/all/2024/01/02/12/12_77.mp4") gives "/fr/2024/01/02/12/12_77.mp4".
        /// Null when the url is empty.
        /// </summary>
        public string UpdateGeoBlockingFolder(string geoBlockingFolder, string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;

            bool rooted = url.StartsWith("/");
            string path = url.TrimStart('/');
            int slash = path.IndexOf('/');
            string rest = slash >= 0 ? path.Substring(slash + 1) : path;
            string folder = string.IsNullOrEmpty(geoBlockingFolder) ? string.Empty : geoBlockingFolder.Trim('/') + "/";
            return (rooted ? "/" : string.Empty) + folder + rest;
        }

        /// <summary>
        /// Tells the journalists of the video's language that its encoding has ended (only the
        /// always-notified addresses when the video does not ask for the journalists).
        /// </summary>
        public void SendMails(AdminVideoEntity video, AdminVodGroupEntity group)
        {
            SendMail(video, group, "Video encoded: ");
        }

        /// <summary>
        /// Tells the journalists of the video's language that its Avid export has ended.
        /// </summary>
        public void SendAvidMails(AdminVideoEntity video, AdminVodGroupEntity group)
        {
            SendMail(video, group, "Avid video exported: ");
        }

        private void SendMail(AdminVideoEntity video, AdminVodGroupEntity group, string subjectPrefix)
        {
            Dictionary<int, EmailProfile> profiles = AdminVideoEncodingConfigurationHelper.Instance.EmailProfiles;
            EmailProfile profile;
            if (profiles == null || !profiles.TryGetValue((int)video.Language, out profile))
            {
                Log.Warn("No email profile for language {0}: no mail sent for video {1}", video.Language, video.NetsportId);
                return;
            }

            MailMessage message = profile.BuildMailMessage(video.NotifyJournalistsOnEncodingEnded);
            if (message.To.Count == 0)
                return;

            message.Subject = subjectPrefix + video.LocalizedName;
            message.BodyText = string.Format("Video {0} ({1}){2} is ready: {3}", video.NetsportId, video.LocalizedName,
                group != null ? " of group " + group.LocalizedName : string.Empty, BuildOutputPath(video));
            message.Send(AdminVideoEncodingConfigurationHelper.Instance.DistributorUri);
        }

        private static IEnumerable<XElement> MatchingPartners(IEnumerable<ContextPartner> partners, int? sportId, int? eventId, AdminVideoEntity video)
        {
            if (partners == null)
                return Enumerable.Empty<XElement>();
            return partners
                .Where(p => p.MatchContext(sportId, eventId, null, video.Language, video.EncodingType) && p.InnerXml != null)
                .SelectMany(p => p.InnerXml);
        }

        private static int? GetFirstAssociationId(AdminVideoEntity video, AdminDataType dataType)
        {
            if (video.Associations == null)
                return null;
            IBaseAdminAssociationInfo association = video.Associations.FirstOrDefault(a => a.Entity.DataType == dataType);
            return association != null ? association.Entity.NetsportId : (int?)null;
        }
    }
}
