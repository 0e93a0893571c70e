using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    /// <summary>
    /// Loads droplet types as named dictionary entries, keyed by DRT_ID with the name read from
    /// DRT_NAME_CH through the shared named factory.
    /// </summary>
    public class DropletTypeFactory : NamedDictionaryFactory<NamedDictionarizable>
    {
        protected override string SP_GET
        {
            get { return "PS_DROPLET_TYPE_GET"; }
        }

        protected override string KEY
        {
            get { return "DRT_ID"; }
        }

        protected override string NAME_KEY { get { return "DRT_NAME_CH"; } }
    }
}
