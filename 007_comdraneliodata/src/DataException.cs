using System;

namespace com.dranelio.data
{
    /// <summary>
    /// Error raised by the data layer. AllowRetry marks a failure that DbHelper may run again
    /// after a pause of at least MilisecondsMinSleep milliseconds.
    /// </summary>
    [Serializable]
    public class DataException : System.Data.DataException
    {
        private readonly bool _allowRetry;
        private readonly int _milisecondsMinSleep;

        public DataException(string message) : base(message) { }

        public DataException(string message, Exception innerException) : base(message, innerException) { }

        public DataException(string message, Exception innerException, bool allowRetry, int milisecondsMinSleep)
            : base(message, innerException)
        {
            _allowRetry = allowRetry;
            _milisecondsMinSleep = milisecondsMinSleep;
        }

        /// <summary>True when the failed request may be run again.</summary>
        public bool AllowRetry { get { return _allowRetry; } }

        /// <summary>Shortest pause, in milliseconds, before the request is run again.</summary>
        public int MilisecondsMinSleep { get { return _milisecondsMinSleep; } }
    }
}
