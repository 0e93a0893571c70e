/*
 * Serializable, cloneable base for outgoing messages whose subclasses hold the subject, recipient
 * lists and text, HTML and rich bodies, and send themselves to a server URI with optional send
 * options.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace com.dranelio.mail.shared
{
    [Serializable]
    public abstract class AbstractMailMessage : ICloneable
    {
        /// <summary>
        /// The default mailer tag carries only the major and minor parts of the executing
        /// assembly's version, since ToString(2) keeps two components.
        /// </summary>
        private string _mailer =  "Dranelio/Mailer-" + Assembly.GetExecutingAssembly().GetName().Version.ToString(2);

        public abstract string Subject { get; set; }
        public abstract List<AbstractMailAddress> To { get; set; }
        public abstract List<AbstractMailAddress> Cc { get; set; }
        public abstract List<AbstractMailAddress> Bcc { get; set; }
        public abstract string BodyText { get; set; }
        public abstract string BodyHTML { get; set; }
        public abstract string BodyRich { get; set; }

        public virtual string Mailer { get { return _mailer; } set { _mailer = value; } }

        public abstract void Send(Uri SendServer);

        public abstract void Send(Uri ServerUri, SendOption[] Options);

        public abstract object Clone();
    }
}
