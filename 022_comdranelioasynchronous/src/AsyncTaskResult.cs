/*
 * Holds the state and outcome of one task and implements IAsyncResult for it. The manager's worker
 * calls Complete when the operation returns, and CancelAsyncTask calls Cancel, possibly at the
 * same moment on another thread. Whichever takes _sync first sets _completed, and the later call
 * does nothing. Only that first call runs Finish, which signals the wait handle and then invokes
 * the callback.
 */
using System;
using System.Threading;

namespace com.dranelio.asynchronous
{
    /// <summary>
    /// State and outcome of a task started by an <see cref="AsyncTaskManager{TInput,TOutput}"/>.
    /// </summary>
    public class AsyncTaskResult<T> : IAsyncResult
    {
        /// <summary>
        /// Guards _completed together with the Result, Exception and Cancelled writes, so readers
        /// never see a half-finished outcome.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// A manual-reset event stays set once set, so a WaitOne after completion, as
        /// AsyncWcfResult does, returns at once.
        /// </summary>
        private readonly ManualResetEvent _waitHandle = new ManualResetEvent(false);
        private readonly AsyncCallback _callback;
        private bool _completed;

        internal AsyncTaskResult(Guid taskId, AsyncCallback callback, object state)
        {
            TaskId = taskId;
            _callback = callback;
            AsyncState = state;
        }

        public Guid TaskId { get; private set; }

        public bool Cancelled { get; private set; }

        /// <summary>
        /// Output of the operation (default when it failed or was cancelled).
        /// </summary>
        public T Result { get; private set; }

        /// <summary>
        /// Exception thrown by the operation, if any.
        /// </summary>
        public Exception Exception { get; private set; }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return _waitHandle; }
        }

        /// <summary>
        /// The operation always runs on a thread-pool thread.
        /// </summary>
        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { lock (_sync) { return _completed; } }
        }

        internal void Complete(T result, Exception exception)
        {
            lock (_sync)
            {
                // A task already cancelled keeps Cancelled set and its default Result, so the late
                // output is dropped.
                if (_completed)
                {
                    return;
                }
                Result = result;
                Exception = exception;
                _completed = true;
            }
            // Runs outside the lock so that the wait handle and the callback do not run while
            // _sync is held.
            Finish();
        }

        internal bool Cancel()
        {
            lock (_sync)
            {
                if (_completed)
                {
                    return false;
                }
                Cancelled = true;
                _completed = true;
            }
            Finish();
            return true;
        }

        private void Finish()
        {
            // The handle is set before the callback runs, so a callback that waits on
            // AsyncWaitHandle does not block.
            _waitHandle.Set();
            if (_callback != null)
            {
                _callback(this);
            }
        }
    }
}
