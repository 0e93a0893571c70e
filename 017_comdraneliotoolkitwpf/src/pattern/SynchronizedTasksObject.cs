using System;
using System.Threading;
using System.Windows;

namespace com.dranelio.toolkit.wpf.pattern
{
    /// <summary>
    /// Joins a known number of asynchronous tasks: each task's end callback is OnEndTasks, and
    /// once the last one has ended the given action runs on the UI thread.
    /// </summary>
    public class SynchronizedTasksObject
    {
        private int _remainingTasks;
        private readonly Action _onAllTasksEnded;

        public SynchronizedTasksObject(int amountOfTasks, Action onAllTasksEnded)
        {
            _remainingTasks = amountOfTasks;
            _onAllTasksEnded = onAllTasksEnded;
        }

        /// <summary>
        /// AsyncCallback of each task (the tasks are started with BeginInvoke).
        /// </summary>
        public void OnEndTasks(IAsyncResult ar)
        {
            if (Interlocked.Decrement(ref _remainingTasks) != 0 || _onAllTasksEnded == null)
                return;

            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(_onAllTasksEnded);
            else
                _onAllTasksEnded();
        }
    }
}
