/*
 * Tests the mail distributor end to end against an SmtpSink SMTP server. The tests cover starting
 * and stopping the remoting channel, sending jobs over remoting, broadcast splitting,
 * per-recipient numbers and link rewriting, direct sending from the mail library, and error
 * logging. Most tests run the distributor in a DistributorDomain pointed at the sink's port. Tests
 * that call Host.Process run one job directly without starting the channel. xUnit builds a new
 * instance for each test, so each test gets its own sink, released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using com.dranelio.mail.library;
using com.dranelio.mail.shared;
using MimeKit;
using Xunit;

namespace Enterprise.Tests.Part009
{
    public class DistributorTests : IDisposable
    {
        /// <summary>
        /// Each test reads the received mails from this sink with WaitFor. It compares each mail's
        /// envelope recipients and its parsed MimeKit message.
        /// </summary>
        private readonly SmtpSink _smtp = new SmtpSink();

        public void Dispose()
        {
            _smtp.Dispose();
        }

        private static MailMessage Mail(string subject, params string[] to)
        {
            MailMessage message = new MailMessage { From = new com.dranelio.mail.library.MailAddress("sender@example.org", "Sender"), Subject = subject };
            // Only To is filled from the arguments; tests add Cc and Bcc themselves.
            foreach (string address in to) message.To.Add(new com.dranelio.mail.library.MailAddress(address));
            return message;
        }

        private static string[] Addresses(InternetAddressList list)
        {
            // Sorting makes the comparison independent of the order of addresses in the header.
            return list.Mailboxes.Select(m => m.Address).OrderBy(a => a).ToArray();
        }

        private static bool Listening(int port)
        {
            // A connection succeeds only while something listens on the port; a refused connection
            // throws SocketException and gives false.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public void StartRegistersTheChannelAndStopUnregistersIt()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                distributor.Host.Start();
                Assert.True(Listening(distributor.Port));
                // The distributor writes to Trace, and the host's listener in its domain captures
                // this line.
                Assert.Contains("Channel is registered on port #" + distributor.Port, distributor.Host.Log);

                distributor.Host.Stop();
                // After Stop the port refuses connections, so the channel is gone.
                Assert.False(Listening(distributor.Port));
                Assert.Contains("Channel is unregistered", distributor.Host.Log);
            }
        }

        [Fact]
        public void SmtpUriThatIsNotAUriLeavesTheDefaultAndTheDistributorStarts()
        {
            // The value has no scheme. The test checks only that the channel still comes up on its
            // port.
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port, "127.0.0.1:25"))
            {
                distributor.Host.Start();
                Assert.True(Listening(distributor.Port));
                distributor.Host.Stop();
            }
        }

        [Fact]
        public void ClassicJobsOverRemotingReachSmtpWhole()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                distributor.Host.Start();
                for (int i = 1; i <= 2; i++)
                {
                    MailMessage message = Mail("Classic " + i, "a@example.org", "b@example.org");
                    message.Cc.Add(new com.dranelio.mail.library.MailAddress("c@example.org", "Cc"));
                    message.Bcc.Add(new com.dranelio.mail.library.MailAddress("d@example.org"));
                    message.BodyText = "text body " + i;
                    message.BodyHTML = "<p>html body " + i + "</p>";
                    message.Attachments.Add(new MailAttachment("report" + i + ".txt", Encoding.ASCII.GetBytes("attached " + i)));
                    message.Send(distributor.DistributorUrl);
                }

                // Waits for both mails before stopping the distributor.
                SmtpSink.Mail[] mails = _smtp.WaitFor(2);
                distributor.Host.Stop();

                Assert.Equal(2, mails.Length);
                for (int i = 1; i <= 2; i++)
                {
                    SmtpSink.Mail mail = mails.Single(m => m.Message.Subject == "Classic " + i);
                    // The envelope includes the Bcc address, while the To and Cc headers checked
                    // below leave it out, so the Bcc recipient appears only in the envelope.
                    Assert.Equal(new[] { "a@example.org", "b@example.org", "c@example.org", "d@example.org" }, mail.Recipients.OrderBy(a => a));
                    Assert.Equal("sender@example.org", mail.Message.From.Mailboxes.Single().Address);
                    Assert.Equal(new[] { "a@example.org", "b@example.org" }, Addresses(mail.Message.To));
                    Assert.Equal(new[] { "c@example.org" }, Addresses(mail.Message.Cc));
                    Assert.Equal("text body " + i, mail.Message.TextBody.Trim());
                    Assert.Equal("<p>html body " + i + "</p>", mail.Message.HtmlBody.Trim());
                    // Each mail carries exactly one attachment part; its file name and decoded
                    // bytes must match what was added for that mail.
                    MimePart attachment = (MimePart) mail.Message.Attachments.Single();
                    Assert.Equal("report" + i + ".txt", attachment.FileName);
                    using (MemoryStream content = new MemoryStream())
                    {
                        attachment.Content.DecodeTo(content);
                        Assert.Equal("attached " + i, Encoding.ASCII.GetString(content.ToArray()));
                    }
                }
            }
        }

        [Fact]
        public void BroadcastSendsOneMailToEachRecipient()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                MailMessage message = Mail("Broadcast", "a@example.org", "b@example.org");
                message.Cc.Add(new com.dranelio.mail.library.MailAddress("c@example.org"));
                message.Bcc.Add(new com.dranelio.mail.library.MailAddress("d@example.org"));
                message.BodyText = "to all";
                // The job runs in the distributor's domain without the channel. Broadcast splits
                // the To, Cc and Bcc addresses into four mails.
                distributor.Host.Process(message, new[] { SendOption.Broadcast });

                SmtpSink.Mail[] mails = _smtp.WaitFor(4);
                Assert.Equal(new[] { "a@example.org", "b@example.org", "c@example.org", "d@example.org" }, mails.Select(m => m.Recipients.Single()).OrderBy(a => a));
                // Each broadcast mail names only its own recipient in To, and Cc is empty.
                Assert.All(mails, m => Assert.Equal(new[] { m.Recipients.Single() }, Addresses(m.Message.To)));
                Assert.All(mails, m => Assert.Empty(m.Message.Cc));
                Assert.All(mails, m => Assert.StartsWith("Dranelio/Distributor-", m.Message.Headers["X-Mailer"]));
            }
        }

        [Fact]
        public void OasNXFillsEachMailWithItsOwnNumber()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                MailMessage message = Mail("OasNX", "a@example.org", "b@example.org");
                message.BodyHTML = "$OAS_rnd0$|$OAS_rnd4$";
                distributor.Host.Process(message, new[] { SendOption.Broadcast, SendOption.OasNX });

                string[][] numbers = _smtp.WaitFor(2).Select(m => m.Message.HtmlBody.Trim().Split('|')).ToArray();
                Assert.Equal(2, numbers.Length);
                Assert.All(numbers, n => Assert.Equal(n[0], n[1]));
                Assert.All(numbers, n => Assert.True(long.TryParse(n[0], out _)));
                Assert.NotEqual(numbers[0][0], numbers[1][0]);
            }
        }

        [Theory]
        [InlineData(true, "String", "http://site/page", "http://site/page?u=a", "http://site/page?u=b")]
        [InlineData(true, "regex", "http://site/(\\w+)", "http://site/page?u=a", "http://site/page?u=b")]
        [InlineData(false, "String", "http://site/page", "http://site/page", "http://site/page")]
        public void NewsletterRewritesLinksForEachRecipientOnlyInBroadcast(bool broadcast, string mode, string key, string forA, string forB)
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                MailMessage message = Mail("Newsletter", "a@example.org", "b@example.org");
                message.BodyHTML = "<a href=\"http://site/page\">read</a>";
                foreach (com.dranelio.mail.library.MailAddress recipient in message.To)
                {
                    // The first letter of the address, a or b, becomes the u value in the
                    // rewritten link.
                    string user = recipient.Address.Substring(0, 1);
                    recipient.UserInfos["mode"] = mode;
                    // In String mode the key is the exact link to replace. In regex mode the key
                    // is a pattern: (\w+) captures "page" for $1, which gives the same link with
                    // ?u=a or ?u=b appended.
                    recipient.UserInfos["links"] = new Dictionary<string, string> { { key, mode == "regex" ? "http://site/$1?u=" + user : "http://site/page?u=" + user } };
                }
                // Without Broadcast a single mail goes to both recipients, and the third data row
                // expects the link unchanged.
                SendOption[] options = broadcast ? new[] { SendOption.Broadcast, SendOption.Newsletter } : new[] { SendOption.Newsletter };
                distributor.Host.Process(message, options);

                SmtpSink.Mail[] mails = _smtp.WaitFor(broadcast ? 2 : 1);
                // In the single-mail case both lookups find the same mail, because its envelope
                // holds both addresses.
                Func<string, string> htmlFor = address => mails.First(m => m.Recipients.Contains(address)).Message.HtmlBody;
                Assert.Contains("\"" + forA + "\"", htmlFor("a@example.org"));
                Assert.Contains("\"" + forB + "\"", htmlFor("b@example.org"));
            }
        }

        [Fact]
        public void MailLibrarySendsStraightToSmtp()
        {
            MailMessage message = Mail("Direct", "a@example.org");
            message.Cc.Add(new com.dranelio.mail.library.MailAddress("c@example.org", "Cc"));
            message.BodyText = "direct";
            // With an smtp URI the library sends directly, and no distributor domain is involved.
            message.Send(new Uri("smtp://127.0.0.1:" + _smtp.Port));

            SmtpSink.Mail mail = _smtp.WaitFor(1).Single();
            Assert.Equal("Direct", mail.Message.Subject);
            Assert.Equal(new[] { "a@example.org", "c@example.org" }, mail.Recipients.OrderBy(a => a));
            // The Cc header keeps the display name in quotes in front of the address.
            Assert.Equal("\"Cc\" <c@example.org>", mail.Message.Cc.ToString());
        }

        [Fact]
        public void JobWithoutRecipientIsLoggedAndLaterJobsAreStillSent()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                distributor.Host.Start();
                // This job has no recipient; it should log ERROR without stopping the job that
                // follows it.
                Mail("Nobody").Send(distributor.DistributorUrl);
                Mail("Somebody", "a@example.org").Send(distributor.DistributorUrl);

                // Only one mail is expected, because the first job has no one to send to.
                SmtpSink.Mail[] mails = _smtp.WaitFor(1);
                distributor.Host.Stop();

                Assert.Equal("Somebody", mails.Single().Message.Subject);
                Assert.Contains("ERROR", distributor.Host.Log);
            }
        }

        [Fact]
        public void RefusedRecipientIsTriedThreeTimesAndLoggedWhileTheOthersAreSent()
        {
            using (DistributorDomain distributor = new DistributorDomain(_smtp.Port))
            {
                // The middle recipient is expected to be refused. The log shows three tries for it
                // and no fourth, while the other two still receive their mails.
                distributor.Host.Process(Mail("Refused", "a@example.org", "refused@example.org", "b@example.org"), new[] { SendOption.Broadcast });

                Assert.Equal(new[] { "a@example.org", "b@example.org" }, _smtp.WaitFor(2).Select(m => m.Recipients.Single()).OrderBy(a => a));
                string log = distributor.Host.Log;
                // The expected log text has the address inside « » quotes and a CRLF before the
                // try count, matched exactly as the distributor writes it.
                Assert.Contains("recipient «refused@example.org» \r\n(try = 3)", log);
                Assert.DoesNotContain("(try = 4)", log);
                Assert.Contains("Email sended to 2 recicipient(s)", log);
            }
        }
    }
}
