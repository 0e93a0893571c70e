/*
 * Loads hosts by DOM_ID; Host.Fill expects at least two linked tables after the main one.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class HostFactory : DictionaryFactory<Host>
    {
        protected override string SP_GET
        {
            get { return "PS_HOST_GET"; }
        }

        protected override string KEY
        {
            get { return "DOM_ID"; }
        }
    }
}
