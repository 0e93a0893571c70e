using System;
using System.Collections;
using com.dranelio.mail.shared;

namespace com.dranelio.mail.library
{
    /// <summary>
    /// A mail address with an optional display name; UserInfos holds per-recipient values read by
    /// the distributor's plug-ins.
    /// </summary>
    [Serializable]
    public class MailAddress : AbstractMailAddress
    {
        private readonly string _name;
        private readonly string _address;
        private readonly Hashtable _userInfos = new Hashtable();

        public MailAddress(string address) : this(address, address)
        {
        }

        public MailAddress(string address, string name)
        {
            // Throws on a malformed or empty address.
            _address = new System.Net.Mail.MailAddress(address).Address;
            _name = string.IsNullOrEmpty(name) ? _address : name;
        }

        public override string Name { get { return _name; } }
        public override string Address { get { return _address; } }
        public override Hashtable UserInfos { get { return _userInfos; } }
    }
}
