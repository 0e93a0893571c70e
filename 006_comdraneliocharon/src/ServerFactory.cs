/*
 * Loads servers keyed by SVR_ID; Server.Fill reads the first linked table after the main one as
 * service links.
 */
using com.dranelio.caching;
using com.dranelio.data;

namespace com.dranelio.charon
{
    public class ServerFactory : DictionaryFactory<Server>
    {
        protected override string SP_GET
        {
            get { return "PS_SERVER_GET"; }
        }

        protected override string KEY
        {
            get { return "SVR_ID"; }
        }
    }
}
