/*
 * Runs a single in-process mail queue exposed over .NET remoting. One eagerly built instance
 * resolves its TCP port and SMTP URI from application settings. Start launches one background
 * worker and registers a TCP channel that hosts DistributorManagerImpl as a singleton service, and
 * Stop shuts both down. Jobs enter through AddJob, are queued under _syncJobs and signalled
 * through _waitForWork, and the worker takes them one at a time in arrival order and runs
 * MailJob.Process. Start must come before Stop, because Stop joins the thread and unregisters the
 * channel that Start created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Configuration;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using com.dranelio.logging;
using com.dranelio.mail.library;
using com.dranelio.mail.shared;
using com.dranelio.mail.distributor.Properties;


namespace com.dranelio.mail.distributor
{
    public class Distributor
    {
        private Thread _masterThread;
        private TcpChannel _channel;

        private int _port;
        private Uri _smtpUri;

        /// <summary>
        /// Static initializers run in textual order, so this constructor call happens while
        /// _listJob and the wait handles are still null; Initialize guards its queue count for that
        /// reason and logs 0 on this first run.
        /// </summary>
        private static Distributor _distributor = new Distributor();

        /// <summary>
        /// Pending jobs in arrival order, shared between remote callers and the worker; every
        /// access goes through a lock on _syncJobs.
        /// </summary>
        private static Queue<MailJob> _listJob = new Queue<MailJob>();
        private static readonly object _syncJobs = new object();

        /// <summary>
        /// Auto-reset wake-up for the worker; several Set calls before one wait collapse into a
        /// single wake, which is enough because the worker drains the queue on every pass.
        /// </summary>
        private static AutoResetEvent _waitForWork = new AutoResetEvent(false);
        /// <summary>
        /// Stays signalled once set; the worker checks it with a zero timeout only after waking to
        /// an empty queue.
        /// </summary>
        private static ManualResetEvent _stop = new ManualResetEvent(false);
        /// <summary>
        /// Written by the worker thread and read by Stop on another thread, only to decide whether
        /// to log that a job is still in progress.
        /// </summary>
        private volatile bool _processing;

        private static readonly string _mailer = $"Dranelio/Distributor-{Assembly.GetExecutingAssembly().GetName().Version.ToString(2)}";

        public static string ServiceName
        {
            get { return Settings.Default.ServiceName; }
        }

        public static string ServiceDescription
        {
            get { return Settings.Default.ServiceDescription; }
        }

        internal Uri SmtpUri
        {
            get { return _smtpUri; }
        }

        internal string Mailer
        {
            get { return _mailer; }
        }

        //----------------------------------------------------------------------
        private Distributor()
        {
            Initialize();
        }
        //----------------------------------------------------------------------
        private void Initialize()
        {
            // The settings default applies unless the DistributorPort app setting is present.
            _port = Settings.Default.DefaultPort;
            string portKey = ConfigurationManager.AppSettings["DistributorPort"];
            if (!string.IsNullOrEmpty(portKey))
            {
                Int32.TryParse(portKey, out _port);
            }

            _smtpUri = Settings.Default.DefaultSmtpUri;
            string uriKey = ConfigurationManager.AppSettings["SmtpUri"];
            // Only an absolute URI replaces the default; a relative or malformed value is ignored
            // and the settings URI stays.
            if (!string.IsNullOrEmpty(uriKey))
            {
                Uri parsedUri;
                if (Uri.TryCreate(uriKey, UriKind.Absolute, out parsedUri)) { _smtpUri = parsedUri; }
            }

            Log.Debug(string.Format(Resources.Distributor_ListenPort, _listJob == null ? 0 : _listJob.Count, _port));
            Log.Debug(string.Format(Resources.Distributor_SmtpUri, _smtpUri.ToString()));
        }




        //----------------------------------------------------------------------
        private void MonitorJob()
        {
            // Stop is honoured only when a wake finds the queue empty, so jobs already queued when
            // Stop is called all run first. For example, with two jobs pending, the worker
            // processes both, then WaitOne returns at once because Stop's Set left the event
            // signalled, and the stop check breaks the loop.
            while (true)
            {
                // ready for a new job
                _processing = false;

                MailJob job = null;
                lock (_syncJobs)
                {
                    if (_listJob.Count > 0)
                    {
                        job = _listJob.Dequeue();
                    }
                }

                if (job != null)
                {
                    Log.Debug(string.Format(Resources.Distributor_ProcessingJob, job.Name, job.RecipientsCount));
                    _processing = true;
                    job.Process();
                }
                else
                {
                    // A wake with an empty queue and no stop request, such as one from a Set whose
                    // job was already dequeued, just loops back and waits again.
                    _waitForWork.WaitOne();
                    if (_stop.WaitOne(0, false)) { break; }
                }
            }
            Log.Info(Resources.Distributor_StopRequested);
        }

        //------------------------------------------------
        private void AddMailJob(MailJob job)
        {
            lock (_syncJobs)
            {
                _listJob.Enqueue(job);
                Log.Info(string.Format(Resources.Distributor_JobAdded, job.Name, job.RecipientsCount));

            }
            // Signalled after the lock is released; if the worker is busy, the signal stays
            // pending and makes its next wait return immediately.
            _waitForWork.Set();
        }

        //----------------------------------------------------------------------
        public void Start()
        {
            Log.Info("----------------------------------");
            Log.Info(string.Format(Resources.Distributor_ServiceStarting, Settings.Default.ServiceName));

            Log.Info(_mailer);

            // Repeats the port and URI resolution done at construction, now with the queue
            // initialized, before the channel is bound to _port.
            Initialize();

            //----- launching master thread
            Log.Info(Resources.Distributor_WorkerStarting);
            _masterThread = new Thread(MonitorJob);
            // As a background thread it does not by itself keep the process alive; Stop joins it
            // explicitly.
            _masterThread.IsBackground = true;
            _masterThread.Start();
            Log.Info(Resources.Distributor_WorkerStarted);

            //----- configuring remoting
            Log.Info(string.Format(Resources.Distributor_ChannelRegistering, _port));
            _channel = new TcpChannel(_port);

            ChannelServices.RegisterChannel(_channel, false);
            RemotingConfiguration.Configure(null, false);
            // Singleton mode makes one server-side DistributorManagerImpl instance answer every
            // remote call at MailConstants.DistributorUri.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(DistributorManagerImpl), MailConstants.DistributorUri, WellKnownObjectMode.Singleton);

            Log.Info(string.Format(Resources.Distributor_ChannelRegistered, _port, String.Format(MailConstants.DistributorUrlFormat, Dns.GetHostName(), _port, MailConstants.DistributorUri)));
            Log.Info(string.Format(Resources.Distributor_ServiceStarted, Settings.Default.ServiceName));
            Log.Info("----------------------------------");
        }



        //----------------------------------------------------------------------
        public void Stop()
        {
            Log.Info(string.Format(Resources.Distributor_ServiceStopping, Settings.Default.ServiceName));
            if (_processing) { Log.Info(Resources.Distributor_WaitingJobProcessEnd); }
            // The stop flag is set before the wake so that the worker, once woken to an empty
            // queue, sees the request; Join then blocks until the current and queued jobs finish.
            _stop.Set();
            _waitForWork.Set();
            _masterThread.Join();


            Log.Info(string.Format(Resources.Distributor_ChannelUnregistering, _port));
            // The channel is torn down only after the worker thread has ended.
            ChannelServices.UnregisterChannel(_channel);
            _channel.StopListening(null);
            Log.Info(Resources.Distributor_ChannelUnregistered);
            Log.Info(string.Format(Resources.Distributor_ServiceStopped, Settings.Default.ServiceName));
        }

        //----------------------------------------------------------------------
        public void AddJob(AbstractMailMessage mail)
        {
            // Passes an empty array rather than null, so MailJob receives zero options.
            AddJob(mail, new SendOption[0]);
        }

        //----------------------------------------------------------------------
        public void AddJob(AbstractMailMessage mail, SendOption[] Options)
        {
            MailJob job = new MailJob(mail, Options);
            AddMailJob(job);
        }

        //----------------------------------------------------------------------
        public static Distributor GetInstance()
        {
            // Returns the instance built by the static initializer; no lazy creation or locking
            // happens here.
            return _distributor;
        }
    }
}
