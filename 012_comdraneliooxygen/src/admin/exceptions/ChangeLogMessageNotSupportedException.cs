using System;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when the ActionType on ChangeLog dosen't support a Message
    /// </summary>
    [System.SerializableAttribute]
    public class ChangeLogMessageNotSupportedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeLogMessageNotSupportedException" /> class.
        /// </summary>
        public ChangeLogMessageNotSupportedException()
        {
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
        public override string Message
        {
            // Thrown when a message is given for an action type that does not take one. The text
            // is constant and does not include the action type.
            get
            {
                return string.Format("For this ActionType on ChangeLog, message is not supported");
            }
        }
    }
}
