using System;
using System.IO;
using System.Net;

using com.dranelio.logging;

namespace com.dranelio.process.admin.utils
{
    /// <summary>
    /// Uploads files to one FTP folder (the video encoders' drop folder) with the given login.
    /// </summary>
    public class FtpHelper
    {
        private readonly string url;
        private readonly string login;
        private readonly string password;

        /// <summary>
        /// Initializes a FtpHelper on a folder url such as "ftp://host/folder/"
        /// </summary>
        public FtpHelper(string url, string login, string password)
        {
            this.url = url;
            this.login = login;
            this.password = password;
        }

        /// <summary>
        /// Uploads the file into the folder under its own name, replacing a file of that name.
        /// Any transfer error is thrown to the caller.
        /// </summary>
        public void Upload(FileInfo file)
        {
            var target = new Uri(url.EndsWith("/") ? url + file.Name : url + "/" + file.Name);
            Log.Debug("FtpHelper.Upload({0} -> {1})", file.FullName, target);

            var request = (FtpWebRequest)WebRequest.Create(target);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(login, password);
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            request.ContentLength = file.Length;

            using (var source = file.OpenRead())
            using (var destination = request.GetRequestStream())
            {
                source.CopyTo(destination);
            }
            using (var response = (FtpWebResponse)request.GetResponse())
            {
                Log.Debug("FtpHelper.Upload - {0} {1}", response.StatusCode, response.StatusDescription);
            }
        }
    }
}
