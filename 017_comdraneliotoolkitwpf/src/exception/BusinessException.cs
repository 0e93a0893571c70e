using System;
using System.ServiceModel;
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
        /// From a server fault; for a typed fault (FaultException&lt;TDetail&gt;) the message and
        /// type of its detail are shown, else the fault's reason.
        /// </summary>
        public BusinessException(FaultException fault)
            : base(fault != null ? fault.Message : null, fault)
        {
            object detail = GetDetail(fault);
            string detailMessage = ReadString(detail, "Message");
            string detailType = ReadString(detail, "Type");

            Title = "Server error";
            FriendlyMessage = detailMessage ?? (fault != null ? fault.Message : string.Empty);
            DetailedMessage = (detailType != null ? detailType + Environment.NewLine : string.Empty)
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

        private static object GetDetail(FaultException fault)
        {
            if (fault == null)
                return null;
            System.Reflection.PropertyInfo detail = fault.GetType().GetProperty("Detail");
            return detail != null ? detail.GetValue(fault, null) : null;
        }

        private static string ReadString(object source, string propertyName)
        {
            if (source == null)
                return null;
            System.Reflection.PropertyInfo property = source.GetType().GetProperty(propertyName);
            object value = property != null ? property.GetValue(source, null) : null;
            return value != null ? value.ToString() : null;
        }
    }
}
