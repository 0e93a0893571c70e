/*
 * Loads content subtypes as named dictionary entries, keyed by CST_ID with the name read from
 * CST_NAME_CH through the shared named factory.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class ContentSubtypeFactory: NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_CONTENT_SUBTYPE_GET"; }
        }

        protected override string KEY
        {
            get { return "CST_ID"; }
        }

        protected override string NAME_KEY { get { return "CST_NAME_CH"; } }
    }
}
