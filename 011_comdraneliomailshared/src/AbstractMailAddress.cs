/*
 * Serializable base for mail addresses whose subclasses supply the name, address and user infos,
 * while ToString formats them for display and caches the result.
 */
using System;
using System.Text;
using System.Collections;

namespace com.dranelio.mail.shared
{
    [Serializable]
    public abstract class AbstractMailAddress
    {
        public abstract    string Name { get; }
        public abstract    string Address { get; }
        public abstract    Hashtable UserInfos { get; }
        protected string _fulladdress;

        public override string ToString()
        {
            if (_fulladdress == null)
            {
                // When Name equals Address the bare address is returned and nothing is cached;
                // otherwise the quoted name and bracketed address are built once and reused.
                if (Name.Equals(Address))
                {
                    return Address;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append('"');
                sb.Append(Name);
                sb.Append("\" <");
                sb.Append(Address);
                sb.Append('>');

                _fulladdress = sb.ToString();
            }

            return _fulladdress;
        }
    }
}
