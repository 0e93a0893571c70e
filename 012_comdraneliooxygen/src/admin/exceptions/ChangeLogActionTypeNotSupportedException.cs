using System;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when the ActionType on ChangeLog isn't supported for publishing the entity on this environment
    /// </summary>
    [System.SerializableAttribute]
    public class ChangeLogActionTypeNotSupportedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeLogActionTypeNotSupportedException" /> class.
        /// </summary>
        public ChangeLogActionTypeNotSupportedException()
        {
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
        public override string Message
        {
            // Thrown when a ChangeLog action type cannot be published in the current environment.
            // The message is fixed, so it carries no detail about the action or entity involved.
            get
            {
                return string.Format("ActionType on ChangeLog not supported");
            }
        }
    }
}
