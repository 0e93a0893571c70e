using System;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;

namespace com.dranelio.toolkit.wpf.exception
{
    /// <summary>
    /// Failure reported by the server (a WCF fault) or a business rule broken on the client,
    /// raised on the UI thread so that it reaches the application's exception dialog.
    /// </summary>
    [Serializable]
    public class BusinessException : Exception, IFriendlyException
    {
        /// <summary>
        /// From a server fault: the user reads the message of the fault's detail, the details
        /// give the server exception's type and the fault.
        /// </summary>
        public BusinessException(FaultException<ExceptionFault> fault)
            : base(fault != null ? fault.Message : null, fault)
        {
            ExceptionFault detail = fault != null ? fault.Detail : null;

            Title = "Server error";
            FriendlyMessage = detail != null && detail.Message != null ? detail.Message : (fault != null ? fault.Message : string.Empty);
            DetailedMessage = (detail != null && detail.Type != null ? detail.Type + Environment.NewLine : string.Empty)
                + (fault != null ? fault.ToString() : string.Empty);
        }

        public BusinessException(string title, string friendlyMessage, string detailedMessage)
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
            Log.Error(Title + " - " + FriendlyMessage + Environment.NewLine + DetailedMessage);
        }
    }
}
