/*
 * Declares the send options passed with messages and jobs, plus the plugin modes.
 */
namespace com.dranelio.mail.shared
{
    public enum SendOption
    {
        Broadcast, OasNX, Newsletter
    }

    public enum PluginMode
    {
        Global, EachMail
    }
}
