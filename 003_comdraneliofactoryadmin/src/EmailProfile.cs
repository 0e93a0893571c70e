/*
 * Holds the sender, recipients and language of a notification mail profile and turns them into a
 * mail message. The profile is filled either through the Add methods or from an XML element. Each
 * to and cc address may also be flagged alwaysnotify, which copies it into a third list.
 * BuildMailMessage then chooses between the full To/Cc set and a message addressed only to the
 * always-notify list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using System.Xml.Linq;
using com.dranelio.toolkit;
using com.dranelio.mail.library;
using com.dranelio.text;
using System.ServiceModel.Syndication;
using System.Xml;


namespace com.dranelio.factory.admin
{
    /// <summary>
    /// information about mail sent when on update of publication priority
    /// </summary>
    public class EmailProfile
    {
        /// <summary>
        /// Sender shared by every message either builder produces.
        /// </summary>
        public static readonly MailAddress FROM = new MailAddress("processvideo@mailer.example", "Agency Process");

        public string Name { get; set; }
        public AdminLanguage Language { get; set; }
        public List<MailAddress> To { get; set; }
        public List<MailAddress> Cc { get; set; }
        /// <summary>
        /// The three lists stay null until their Add method first runs; both builders treat null as
        /// empty.
        /// </summary>
        public List<MailAddress> AlwaysNotify { get; set; }

        public EmailProfile()
        {
        }

        /// <summary>
        /// Instanciates an EmailProfile from Xml
        /// </summary>
        /// <param name="elt"></param>
        public EmailProfile(XElement elt)
        {
            Name = XmlUtils.GetAttributeValue(elt, "name");
            // A missing or non-numeric languageid leaves Language at its default value.
            int languageid = 0;
            if (System.Int32.TryParse(XmlUtils.GetAttributeValue(elt, "languageid"), out languageid)) {
                Language = (AdminLanguage)languageid;
            }
            // Descendants matches elements at any depth under elt, not only direct children.
            foreach (XElement toElt in elt.Descendants("to")) {
                string add = XmlUtils.GetAttributeValue(toElt, "address");
                AddTo(add);
                string alwaysNotify = XmlUtils.GetAttributeValue(toElt, "alwaysnotify");
                // Boolean.TryParse accepts true or false in any letter case, and anything else
                // counts as false. An address flagged in several elements is added once per
                // element, so AlwaysNotify can hold duplicates.
                if (!String.IsNullOrEmpty(alwaysNotify)) {
                    bool val = false;
                    System.Boolean.TryParse(alwaysNotify, out val);
                    if (val) {
                        AddAlwaysNotify(add);
                    }
                }
            }
            foreach (XElement ccElt in elt.Descendants("cc")) {
                string add = XmlUtils.GetAttributeValue(ccElt, "address");
                AddCc(add);
                string alwaysNotify = XmlUtils.GetAttributeValue(ccElt, "alwaysnotify");
                if (!String.IsNullOrEmpty(alwaysNotify))
                {
                    bool val = false;
                    System.Boolean.TryParse(alwaysNotify, out val);
                    if (val)
                    {
                        AddAlwaysNotify(add);
                    }
                }
            }
        }

        public void AddTo(string EmailAdress)
        {
            if (To == null) To = new List<MailAddress>();
            To.Add(new MailAddress(EmailAdress));
        }
        public void AddCc(string EmailAdress)
        {
            if (Cc == null) Cc = new List<MailAddress>();
            Cc.Add(new MailAddress(EmailAdress));
        }

        public void AddAlwaysNotify(string EmailAdress)
        {
            if (AlwaysNotify == null) AlwaysNotify = new List<MailAddress>();
            AlwaysNotify.Add(new MailAddress(EmailAdress));
        }

        /// <summary>
        /// With notifyJournalists true the message goes to To and Cc. With false it goes only to
        /// AlwaysNotify, placed in To, with no Cc.
        /// </summary>
        public MailMessage BuildMailMessage(bool notifyJournalists)
        {
            if (notifyJournalists) return BuildNormalMailMessage();
            else return BuildMinimalMailMessage();
        }

        private MailMessage BuildNormalMailMessage()
        {
            MailMessage mailMessage = new MailMessage();
            mailMessage.From = FROM;
            if (To != null)
            {
                foreach (MailAddress address in To)
                {
                    mailMessage.To.Add(address);
                }
            }
            if (Cc != null)
            {
                foreach (MailAddress address in Cc)
                {
                    mailMessage.Cc.Add(address);
                }
            }
            return mailMessage;
        }

        private MailMessage BuildMinimalMailMessage()
        {
            MailMessage mailMessage = new MailMessage();
            mailMessage.From = FROM;
            if (AlwaysNotify != null)
            {
                foreach (MailAddress address in AlwaysNotify)
                {
                    mailMessage.To.Add(address);
                }
            }
            return mailMessage;
        }
    }
}
