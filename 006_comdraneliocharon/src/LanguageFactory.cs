/*
 * Loads languages as named dictionary entries, keyed by LAN_ID with the name read from LAN_NAME_CH
 * through the shared named factory.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class LanguageFactory : NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_LANGUAGE_GET"; }
        }

        protected override string KEY
        {
            get { return "LAN_ID"; }
        }

        protected override string NAME_KEY { get { return "LAN_NAME_CH"; } }
    }
}
