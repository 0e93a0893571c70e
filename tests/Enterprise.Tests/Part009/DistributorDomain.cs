/*
 * Hosts the mail distributor in a separate application domain with its own appSettings. It exposes
 * a DistributorHost proxy that can start and stop the distributor, run a job directly and read the
 * trace log collected inside that domain. Dispose unloads the domain and then deletes the
 * configuration file it generated.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using com.dranelio.mail.distributor;
using com.dranelio.mail.library;
using com.dranelio.mail.shared;

namespace Enterprise.Tests.Part009
{
    /// <summary>
    /// Runs the distributor in its own application domain, whose configuration file gives the
    /// remoting port and the SMTP URI (the distributor reads both from appSettings), and collects
    /// its log.
    /// </summary>
    public sealed class DistributorDomain : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly string _config;

        public DistributorDomain(int smtpPort, string smtpUri = null)
        {
            // FreePort binds a system-chosen port and releases it right away, so the distributor
            // can bind the same number.
            Port = FreePort();
            _config = Path.Combine(Path.GetTempPath(), "distributor-" + Guid.NewGuid().ToString("N") + ".config");
            // {0} receives the remoting port and {1} the SMTP URI. A smtpUri argument replaces the
            // default, which is a loopback smtp URI built from smtpPort.
            File.WriteAllText(_config, string.Format(
                "<configuration><appSettings><add key=\"DistributorPort\" value=\"{0}\" />" +
                "<add key=\"SmtpUri\" value=\"{1}\" /></appSettings></configuration>", Port, smtpUri ?? "smtp://127.0.0.1:" + smtpPort));
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _config };
            _domain = AppDomain.CreateDomain("distributor-" + Port, null, setup);
            // DistributorHost derives from MarshalByRefObject, so Host is a proxy and every call
            // on it runs inside the new domain.
            Host = (DistributorHost) _domain.CreateInstanceAndUnwrap(typeof(DistributorHost).Assembly.FullName, typeof(DistributorHost).FullName);
        }

        public int Port { get; }
        public DistributorHost Host { get; }

        public Uri DistributorUrl
        {
            // The URL is built from the shared format with the loopback host, the chosen port and
            // the distributor's path constant.
            get { return new Uri(string.Format(MailConstants.DistributorUrlFormat, "127.0.0.1", Port, MailConstants.DistributorUri)); }
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The port is read while the listener still holds it, then the listener is stopped to
            // free it.
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            AppDomain.Unload(_domain);
            File.Delete(_config);
        }
    }

    public class DistributorHost : MarshalByRefObject
    {
        /// <summary>
        /// The listener appends to this builder and Log reads it. Both lock on the same builder, so
        /// a read never sees a half-written append.
        /// </summary>
        private readonly StringBuilder _log = new StringBuilder();

        public DistributorHost()
        {
            // The constructor runs inside the distributor's domain, so this listener collects that
            // domain's Trace output and not the runner's.
            Trace.Listeners.Add(new LogListener(_log));
        }

        public string Log
        {
            get { lock (_log) return _log.ToString(); }
        }

        public void Start() { Distributor.GetInstance().Start(); }

        public void Stop() { Distributor.GetInstance().Stop(); }

        public void Process(AbstractMailMessage message, SendOption[] options)
        {
            new MailJob(message, options).Process();
        }

        /// <summary>
        /// A null lease keeps the remoting proxy alive until the domain is unloaded, so a long test
        /// does not lose Host.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        private class LogListener : TraceListener
        {
            private readonly StringBuilder _log;
            public LogListener(StringBuilder log) { _log = log; }
            public override void Write(string message) { lock (_log) _log.Append(message); }
            public override void WriteLine(string message) { lock (_log) _log.AppendLine(message); }
        }
    }
}
