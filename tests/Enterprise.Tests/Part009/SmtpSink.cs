/*
 * Runs a loopback SMTP server for tests. The constructor starts a listener on a port the OS picks,
 * plus a background thread that accepts connections and serves each one on its own background
 * thread. Serve answers one command per line and builds a Mail from the RCPT addresses and the
 * DATA body. It adds each finished Mail, under a lock, to the shared list that WaitFor polls.
 * Tests read Port, send mail, call WaitFor, and then Dispose stops the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MimeKit;

namespace Enterprise.Tests.Part009
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 at a free port that keeps each mail it receives, refuses
    /// recipients whose address starts with "refused" and, like real servers, a mail without
    /// recipient.
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        public class Mail
        {
            public List<string> Recipients = new List<string>();
            public MimeMessage Message;
        }

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<Mail> _mails = new List<Mail>();

        public SmtpSink()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint) _listener.LocalEndpoint).Port; } }

        /// <summary>
        /// Polls every 50 ms for up to 200 rounds, about 10 seconds, and returns a snapshot of the
        /// mails received so far, which may hold fewer than count if time ran out.
        /// </summary>
        public Mail[] WaitFor(int count)
        {
            for (int i = 0; i < 200; i++)
            {
                lock (_mails) if (_mails.Count >= count) break;
                Thread.Sleep(50);
            }
            lock (_mails) return _mails.ToArray();
        }

        private void Accept()
        {
            try
            {
                // Stopping the listener in Dispose makes the blocked accept throw, and the catch
                // below ends this thread.
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 sink");
                // One Mail collects recipients until DATA finishes, then a new one starts, so one
                // connection can send several mails.
                Mail mail = new Mail();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
                    if (command == "QUIT") { writer.WriteLine("221 bye"); return; }
                    if (command == "RCPT")
                    {
                        // For "RCPT TO:<a@b>" the '<' is at index 8, so this yields "a@b"; without
                        // a '<', IndexOf gives -1 and the whole line is kept.
                        string address = line.Substring(line.IndexOf('<') + 1).TrimEnd('>');
                        if (address.StartsWith("refused")) { writer.WriteLine("550 refused"); continue; }
                        mail.Recipients.Add(address);
                    }
                    if (command == "DATA" && mail.Recipients.Count == 0) { writer.WriteLine("503 need RCPT"); continue; }
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        StringBuilder data = new StringBuilder();
                        while ((line = reader.ReadLine()) != ".") data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        // The body lines were dot-unstuffed and rejoined with CRLF above; MimeKit
                        // parses the text as one message.
                        mail.Message = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(data.ToString())));
                        lock (_mails) _mails.Add(mail);
                        mail = new Mail();
                    }
                    // Every other command, including MAIL and an accepted RCPT, gets 250.
                    writer.WriteLine("250 ok");
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
