using System;

namespace com.dranelio.mail.library
{
    /// <summary>
    /// A file attached to a message; its content travels with the message to the distributor.
    /// </summary>
    [Serializable]
    public class MailAttachment
    {
        public MailAttachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; private set; }
        public byte[] Content { get; private set; }
    }
}
