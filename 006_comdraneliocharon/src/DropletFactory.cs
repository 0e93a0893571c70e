/*
 * Loads droplets through the shared factory from the droplet stored procedure, keying each by its
 * DRP_ID column.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class DropletFactory : DictionaryFactory<Droplet>
    {
        protected override string SP_GET
        {
            get { return "PS_DROPLET_GET"; }
        }

        protected override string KEY
        {
            get { return "DRP_ID"; }
        }
    }
}
