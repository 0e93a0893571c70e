using System;
using com.dranelio.enums;

namespace com.dranelio.charon
{
    /// <summary>
    /// Key for looking up a host by name and protocol.
    /// </summary>
    public class HostKey
    {
        public string Host { get; private set; }
        public Protocol Protocol { get; private set; }

        public HostKey(Protocol protocol, string host)
        {
            Host = host;
            Protocol = protocol;
        }

        public HostKey(Host host)
        {
            Host = host.HostName;
            Protocol = host.Protocol;
        }

        public override string ToString()
        {
            return Host + " (" + Protocol.ToString() + ")";
        }

        /// <summary>
        /// The host name compares ignoring case, and GetHashCode uses the case-insensitive string
        /// hash. Keys that differ only in case therefore land in the same bucket.
        /// </summary>
        public override bool Equals(object obj)
        {
            HostKey target = obj as HostKey;
            if (target == null)
            {
                return false;
            }

            return target.Host.Equals(Host, StringComparison.OrdinalIgnoreCase) && target.Protocol == Protocol;
        }

        public override int GetHashCode()
        {
            int result = 17;
            result = result * 23 + StringComparer.OrdinalIgnoreCase.GetHashCode(Host);
            result = result * 23 + Protocol.GetHashCode();
            return result;
        }
    }
}
