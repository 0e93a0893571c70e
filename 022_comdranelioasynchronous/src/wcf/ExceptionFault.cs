using System;
using System.Runtime.Serialization;

namespace com.dranelio.asynchronous.wcf
{
    /// <summary>
    /// Fault sent to a WCF client in place of an exception: the exception's type name and message.
    /// Derived faults add their own information in <see cref="UpdateExceptionInfos"/>.
    /// </summary>
    [DataContract]
    public class ExceptionFault
    {
        public ExceptionFault()
        {
        }

        public ExceptionFault(Exception ex)
        {
            UpdateExceptionInfos(ex);
        }

        /// <summary>
        /// Full name of the exception's type.
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Takes the information sent to the client from the exception.
        /// </summary>
        public virtual void UpdateExceptionInfos(Exception ex)
        {
            if (ex != null)
            {
                Type = ex.GetType().FullName;
                Message = ex.Message;
            }
        }

        public override string ToString()
        {
            return Type + ": " + Message;
        }
    }
}
