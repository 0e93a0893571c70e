using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor.plugins
{
    /// <summary>
    /// Base for plugins that return a rewritten copy of a message; plugins run before antispam
    /// unless they override ProcessMode.
    /// </summary>
    public abstract class AbstractPlugin
    {
        public virtual PluginMode ProcessMode
        {
            get { return PluginMode.BeforeAntispam; }
        }

        public abstract AbstractMailMessage Transform(AbstractMailMessage message);
    }
}
