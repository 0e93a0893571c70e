using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using com.dranelio.logging;
using com.dranelio.toolkit.wpf.exception;

namespace com.dranelio.toolkit.wpf.bug
{
    /// <summary>
    /// Report of an exception shown to the user: sent by mail to the support address (appSettings
    /// "BugReport.MailTo", through the SMTP server of system.net/mailSettings), or saved as a
    /// text file (in appSettings "BugReport.Folder", by default the user's local application data).
    /// </summary>
    public class BugReport
    {
        private readonly IFriendlyException _exception;
        private readonly DateTime _date;

        /// <summary>Raised when a mail started by Send has gone or failed; UserState is this report.</summary>
        public event AsyncCompletedEventHandler SendCompleted;

        public BugReport(IFriendlyException exception)
        {
            _exception = exception;
            _date = DateTime.Now;
        }

        /// <summary>
        /// Starts sending the report; false when it cannot be sent (no recipient or SMTP server
        /// set, or the mail could not be started), in which case SendCompleted is not raised.
        /// </summary>
        public bool Send()
        {
            string to = ConfigurationManager.AppSettings["BugReport.MailTo"];
            if (string.IsNullOrEmpty(to))
                return false;

            SmtpClient client = null;
            MailMessage message = null;
            try
            {
                client = new SmtpClient();
                if (string.IsNullOrEmpty(client.Host))
                {
                    client.Dispose();
                    return false;
                }

                message = new MailMessage();
                if (message.From == null)
                    message.From = new MailAddress(to);
                message.To.Add(to);
                message.Subject = "[Bug report] " + (_exception != null ? _exception.Title : string.Empty);
                message.Body = BuildText();

                client.SendCompleted += (s, e) =>
                {
                    message.Dispose();
                    client.Dispose();
                    OnSendCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, this));
                };
                client.SendAsync(message, this);
                return true;
            }
            catch (Exception e)
            {
                Log.Warn("Bug report not sent", e);
                if (message != null)
                    message.Dispose();
                if (client != null)
                    client.Dispose();
                return false;
            }
        }

        /// <summary>Writes the report to a file and returns its path.</summary>
        public string Save()
        {
            string folder = ConfigurationManager.AppSettings["BugReport.Folder"];
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dranelio", "BugReports");

            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "BugReport_" + _date.ToString("yyyyMMdd_HHmmss_fff") + ".txt");
            File.WriteAllText(path, BuildText(), Encoding.UTF8);
            Log.Info("Bug report saved in {0}", path);
            return path;
        }

        protected virtual void OnSendCompleted(AsyncCompletedEventArgs e)
        {
            AsyncCompletedEventHandler handler = SendCompleted;
            if (handler != null)
                handler(this, e);
        }

        private string BuildText()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            StringBuilder text = new StringBuilder();
            text.AppendLine("Date: " + _date.ToString("yyyy-MM-dd HH:mm:ss"));
            text.AppendLine("User: " + Environment.UserDomainName + "\\" + Environment.UserName);
            text.AppendLine("Machine: " + Environment.MachineName);
            if (entry != null)
                text.AppendLine("Application: " + entry.GetName().Name + " " + entry.GetName().Version);
            if (_exception != null)
            {
                text.AppendLine("Title: " + _exception.Title);
                text.AppendLine("Message: " + _exception.FriendlyMessage);
                text.AppendLine();
                text.AppendLine(_exception.DetailedMessage);
            }
            return text.ToString();
        }
    }
}
