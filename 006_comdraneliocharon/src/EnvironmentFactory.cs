/*
 * Loads environments as named dictionary entries, keyed by ENV_ID with the name read from
 * ENV_NAME_CH through the shared named factory.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class EnvironmentFactory : NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_ENVIRONMENT_GET"; }
        }

        protected override string KEY
        {
            get { return "ENV_ID"; }
        }

        protected override string NAME_KEY { get { return "ENV_NAME_CH"; } }
    }
}
