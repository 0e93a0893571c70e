using System;
using com.dranelio.logging;

namespace com.dranelio.toolkit.wpf.exception
{
    /// <summary>
    /// Client side failure (transport, client code), raised again on the UI thread so that it
    /// reaches the application's exception dialog with a title, a message for the user and the details.
    /// </summary>
    [Serializable]
    public class GuiException : Exception, IFriendlyException
    {
        public GuiException(Exception innerException)
            : base(innerException != null ? innerException.Message : null, innerException)
        {
            Title = "Application error";
            FriendlyMessage = innerException != null ? innerException.Message : string.Empty;
            DetailedMessage = innerException != null ? innerException.ToString() : string.Empty;
        }

        public GuiException(string title, string friendlyMessage, string detailedMessage)
            : base(friendlyMessage)
        {
            Title = title;
            FriendlyMessage = friendlyMessage;
            DetailedMessage = detailedMessage;
        }

        public string Title { get; set; }
        public string FriendlyMessage { get; set; }
        public string DetailedMessage { get; set; }

        public void DoLog()
        {
            Log.Error(Title + " - " + FriendlyMessage, InnerException ?? this);
        }
    }
}
