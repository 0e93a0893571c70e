using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace com.dranelio.toolkit.wpf.helper
{
    /// <summary>
    /// Turns a path on a mapped network drive (Z:\dir\file) into its UNC form
    /// (\\server\share\dir\file), so that it stays valid for other users and machines.
    /// </summary>
    public static class UncPathingHelper
    {
        private const int NO_ERROR = 0;
        private const int ERROR_MORE_DATA = 234;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// The UNC form of the path, or the path unchanged when it is already UNC, relative, or on
        /// a drive that is not a network connection.
        /// </summary>
        public static string GetUNCPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith(@"\\") || path.Length < 2 || path[1] != ':')
                return path;

            string drive = path.Substring(0, 2);
            string remote;
            try
            {
                int length = 512;
                StringBuilder buffer = new StringBuilder(length);
                int result = WNetGetConnection(drive, buffer, ref length);
                if (result == ERROR_MORE_DATA)
                {
                    buffer = new StringBuilder(length);
                    result = WNetGetConnection(drive, buffer, ref length);
                }
                if (result != NO_ERROR)
                    return path;
                remote = buffer.ToString();
            }
            catch (DllNotFoundException)
            {
                return path;
            }
            catch (EntryPointNotFoundException)
            {
                return path;
            }

            return Path.Combine(remote.TrimEnd('\\') + @"\", path.Substring(2).TrimStart('\\'));
        }
    }
}
