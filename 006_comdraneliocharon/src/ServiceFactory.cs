/*
 * Loads services keyed by SVC_ID; Service.Fill reads only the main row, so no linked tables are
 * used.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class ServiceFactory : DictionaryFactory<Service>
    {
        protected override string SP_GET
        {
            get { return "PS_SERVICE_GET"; }
        }

        protected override string KEY
        {
            get { return "SVC_ID"; }
        }
    }
}
