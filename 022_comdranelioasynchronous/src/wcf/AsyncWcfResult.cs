using System;
using System.Runtime.Serialization;

namespace com.dranelio.asynchronous.wcf
{
    /// <summary>
    /// Outcome of an asynchronous task as sent by a WCF End operation: the task's id, whether it was
    /// cancelled, its result, or the fault of the exception it threw.
    /// </summary>
    [DataContract]
    public class AsyncWcfResult<T>
    {
        public AsyncWcfResult()
        {
        }

        /// <summary>
        /// Waits for the task to end, then takes its outcome.
        /// </summary>
        public AsyncWcfResult(AsyncTaskResult<T> taskResult)
        {
            if (taskResult == null)
            {
                throw new ArgumentNullException("taskResult");
            }
            taskResult.AsyncWaitHandle.WaitOne();
            TaskId = taskResult.TaskId;
            Cancelled = taskResult.Cancelled;
            Result = taskResult.Result;
            if (taskResult.Exception != null)
            {
                Error = CreateFault(taskResult.Exception);
            }
        }

        [DataMember]
        public Guid TaskId { get; set; }

        [DataMember]
        public bool Cancelled { get; set; }

        [DataMember]
        public T Result { get; set; }

        [DataMember]
        public ExceptionFault Error { get; set; }

        protected virtual ExceptionFault CreateFault(Exception ex)
        {
            return new ExceptionFault(ex);
        }
    }

    /// <summary>
    /// <see cref="AsyncWcfResult{T}"/> whose error is a fault of type TException.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public class AsyncWcfResult<T, TException> : AsyncWcfResult<T> where TException : ExceptionFault, new()
    {
        public AsyncWcfResult()
        {
        }

        public AsyncWcfResult(AsyncTaskResult<T> taskResult)
            : base(taskResult)
        {
        }

        protected override ExceptionFault CreateFault(Exception ex)
        {
            TException fault = new TException();
            fault.UpdateExceptionInfos(ex);
            return fault;
        }

        private static Type[] GetKnownTypes()
        {
            return new[] { typeof(TException) };
        }
    }
}
