/*
 * Builds two observable lists for admin screens: video entries fetched from a service client and
 * mapped into AdminAvidVideo objects, and names listed from an FTP directory using connection
 * values from application settings. The two methods share no state and can be called in any order.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.Properties;
using com.dranelio.toolkit;
using System;
using System.Collections.ObjectModel;
using com.dranelio.factory.admin.AvidOnVipService;

namespace com.dranelio.factory.admin
{
    public class AdminAvidFactory
    {
        public ObservableCollection<AdminAvidVideo> GetVideos()
        {
            ObservableCollection<AdminAvidVideo> videos = new ObservableCollection<AdminAvidVideo>();

            // Declared outside the try so the finally block can close it; if the constructor
            // throws, it stays null and Close is skipped.
            AvidOnVipServiceClient client = null;
            try
            {
                client = new AvidOnVipServiceClient();
                GetOnVipFolderContentResponse response = client.GetOnVipFolderContent();
                // A null or empty Error means success; any other text aborts with an exception and
                // returns no partial list.
                if(string.IsNullOrEmpty(response.Error))
                {
                    foreach(AvidItem item in response.Items)
                    {
                        // Duration becomes total seconds as a double, so 1 minute 30 seconds is
                        // stored as 90.
                        videos.Add(new AdminAvidVideo {DisplayName = item.DisplayName, FtpPath = item.FtpPath, Duration = item.Duration.TotalSeconds, ModifiedBy = item.ModifiedBy, ModifiedDate = item.ModifiedDate});
                    }
                }
                else
                {
                    throw new ApplicationException("Problem with AVID service : " + response.Error);
                }
            }
            finally
            {
                if (client != null)
                    client.Close();
            }

            return videos;
        }

        public ObservableCollection<string> GetMediaflowVideos()
        {
            ObservableCollection<string> folders = new ObservableCollection<string>();
            FtpHelper ftp = new FtpHelper(Settings.Default.MediaflowFtpUrl, Settings.Default.MediaflowFtpUser, Settings.Default.MediaflowFtpPassword);
            string[] directories = ftp.GetDirectoryFiles();
            // A null listing yields an empty collection rather than an error.
            if (directories != null) foreach (string dir in directories) folders.Add(dir);

            return folders;
        }
    }
}
