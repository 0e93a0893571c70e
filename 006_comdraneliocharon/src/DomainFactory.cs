namespace com.dranelio.charon
{
    /// <summary>
    /// Handles Domain management.
    /// </summary>
    public class DomainFactory : DictionaryFactory<Domain>
    {
        /// <summary>
        /// Domains are keyed by DRP_ID, the same key column as droplets.
        /// </summary>
        protected override string SP_GET { get { return "PS_DOMAIN_GET"; } }
        protected override string KEY { get { return "DRP_ID"; } }

        /// <summary>
        /// Initialises a new instance of DomainFactory.
        /// </summary>
        public DomainFactory()
        {
        }
    }
}
