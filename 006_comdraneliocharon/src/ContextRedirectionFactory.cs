/*
 * Loads context redirections through the shared factory, keyed by CRD_ID; their Fill reads the
 * first linked table as context entities.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class ContextRedirectionFactory :DictionaryFactory<ContextRedirection>
    {
        protected override string SP_GET
        {
            get { return "PS_CONTEXT_REDIRECTION_GET"; }
        }

        protected override string KEY
        {
            get { return "CRD_ID"; }
        }
    }
}
