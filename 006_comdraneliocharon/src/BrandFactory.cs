/*
 * Loads brands as named dictionary entries: the shared factory runs the brand stored procedure,
 * keys each row by BRD_ID and reads its name from BRD_NAME_CH.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class BrandFactory: NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_BRAND_GET"; }
        }

        protected override string KEY
        {
            get { return "BRD_ID"; }
        }

        protected override string NAME_KEY
        {
            get { return "BRD_NAME_CH"; }
        }
    }
}
