#region Using directives
using System;
using System.IO;
using com.dranelio.logging;
#endregion

namespace com.dranelio.caching
{
    public abstract class FileWatcherCache<T> : IDisposable
    {
        /// <summary>
        /// This field is static, so it is shared by every instance of the same closed generic type,
        /// and reloads of unrelated files contend on it.
        /// </summary>
        protected static readonly object _locker = new object();

        /// <summary>
        /// File change events often come in bursts; until the value is reloaded, at most one
        /// invalidation is taken per 30 s window. Once reloaded, the next event invalidates again.
        /// </summary>
        private static readonly TimeSpan ReloadGap = TimeSpan.FromSeconds(30);

        private T _value;
        private bool _isInitialsed;

        private FileSystemWatcher _watcher;
        private DateTime _lastReload;
        private System.IO.FileInfo _configFile;

        protected abstract T LoadConfig();

        protected FileWatcherCache(System.IO.FileInfo configFile)
        {
            this._configFile = configFile;

            // When the file is missing no watcher is created, so the value is loaded once and
            // never reset.
            if (_configFile.Exists)
                InitFSW();
            else
                Log.Warn("Unable to find configuration file: " + configFile.FullName);
        }


        public T Value
        {
            get
            {
                // Double-checked lazy load; the lock makes concurrent first readers call
                // LoadConfig only once. The value is read before the check, so a reset between
                // the check and the return cannot hand back the cleared value.
                T value = _value;
                if (!_isInitialsed)
                {
                    lock (_locker)
                    {
                        if (!_isInitialsed)
                        {
                            _value = this.LoadConfig();
                            _isInitialsed = true;
                        }
                        value = _value;
                    }
                }
                return value;
            }
        }

        protected System.IO.FileInfo ConfigFile
        {
            get { return this._configFile; }
        }

        private void InitFSW()
        {
            try
            {
                _watcher = new FileSystemWatcher();
                _watcher.Path = _configFile.DirectoryName;
                _watcher.Filter = _configFile.Name;
                // Size, last write and creation time are watched so that both edits and file
                // replacement raise Changed.
                _watcher.NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
                _watcher.Changed += Config_Changed;
                _watcher.EnableRaisingEvents = true;
            }
            catch (Exception e)
            {
                Log.Error("Unable to set up FileSystemWatcher.", e);
            }
        }

        private void Config_Changed(object sender, FileSystemEventArgs e)
        {
            // need to lock on shared object because reload can occur in multiple thread at any time

            if (_isInitialsed || DateTime.Now.Subtract(_lastReload) > ReloadGap)
                lock (_locker)
                {
                    // make sure we are not messing up with other thread
                    if (_isInitialsed || DateTime.Now.Subtract(_lastReload) > ReloadGap)
                    {
                        // Only the cached value is cleared; the next Value read reloads it.
                        // Clearing inside the lock keeps the reset atomic with respect to the
                        // loader.
                        _isInitialsed = false;
                        _value = default(T);
                        _lastReload = DateTime.Now;
                    }
                }
        }

        public void Dispose()
        {
            if (_watcher != null)
                _watcher.Dispose();
        }
    }
}
