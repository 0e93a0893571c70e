/*
 * Loads language families as named dictionary entries, keyed by LAF_ID with the name read from
 * LAF_NAME_CH through the shared named factory.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class LanguageFamilyFactory : NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_LANGUAGE_FAMILY_GET"; }
        }

        protected override string KEY
        {
            get { return "LAF_ID"; }
        }

        protected override string NAME_KEY { get { return "LAF_NAME_CH"; } }
    }
}
