using System;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when the relative entity for ChangeLog isn't supported for the ademin publishing
    /// </summary>
    [System.SerializableAttribute]
    public class ChangeLogEntityNotSupportedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeLogEntityNotSupportedException" /> class.
        /// </summary>
        public ChangeLogEntityNotSupportedException()
        {
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
        public override string Message
        {
            // Thrown when the ChangeLog's entity type is not supported for publishing. The message
            // is fixed and does not name the type.
            get
            {
                return string.Format("ChangeLog data type not supported");
            }
        }
    }
}
