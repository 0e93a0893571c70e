using System;
using System.Collections.Generic;
using System.Threading;

using com.dranelio.logging;
using com.dranelio.mail.distributor.plugins;
using com.dranelio.mail.shared;

using Properties = com.dranelio.mail.distributor.Properties;

namespace com.dranelio.mail.distributor
{
    /// <summary>
    /// Email job that be treated by distributor
    /// </summary>
    public class MailJob
    {
        #region Properties

        private AbstractMailMessage _message;
        private List<AbstractMailAddress> _bulkRecicipients = new List<AbstractMailAddress>();
        private List<AbstractPlugin> _plugins = new List<AbstractPlugin>();
        private bool _bulk = true;

        internal string Name { get { return _message.Subject; } }
        internal int RecipientsCount { get { return _message.To.Count + _message.Cc.Count + _message.Bcc.Count; } }

        #endregion

        #region Instanciation

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mail">Message to process</param>
        /// <param name="options">Processing options</param>
        public MailJob(AbstractMailMessage mail, SendOption[] Options)
        {
            _message = mail;
            // Bulk mode is on only when the options contain SendOption.Broadcast; any other set, even
            // an empty one, sends one message to all recipients.
            _bulk = (Array.IndexOf(Options, SendOption.Broadcast) >= 0);
 
            foreach (SendOption option in Options)
            {
                // Broadcast selects the send mode and never maps to a plugin, so it is skipped here to
                // avoid a spurious missing-plugin warning.
                if (option != SendOption.Broadcast)
                {
                    AbstractPlugin plugin = PluginsFactory.GetPlugin(option);
                    if (plugin != null)
                    {
                        _plugins.Add(plugin);
                    }
                    else
                    {
                        // An option with no plugin is logged and dropped; the job still runs
                        // without that transformation.
                        Log.Warn(string.Format(Properties.Resources.MailJob_NoMatchingPlugin, option));
                    }
                }
            }

            // display information about job
            string optionslist = string.Empty;
            // Builds a comma list for the log, for example "Broadcast, X" from two options.
            foreach (SendOption so in Options)
            {
                if (optionslist.Length > 0) optionslist += ", ";
                optionslist+=so.ToString();
            }
            Log.Info(string.Format(Properties.Resources.MailJob_JobCreated, mail.Subject, RecipientsCount, optionslist));
        }
        #endregion

        #region Processing

