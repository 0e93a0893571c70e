using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using com.dranelio.enums;
using com.dranelio.logging;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in the CH_DROPLET table.
    /// </summary>
    public class Domain : Droplet
    {
        private Protocol _defaultProtocol;
        internal Dictionary<Protocol, Host> _hosts { get; set; }

        /// <summary>
        /// Obsolete : Replaced by GetHostName(), GetProtocol(), etc.
        /// </summary>
        [Obsolete("Replaced by GetHostName(), GetProtocol(), etc.")]
        public Host DefaultHost { get { return this.GetHost(); } }

        /// <summary>
        /// Obsolete : Replaced by GetHostName()
        /// </summary>
        [Obsolete("Replaced by GetHostName()")]
        public string Host { get { return this.GetHostName(); } }

        /// <summary>
        /// Obsolete : Replaced by GetProtocol()
        /// </summary>
        [Obsolete("Replaced by GetProtocol()")]
        public Protocol Protocol { get { return this.GetProtocol(); } }

        /// <summary>
        /// Obsolete : Replaced by HasCorsEnabled()
        /// </summary>
        [Obsolete("Replaced by HasCorsEnabled()")]
        public bool CorsEnabled { get { return this.HasCorsEnabled(); } }

        /// <summary>
        /// Obsolete : Replaced by DefaultHost.GetUrlRedirections()
        /// </summary>
        [Obsolete("Replaced by DefaultHost.GetUrlRedirections()")]
        public List<UrlRedirection> UrlRedirections { get { return this.GetUrlRedirections(); } }

        /// <summary>
        /// Obsolete : Replaced by DefaultHost.GetContextRedirections()
        /// </summary>
        [Obsolete("Replaced by DefaultHost.GetContextRedirections()")]
        public List<ContextRedirection> ContextRedirections { get { return this.GetContextRedirections(); } }

        /// <summary>
        /// Obsolete : Replaced by DefaultHost.GetFragments()
        /// </summary>
        [Obsolete("Replaced by DefaultHost.GetFragments()")]
        public List<FragmentAssociation> Fragments { get { return this.GetFragments(); } }

        /// <summary>
        /// Parameterless constructor used for JSON deserialization.
        /// </summary>
        public Domain()
        {
        }

        public Domain(Droplet droplet, Protocol defaultProtocol, List<Host> hosts)
            : base(droplet)
        {
            _defaultProtocol = defaultProtocol;
            // ToDictionary throws an ArgumentException if two hosts share a protocol, so each
            // protocol may appear at most once; each host is copied.
            _hosts = hosts.ToDictionary(host => host.Protocol, host => new Host(host));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Domain(Domain source)
            : base(source)
        {
            _defaultProtocol = source._defaultProtocol;
            // Hosts are deep-copied so the copy and the source can change independently.
            _hosts = source._hosts.ToDictionary(kvp => kvp.Key, kvp => new Host(kvp.Value));
        }


        /// <summary>
        /// Fills a newly instantiated object with the information found in the given row.
        /// </summary>        
        /// <param name="key"></param>
        /// <param name="row"></param>
        /// <param name="cache"></param>
        /// <param name="linksCollection"></param>
        internal override void Fill(String key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);

            Protocol defaultProtocol = Protocol.none;
            // The host map is rebuilt from scratch on every fill, so nothing from a previous fill
            // remains.
            this._hosts = new Dictionary<Protocol, Host>();

            // The first link collection holds the host rows; a null collection leaves the domain
            // with no hosts.
            if (linksCollection[0] != null)
            {
                foreach (DataRow hostRow in linksCollection[0])
                {
                    Host host;
                    // Host rows whose DOM_ID is not in the host cache are skipped, so hosts must
                    // be loaded before domains.
                    if (cache.Hosts.TryGetValue((Int32)hostRow["DOM_ID"], out host))
                    {
                        HostAssociation hostAssociation = new HostAssociation(host, (Protocol)hostRow["PRO_ID"], (Boolean)hostRow["DEFAULT_BL"]);
                        // Add throws if two rows give the same protocol, so each protocol must be
                        // linked at most once.
                        this._hosts.Add(hostAssociation.Protocol, hostAssociation.Host);
                        // If several rows are flagged as default, the last one read wins.
                        if (hostAssociation.IsDefault) { defaultProtocol = hostAssociation.Protocol; }
                    }
                }
            }

            // No default host specified, using HTTP or first host we find
            if (defaultProtocol == Protocol.none)
            {
                // Without a default flag HTTP is preferred; otherwise the first host found is
                // used. If no host was loaded, First() throws an InvalidOperationException.
                if (this._hosts.ContainsKey(Protocol.http)) { defaultProtocol = Protocol.http; }
                else { defaultProtocol = this._hosts.First().Key; }
            }

            this._defaultProtocol = defaultProtocol;
        }

        /// <summary>
        /// Returns the host of the Domain for its default protocol.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Delegates with None so that the default protocol's host is used.
            return this.ToString(Protocol.none);
        }

        #region Public Methods

        /// <summary>Returns the host corresponding to the given protocol as a string.</summary>
        /// <param name="protocol">The desired protocol. Default to None (= 0) which corresponds to the domain's default protocol.</param>
        /// <returns>The host corresponding to the given protocol</returns>
        public string ToString(Protocol protocol)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.ToString();
        }

        /// <summary>Returns the host corresponding to the given protocol. If protocol is equal to 0 or Relative we return the default host; if the host does not exist we return null.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The host with the given protocol.</returns>
        private Host GetHost(Protocol protocol = Protocol.none)
        {
            // Protocol.none and Protocol.Relative stand for the domain's default protocol chosen
            // during fill; Relative URLs are written without scheme.
            if (protocol == Protocol.none || protocol == Protocol.Relative) { protocol = this._defaultProtocol; }

            Host host = null;
            // A missing protocol is only logged and returns null; every public caller turns null
            // into an empty or false value.
            if (!this._hosts.TryGetValue(protocol, out host)) { Log.Warn("Trying to get host with protocol {0} (domain id={1}), but it does not exist", protocol, this.Id); }

            return host;
        }

        /// <summary>Returns the host name of the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The host name, or an empty string if the host does not exist.</returns>
        public string GetHostName(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.HostName;
        }

        /// <summary>Returns the protocol of the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The protocol of the host, or None if the host does not exist.</returns>
        public Protocol GetProtocol(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return Protocol.none; }

            return host.Protocol;
        }

        /// <summary>Returns whether CORS is enabled on the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>True if CORS is enabled, false otherwise or if the host does not exist.</returns>
        public bool HasCorsEnabled(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return false; }

            return host.CorsEnabled;
        }

        /// <summary>Returns the URL redirections of the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The URL redirections, or an empty list if the host does not exist.</returns>
        public List<UrlRedirection> GetUrlRedirections(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return new List<UrlRedirection>(); }

            return host.UrlRedirections;
        }

        /// <summary>Returns the context redirections of the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The context redirections, or an empty list if the host does not exist.</returns>
        public List<ContextRedirection> GetContextRedirections(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return new List<ContextRedirection>(); }

            return host.ContextRedirections;
        }

        /// <summary>Returns the fragments of the host corresponding to the given protocol. If protocol is equal to 0 we use the default host.</summary>
        /// <param name="protocol">The protocol to get the host with.</param>
        /// <returns>The fragments, or an empty list if the host does not exist.</returns>
        public List<FragmentAssociation> GetFragments(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return new List<FragmentAssociation>(); }

            return host.Fragments;
        }

        /// <summary>Obtains the URL corresponding to the given protocol.</summary>
        /// <param name="protocol">The protocol to get the URL within.</param>
        /// <returns>The URL.</returns>
        public string GetUrl(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.GetUrl(false, protocol == Protocol.Relative);
        }

        /// <summary>Obtains the URL corresponding to the given protocol.</summary>
        /// <param name="appendTrailingSlash">Indicates whether to add the trailing slash after the host.</param>
        /// <param name="protocol">The protocol to get the URL within.</param>
        /// <returns>The URL.</returns>
        public string GetUrl(Boolean appendTrailingSlash, Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.GetUrl(appendTrailingSlash, protocol == Protocol.Relative);
        }

        /// <summary>Obtains the URL corresponding to the given protocol.</summary>
        /// <param name="relativeUrl">The URL to append to the root host.</param>
        /// <param name="protocol">The protocol to get the URL within.</param>
        /// <returns>The URL.</returns>
        public string GetUrl(string relativeUrl, Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.GetUrl(relativeUrl, protocol == Protocol.Relative);
        }

        /// <summary>Returns the host without protocol nor trailing slash.</summary>
        /// <param name="protocol">The protocol to get the URL within.</param>
        /// <returns>The root host.</returns>
        public string GetRootHost(Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.GetRootHost();
        }

        /// <summary>Returns the name of the fragment at the given level corresponding to the given protocol.</summary>
        /// <param name="level">The level of the fragment.</param>
        /// <param name="protocol">The protocol to get the host within.</param>
        /// <returns>The fragment's name.</returns>
        public string GetFragmentName(int level, Protocol protocol = Protocol.none)
        {
            Host host = this.GetHost(protocol);

            if (host == null) { return string.Empty; }

            return host.GetFragmentName(level);
        }

        #endregion
    }
}
