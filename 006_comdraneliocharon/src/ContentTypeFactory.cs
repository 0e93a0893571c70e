/*
 * Loads content types as named dictionary entries, keyed by COT_ID with the name read from
 * COT_NAME_CH through the shared named factory.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class ContentTypeFactory : NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_CONTENT_TYPE_GET"; }
        }

        protected override string KEY
        {
            get { return "COT_ID"; }
        }

        protected override string NAME_KEY { get { return "COT_NAME_CH"; } }
    }
}
