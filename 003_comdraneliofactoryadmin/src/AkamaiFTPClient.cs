/*
 * Moves a media file inside an FTP upload area, below a fixed base path, by issuing an FTP rename.
 * Before renaming, it asks the server to create the target's parent directory. It also asks the
 * video encoding factory to update the geoblocking folder, which returns the file's current path,
 * used as the rename source. FTP errors during the rename are logged and reported as false instead
 * of thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Policy;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.factory.admin
{
    public static class AkamaiFTPClient
    {
        #region Constants

        private const string AKAMAI_FTP_URL      = "ftp://media.upload.akamai.example/";
        private const string AKAMAI_FTP_BASEPATH = "00000/mp4";
        private const string AKAMAI_FTP_USERNAME = "FTP_USERNAME";
        private const string AKAMAI_FTP_PASSWORD = "FTP_PASSWORD";

        private const string PARENT_FOLDER       = "../";

        #endregion

        public static bool MoveFile(string oldGeoblockingFolder, string newPath)
        {
            // newPath must contain '/', since the parent directory is taken as everything before
            // its last '/'; with none, String.Remove throws.
            Log.Info("AkamaiFTPClient.MoveFile(string oldGeoblockingFolder {0}, string newPath {1})", oldGeoblockingFolder, newPath);

            // If the new path does not exist, we must create it
            CheckDirectoryExist(newPath.Remove(newPath.LastIndexOf(Path.AltDirectorySeparatorChar)));

            var oldPath = AdminFactoryHelper.AdminVideoEncodingF.UpdateGeoBlockingFolder(oldGeoblockingFolder, newPath);

            try
            {
                var request = (FtpWebRequest) WebRequest.Create(AKAMAI_FTP_URL + AKAMAI_FTP_BASEPATH + oldPath);
                request.Credentials = new NetworkCredential(AKAMAI_FTP_USERNAME, AKAMAI_FTP_PASSWORD);
                request.Method = WebRequestMethods.Ftp.Rename;
                // The rename target is written relative to the source directory: one '../' for
                // each '/' in newPath beyond the first, then newPath itself. For example,
                // "/geo/fr/clip.mp4" has three '/', giving "../../" in front of it.
                request.RenameTo = (string.Join("", Enumerable.Repeat(PARENT_FOLDER, newPath.Count(s => s == Path.AltDirectorySeparatorChar) - 1))) + newPath;

                using (var resp = request.GetResponse())
                {
                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                Log.Warn("AkamaiFTPClient.MoveFile(string oldGeoblockingFolder {0}, string newPath {1})", ex, oldGeoblockingFolder, newPath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends MakeDirectory for the path. It returns false when the request succeeds and true
        /// when it fails with a WebException, for example because the directory already exists.
        /// Other exceptions propagate.
        /// </summary>
        public static bool CheckDirectoryExist(string newPath)
        {
            try
            {
                var request = (FtpWebRequest) WebRequest.Create(AKAMAI_FTP_URL + AKAMAI_FTP_BASEPATH + newPath);
                request.Credentials = new NetworkCredential(AKAMAI_FTP_USERNAME, AKAMAI_FTP_PASSWORD);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;

                using (var resp = request.GetResponse())
                {
                    resp.Close();
                }
            }
            catch (WebException)
            {
                return true;
            }

            return false;
        }
    }
}
