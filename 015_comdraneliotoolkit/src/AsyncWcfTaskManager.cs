/*
 * Runs one operation through an AsyncTaskManager and exposes its create and cancel calls to WCF
 * service code, turning any exception they throw into a FaultException carrying an ExceptionFault.
 * The inner manager is built once in the constructor. Each later call logs its arguments and the
 * task name, then delegates. The result of CreateAsyncTask is the IAsyncResult a Begin method
 * hands back, and AsyncWcfHelper.EndAsyncTask later casts it back to AsyncTaskResult.
 */
using System;
using System.ServiceModel;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Async/Await Helper for WCF.
    /// </summary>
    public class AsyncWcfTaskManager<TInput, TOutput>
    {
        /// <summary>
        /// Task manager which provides async task tracking capability
        /// on operation needed to be asynchronized
        /// </summary>
        private AsyncTaskManager<TInput, TOutput> _operationAsyncManager;

        
        
        /// <summary>
        /// Create an Async/Await Operation. target operation is asynchronized by AsyncTaskManager.
        /// </summary>
        public AsyncWcfTaskManager(AsyncTaskManager<TInput, TOutput>.AsyncTaskDelegate operation)
        {
            // Target and Method are read from the delegate here, so a null operation throws at
            // this point, before any inner manager exists.
            Log.Debug(string.Format("Constructor AsyncWcfTaskManager(operation.Target {0}, operation.Method.Name {1})",
                                operation.Target, operation.Method.Name));
            _operationAsyncManager = new AsyncTaskManager<TInput, TOutput>(operation);
            
        }

        /// <summary>
        /// API-1: <see cref="AsyncTaskManager{TInput,TOutput}"></see>
        /// </summary>
        public AsyncTaskResult<TOutput> CreateAsyncTask(TInput input, AsyncCallback callback, object state)
        {
            Log.Debug("AsyncWcfTaskManager.CreateAsyncTask(TInput input {0}, AsyncCallback callback {1}, object state{2}) TaskName {3}",
                input, callback, state, _operationAsyncManager.TaskName);

            try
            {
                // The try covers only this call, so it converts exceptions raised while the task
                // is being created, not anything thrown after it returns.
                return _operationAsyncManager.CreateAsyncTask(input, callback, state);
            }
            catch (Exception e)
            {
                Log.Error("CreateAsyncTask", e);
                // The error is logged, then rethrown as FaultException<ExceptionFault> so that WCF
                // returns a typed fault instead of the raw exception.
                throw new FaultException<ExceptionFault>(new ExceptionFault(e));
            }
        }

        /// <summary>
        /// API-2: <see cref="AsyncTaskManager{TInput,TOutput}"></see>
        /// </summary>
        public AsyncTaskResult<TOutput> CreateAsyncTask(TInput input, Guid taskId, AsyncCallback callback, object state)
        {
            Log.Debug("AsyncWcfTaskManager.CreateAsyncTask(TInput input {0}, Guid taskId {1}, AsyncCallback callback {2}, object state{3}) TaskName {4}",
                input, taskId, callback, state, _operationAsyncManager.TaskName);
            try
            {
                // This overload lets the caller fix the task id, which the caller can later pass
                // to CancelAsyncTask.
                return _operationAsyncManager.CreateAsyncTask(input, taskId, callback, state);
            }
            catch (Exception e)
            {
                Log.Error("CreateAsyncTask(Guid taskId {0})", e, taskId);
                throw new FaultException<ExceptionFault>(new ExceptionFault(e));
            }
        }

        /// <summary>
        /// Returns the inner manager's answer unchanged; a failure becomes the same fault as task
        /// creation.
        /// </summary>
        public bool CancelAsyncTask(Guid taskId)
        {
            Log.Debug("AsyncWcfTaskManager.CancelAsyncTask(Guid taskId {0}) TaskName {1}",
                taskId, _operationAsyncManager.TaskName);
            try
            {
                return _operationAsyncManager.CancelAsyncTask(taskId);
            }
            catch (Exception e)
            {
                Log.Error("CancelAsyncTask", e);
                throw new FaultException<ExceptionFault>(new ExceptionFault(e));
            }
        }
    }
}
