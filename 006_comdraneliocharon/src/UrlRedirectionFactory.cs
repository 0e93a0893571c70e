namespace com.dranelio.charon
{
    /// <summary>
    /// Handles UrlRedirection management.
    /// </summary>
    public class UrlRedirectionFactory : DictionaryFactory<UrlRedirection>
    {
        /// <summary>
        /// Rows from this stored procedure are keyed by the URD_ID column.
        /// </summary>
        protected override string SP_GET { get { return "PS_URL_REDIRECTION_GET"; } }
        protected override string KEY { get { return "URD_ID"; } }

        /// <summary>
        /// Initialises a new instance of UrlRedirectionFactory.
        /// </summary>
        public UrlRedirectionFactory()
        {
        }
    }
}
