using System;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when a Template conflict with a domain name or a address.
    /// In this case, a Template name could be the same of the domain name or the same of the address.
    /// Caution : a domain could have the same of a template address OK.
    /// </summary>
    [Serializable]
    public class OxygenDomainNameConflictException : Exception
    {
        public OxygenDomainNameConflictException()
        {
        }

        public override string Message
        {
            get
            {
                // A single message covers both a name clash and an address clash, so it does not
                // say which one occurred.
                return "A domain already exists with this name or with this address.";
            }

        }
    }
}
