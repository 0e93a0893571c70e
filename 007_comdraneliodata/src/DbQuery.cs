using System;

namespace com.dranelio.data
{
    /// <summary>
    /// SQL text of a named query read from the query table of a MySQL database, kept by
    /// DbQueryCache. A cached entry is read again once it is older than LIFETIME.
    /// </summary>
    internal class DbQuery
    {
        private static readonly TimeSpan LIFETIME = TimeSpan.FromMinutes(10);
        private readonly DateTime _loaded;

        internal DbQuery(string name, string code)
        {
            Name = name;
            Code = code;
            _loaded = DateTime.UtcNow;
        }

        internal string Name { get; private set; }

        internal string Code { get; private set; }

        internal bool IsValid()
        {
            return !string.IsNullOrEmpty(Code) && DateTime.UtcNow - _loaded < LIFETIME;
        }
    }
}
