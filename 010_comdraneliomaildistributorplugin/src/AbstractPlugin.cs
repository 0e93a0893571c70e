using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor.plugins
{
    /// <summary>
    /// Base for plugins that return a rewritten copy of a message; plugins run once for the whole
    /// job unless they override ProcessMode.
    /// </summary>
    public abstract class AbstractPlugin
    {
        public virtual PluginMode ProcessMode
        {
            get { return PluginMode.Global; }
        }

        public abstract AbstractMailMessage Transform(AbstractMailMessage message);
    }
}
