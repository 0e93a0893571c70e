/*
 * Pairs a host with a protocol and a default flag; the first constructor keeps the given host
 * object, while the copy constructor builds a new Host so the copy does not share it.
 */
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class HostAssociation
    {
        public Host Host { get; private set; }
        public Protocol Protocol { get; private set; }
        public bool IsDefault { get; private set; }
        
        public HostAssociation(Host host, Protocol protocol, bool isDefault)
        {
            Host = host;
            Protocol = protocol;
            IsDefault = isDefault;
        }

        public HostAssociation(HostAssociation source)
        {
            Host = new Host(source.Host);
            Protocol = source.Protocol;
            IsDefault = source.IsDefault;
        }
    }
}
