/*
 * Bundles one named asynchronous fetch: a client of type T obtained when the object is built,
 * success and error callbacks for a result of type U, and a stopwatch to time it. Subclasses
 * implement Fetch to begin the call and GetResults to end it. Start must run before Stop, because
 * Stop reads the stopwatch that Start creates.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.wcf.oxygen.admin.clients;
using System;
using System.Diagnostics;

namespace com.dranelio.oxygen.tools.helper
{
    public abstract class FetchState<T, U> where T : class, ISecuredClient, new()
    {
        #region Attributes
        private Stopwatch _sw;
        #endregion



        #region Public Properties
        public T Client
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public Action<U> OnSuccess
        {
            get;
            private set;
        }
        public Action<ExceptionFault> OnError
        {
            get;
            private set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The client is created here, so each FetchState holds its own client. OnError stays null
        /// when no error callback is given.
        /// </summary>
        public FetchState(string name, Action<U> onSuccess, Action<ExceptionFault> onError = null)
        {
            Client = OxygenClientHelper<T>.GetClient();
            Name = name;
            OnSuccess = onSuccess;
            OnError = onError;
        }
        #endregion



        #region Public methods

        public void Start()
        {
            _sw = Stopwatch.StartNew();
        }

        public long Stop()
        {
            _sw.Stop();
            return _sw.ElapsedMilliseconds;
        }

        #endregion



        #region Abstract methods

        public abstract void Fetch(Guid taskId, AsyncCallback callback);

        public abstract AsyncWcfResult<U> GetResults(IAsyncResult asyncResult);

        #endregion
    }
}
