using System;
using System.Collections.Generic;
using System.Threading;
using com.dranelio.logging;

namespace com.dranelio.asynchronous
{
    /// <summary>
    /// Runs an operation asynchronously (Begin/End pattern): each call is a task with an id,
    /// its result is handed to the callback as an <see cref="AsyncTaskResult{TOutput}"/>,
    /// and a running task can be cancelled by its id.
    /// </summary>
    public class AsyncTaskManager<TInput, TOutput>
    {
        /// <summary>
        /// The operation run by the tasks of this manager.
        /// </summary>
        public delegate TOutput AsyncTaskDelegate(TInput input);

        private readonly AsyncTaskDelegate _operation;
        private readonly Dictionary<Guid, AsyncTaskResult<TOutput>> _runningTasks = new Dictionary<Guid, AsyncTaskResult<TOutput>>();

        public AsyncTaskManager(AsyncTaskDelegate operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            _operation = operation;
        }

        /// <summary>
        /// Name of the operation run by the tasks.
        /// </summary>
        public string TaskName
        {
            get { return _operation.Method.DeclaringType == null ? _operation.Method.Name : _operation.Method.DeclaringType.Name + "." + _operation.Method.Name; }
        }

        /// <summary>
        /// Starts a task under a new id.
        /// </summary>
        public AsyncTaskResult<TOutput> CreateAsyncTask(TInput input, AsyncCallback callback, object state)
        {
            return CreateAsyncTask(input, Guid.NewGuid(), callback, state);
        }

        /// <summary>
        /// Starts a task under the given id; the callback receives its result when it ends or is cancelled.
        /// </summary>
        public AsyncTaskResult<TOutput> CreateAsyncTask(TInput input, Guid taskId, AsyncCallback callback, object state)
        {
            AsyncTaskResult<TOutput> task = new AsyncTaskResult<TOutput>(taskId, callback, state);
            lock (_runningTasks)
            {
                _runningTasks[taskId] = task;
            }
            ThreadPool.QueueUserWorkItem(delegate { Run(task, input); });
            return task;
        }

        /// <summary>
        /// Cancels a running task: it ends at once with Cancelled set, and the output of its operation is dropped.
        /// </summary>
        /// <returns>true if the task was running and is now cancelled.</returns>
        public bool CancelAsyncTask(Guid taskId)
        {
            AsyncTaskResult<TOutput> task;
            lock (_runningTasks)
            {
                if (!_runningTasks.TryGetValue(taskId, out task))
                {
                    return false;
                }
                _runningTasks.Remove(taskId);
            }
            return task.Cancel();
        }

        private void Run(AsyncTaskResult<TOutput> task, TInput input)
        {
            TOutput output = default(TOutput);
            Exception error = null;
            try
            {
                output = _operation(input);
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Task {0} ({1}) failed", task.TaskId, TaskName), e);
                error = e;
            }
            lock (_runningTasks)
            {
                AsyncTaskResult<TOutput> current;
                if (_runningTasks.TryGetValue(task.TaskId, out current) && current == task)
                {
                    _runningTasks.Remove(task.TaskId);
                }
            }
            task.Complete(output, error);
        }
    }
}
