/*
 * A serializable mail message that Send routes by the scheme of the server URI. For tcp, a
 * remoting proxy to the DistributorManager gets the message and options as a job, and the message
 * travels there by serialization. For smtp, the message is turned into a System.Net.Mail message
 * and sent by an SmtpClient. Clone copies the whole object graph by a binary-serialization round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.Serialization.Formatters.Binary;
using com.dranelio.mail.shared;

namespace com.dranelio.mail.library
{
    /// <summary>
    /// A mail message. Send hands it to a distributor (tcp:// URI, as a remoting job) or sends it
    /// straight to an SMTP server (smtp:// URI).
    /// </summary>
    [Serializable]
    public class MailMessage : AbstractMailMessage
    {
        public MailAddress From { get; set; }
        public override string Subject { get; set; }
        /// <summary>
        /// The recipient lists start empty, so ToNetMessage can iterate them without null checks.
        /// </summary>
        public override List<AbstractMailAddress> To { get; set; } = new List<AbstractMailAddress>();
        public override List<AbstractMailAddress> Cc { get; set; } = new List<AbstractMailAddress>();
        public override List<AbstractMailAddress> Bcc { get; set; } = new List<AbstractMailAddress>();
        public override string BodyText { get; set; }
        public override string BodyHTML { get; set; }
        public override string BodyRich { get; set; }
        public List<MailAttachment> Attachments { get; set; } = new List<MailAttachment>();

        public override void Send(Uri SendServer)
        {
            // Sending without options passes an empty array rather than null.
            Send(SendServer, new SendOption[0]);
        }

        public override void Send(Uri ServerUri, SendOption[] Options)
        {
            switch (ServerUri.Scheme)
            {
                case "tcp":
                    // GetObject only builds a proxy. AddJob is the first call that reaches the
                    // distributor and fails if none listens at the URI.
                    DistributorManager manager = (DistributorManager) Activator.GetObject(typeof(DistributorManager), ServerUri.ToString());
                    manager.AddJob(this, Options);
                    break;
                case "smtp":
                    using (System.Net.Mail.MailMessage message = ToNetMessage())
                    using (SmtpClient client = new SmtpClient(ServerUri.Host, ServerUri.IsDefaultPort || ServerUri.Port < 0 ? 25 : ServerUri.Port))
                    {
                        client.Send(message);
                    }
                    break;
                default:
                    throw new NotSupportedException(ServerUri.ToString());
            }
        }

        /// <summary>
        /// A full copy: recipient lists, addresses and attachments are copied too.
        /// </summary>
        public override object Clone()
        {
            // Every object reachable from the message, including UserInfos values, must be
            // serializable, or Serialize throws.
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                // Rewinds the stream so that Deserialize reads from the first byte that was
                // written.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        private System.Net.Mail.MailMessage ToNetMessage()
        {
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            if (From != null) message.From = ToNetAddress(From);
            foreach (AbstractMailAddress address in To) message.To.Add(ToNetAddress(address));
            foreach (AbstractMailAddress address in Cc) message.CC.Add(ToNetAddress(address));
            foreach (AbstractMailAddress address in Bcc) message.Bcc.Add(ToNetAddress(address));
            message.Subject = Subject;
            message.Headers["X-Mailer"] = Mailer;

            // The text is the body; rich text and HTML, when given, are alternative views of it.
            message.Body = BodyText ?? string.Empty;
            // When both are given, the rich-text view is added before the HTML view.
            if (!string.IsNullOrEmpty(BodyRich)) message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(BodyRich, null, MediaTypeNames.Text.RichText));
            if (!string.IsNullOrEmpty(BodyHTML)) message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(BodyHTML, null, MediaTypeNames.Text.Html));

            foreach (MailAttachment attachment in Attachments)
            {
                // Each content stream is disposed with its attachment when Send's using disposes
                // the message.
                message.Attachments.Add(new Attachment(new MemoryStream(attachment.Content), attachment.Name));
            }
            return message;
        }

        private static System.Net.Mail.MailAddress ToNetAddress(AbstractMailAddress address)
        {
            return address.Name == null || address.Name.Equals(address.Address)
                ? new System.Net.Mail.MailAddress(address.Address)
                : new System.Net.Mail.MailAddress(address.Address, address.Name);
        }
    }
}
