using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor.plugins
{
    public class PluginsFactory
    {
        /// <summary>
        /// Returns null for any option other than OasNX or Newsletter, so callers must check for
        /// it.
        /// </summary>
        public static AbstractPlugin GetPlugin(SendOption Option)
        {
            switch (Option)
            {
                case SendOption.OasNX:
                    return new OasNX(new[] {"OAS_rnd0", "OAS_rnd1", "OAS_rnd2", "OAS_rnd3", "OAS_rnd4"});
                case SendOption.Newsletter:
                    return new NewsletterPlugin();
                default:
                    return null;
            }
        }
    }
}