        /// <summary>
        /// Process one mail (bulk mode)
        /// </summary>
        private void ProcessBulk()
        {
            if (!_bulk) return;

            Log.Info(string.Format(Properties.Resources.MailJob_BulkProcessing, Name));

            /* for interval between 2 sent */
            AutoResetEvent waitHandle = new AutoResetEvent(false);
            TimerCallback callback = new TimerCallback(timeElapsed);
            int gap = Properties.Settings.Default.MailJobSendGap;
            // The timer signals the handle every gap milliseconds, so each send, failed or not,
            // waits for the next tick before going on.
            Timer timeWithoutEmail = new Timer(callback, waitHandle, gap, gap);

            // add mailer from config
            _message.Mailer = Distributor.GetInstance().Mailer;

            // backup recicipients cause need to be modified an needed at end.   
            _bulkRecicipients.AddRange(_message.To);
            // Recipients are copied out before the lists are cleared, because each clone must
            // carry exactly one address in To and none in Cc or Bcc.
            _bulkRecicipients.AddRange(_message.Cc);
            _bulkRecicipients.AddRange(_message.Bcc);

            // empty all recicipients
            _message.To.Clear();
            _message.Cc.Clear();
            _message.Bcc.Clear();

            // how many correct recicipients ?
            int correctRecicipientsCount = _bulkRecicipients.Count;

            // foreach recipient
            foreach (AbstractMailAddress recicipient in _bulkRecicipients)
            {
                // clone original message
                AbstractMailMessage clone = _message.Clone() as AbstractMailMessage;
                // add recicipient
                clone.To.Add(recicipient);

                // implement transformation plugin process
                foreach (AbstractPlugin plugin in _plugins)
                {
                    // Only EachMail plugins run per clone; Global plugins already ran once on the
                    // shared message in Process.
                    if (plugin.ProcessMode == PluginMode.EachMail)
                    {
                        Log.Debug(string.Format(Properties.Resources.MailJob_TransformMessage, plugin.GetType().Name));
                        clone = plugin.Transform(clone);
                    }
                }

                // three tries by default
                int maximumTries = 3;
                int configuredTries;
                // The resource value overrides the default of three only when it parses as an
                // integer; zero or less means no send is attempted and the recipient is still
                // counted as correct.
                if (int.TryParse(Properties.Resources.Distributor_TryCount, out configuredTries))
                    maximumTries = configuredTries;
                for (int tryCount = 1; tryCount <= maximumTries; tryCount++)
                {
                    try
                    {
                        if (tryCount > 1)
                        {
                            Log.Debug(string.Format("Sending message «{0}» to {1} (try = {2})", _message.Subject, recicipient, tryCount));
                        }
                        // send email
                        clone.Send(Distributor.GetInstance().SmtpUri);
                        // waiting for sent
                        waitHandle.WaitOne();
                        // Reached only after the timer has fired, so the spacing between sends is
                        // never shorter than one gap.
                        Log.Debug(Properties.Resources.MailJob_TimerElapsed);
                        // A successful send leaves the retry loop; a failure falls through to the
                        // next try after the same timer wait.
                        break;
                    }
                    catch (Exception e)
                    {
                        // last try
                        if (tryCount >= maximumTries)
                        {
                            // correct recicipients count
                            correctRecicipientsCount--;
                        }
                        // show error
                        Log.Error(string.Format(Properties.Resources.MailJob_SendError, _message.Subject, recicipient, tryCount), e);
                        // waiting for sent
                        waitHandle.WaitOne();
                    }
                }

            }

            // show in log the result
            Log.Info(string.Format(Properties.Resources.MailJob_SendSuccess, correctRecicipientsCount));

            // stop timer
            timeWithoutEmail.Dispose();
        }
        /// <summary>
        /// Process one mail (classic mode)
        /// </summary>
        private void ProcessClassic()
        {
            if (_bulk) return;

            Log.Info(string.Format(Properties.Resources.MailJob_ClassicProcess, Name));

            // send email
            _message.Send(Distributor.GetInstance().SmtpUri);
        }

        /// <summary>
        /// Email processing
        /// </summary>
        public void Process()
        {
            Log.Info(string.Format(Properties.Resources.MailJob_ProcessStarting, Name));
            DateTime start = DateTime.Now;
            try
            {
                // process transformation plugin by job
                foreach (AbstractPlugin plugin in _plugins)
                {
                    if (plugin.ProcessMode == PluginMode.Global)
                    {
                        // follow info
                        Log.Info(string.Format(Properties.Resources.MailJob_TransformMessage, plugin.GetType().Name));

                        // process
                        _message = plugin.Transform(_message);
                    }
                }

                // Counted before bulk processing clears the recipient lists, so the end log
                // reports the original total rather than zero.
                int emailCount = RecipientsCount;

                if (_bulk)
                    ProcessBulk();
                else
                    ProcessClassic();

                TimeSpan duration = DateTime.Now - start;
                Log.Info(string.Format(Properties.Resources.MailJob_ProcessEnd, Name, emailCount, duration));
            }
            catch (Exception e)
            {
                // Any failure in plugins or sending is logged and swallowed, so one bad job does
                // not stop the caller.
                Log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Timer callback; setting the auto-reset event releases exactly one waiting send.
        /// </summary>
        private void timeElapsed(object stateInfo)
        {
            AutoResetEvent autoEvent = (AutoResetEvent)stateInfo;
            autoEvent.Set();
        }

        #endregion
    }
}
