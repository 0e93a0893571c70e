using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using com.dranelio.logging;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// One FTP folder reached with the given login: lists its entries and uploads files into it.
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
        /// The names of the folder's entries (files and folders), as the server lists them.
        /// Any transfer error is thrown to the caller.
        /// </summary>
        public string[] GetDirectoryFiles()
        {
            FtpWebRequest request = CreateRequest(new Uri(url), WebRequestMethods.Ftp.ListDirectory);
            List<string> names = new List<string>();
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0) names.Add(line);
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Uploads the file into the folder under its own name, replacing a file of that name.
        /// Any transfer error is thrown to the caller.
        /// </summary>
        public void Upload(FileInfo file)
        {
            Uri target = new Uri(url.EndsWith("/") ? url + file.Name : url + "/" + file.Name);
            Log.Debug("FtpHelper.Upload({0} -> {1})", file.FullName, target);

            FtpWebRequest request = CreateRequest(target, WebRequestMethods.Ftp.UploadFile);
            request.ContentLength = file.Length;
            using (Stream source = file.OpenRead())
            using (Stream destination = request.GetRequestStream())
            {
                source.CopyTo(destination);
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                Log.Debug("FtpHelper.Upload - {0} {1}", response.StatusCode, response.StatusDescription);
            }
        }

        private FtpWebRequest CreateRequest(Uri target, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
            request.Method = method;
            request.Credentials = new NetworkCredential(login, password);
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            return request;
        }
    }
}
