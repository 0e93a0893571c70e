/*
 * Builds MySQL statement text from named query templates stored in a database. BuildMySQLQuery
 * gets the template through GetSqlCode, which first checks a per-database cache. On a miss, or for
 * an entry whose IsValid is false, it loads the template's TEXT column through DbHelper and
 * registers it. The arguments are then escaped or formatted and substituted into the template's
 * composite-format placeholders. The cache is shared by all threads and guarded by one
 * reader-writer lock: lookups share it, and registrations hold it exclusively.
 */
using System.Data;
using System.Threading;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace com.dranelio.data
{
    static class DbQueryCache
    {
        private const string MYSQL_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private const string MYSQL_DISABLE_ESPACE_START_DELIMITER = "<mysql:raw>";
        private const string MYSQL_DISABLE_ESPACE_END_DELIMITER = "</mysql:raw>";
        #region Caching Mechanism
        /// <summary>
        /// Maps each database to its own name-to-query dictionary, so the same query name can hold
        /// different text per database.
        /// </summary>
        private static Dictionary<Database, Dictionary<string, DbQuery>> s_mysqlCachedQueries = new Dictionary<Database, Dictionary<string, DbQuery>>();
        private static ReaderWriterLock s_locker = new ReaderWriterLock();
        #endregion
        /// <summary>
        /// A value wrapped in the raw delimiters is returned unwrapped and unescaped, so
        /// &lt;mysql:raw&gt;NOW()&lt;/mysql:raw&gt; yields NOW(). Otherwise backslashes, single
        /// quotes and question marks each get a leading backslash, so it's becomes it\'s.
        /// </summary>
        private static string Escape(string StringToEscape)
        {
            string tmp = StringToEscape;
            //use this string - "<mysql:raw>{0}</mysql:raw>" - to disable escaping for particular parameters
            if (StringToEscape.StartsWith(MYSQL_DISABLE_ESPACE_START_DELIMITER) && StringToEscape.EndsWith(MYSQL_DISABLE_ESPACE_END_DELIMITER))
            {
                return tmp.Substring(MYSQL_DISABLE_ESPACE_START_DELIMITER.Length, tmp.Length - MYSQL_DISABLE_ESPACE_START_DELIMITER.Length - MYSQL_DISABLE_ESPACE_END_DELIMITER.Length);

            }
            tmp = tmp.Replace(@"\", @"\\");//this has to be first to avoid escaping our own prevent chars below
            tmp = tmp.Replace(@"'", @"\'");
            tmp = tmp.Replace(@"?", @"\?");
            return tmp;
        }


        private static string GetSqlCode(Database DbName, string Name)
        {
            if (string.IsNullOrEmpty(Name)) throw new ArgumentOutOfRangeException("Name", com.dranelio.data.Properties.Resources.Arg_NullOrEmpty);
            DbQuery cached = null;
            if (!TryGetQuery(DbName, Name, out cached))
            {
                // The name is escaped for backslashes and quotes before it is placed into the
                // lookup statement taken from the resources.
                string safeName = Name.Replace(@"\", @"\\").Replace(@"'", @"\'");
                string sql = string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.DbQueryCache_GetQueryMySql, safeName);
                DbHelper helper = DbHelper.Create(DbName);
                IDataReader reader = null;
                try
                {
                    reader = helper.ExecuteReader(sql, CommandType.Text);
                    // Only the first returned row is read. No row means the name is unknown for
                    // that database, and a DataException is thrown after the finally block closes
                    // the reader.
                    if (reader.Read())
                    {
                        cached = new DbQuery(Name, reader.GetString(reader.GetOrdinal("TEXT")));
                        RegisterQuery(DbName, cached);
                    }
                    else
                    {
                        throw new DataException(string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.DbQueryCache_QueryNotFound, Name, DbName));
                    }
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
            }
            return cached.Code;
        }
        private static void RegisterQuery(Database DbName, DbQuery query)
        {
            s_locker.AcquireWriterLock(Timeout.Infinite);
            try
            {
                Dictionary<string, DbQuery> theDatabase = null;
                if (!s_mysqlCachedQueries.TryGetValue(DbName, out theDatabase))
                {
                    theDatabase = new Dictionary<string, DbQuery>();
                    s_mysqlCachedQueries.Add(DbName, theDatabase);
                }
                // Indexer assignment replaces any entry of the same name, so when two threads miss
                // and load at once, the later registration wins.
                theDatabase[query.Name] = query;
            }
            finally { s_locker.ReleaseWriterLock(); }
        }
        private static bool TryGetQuery(Database DbName, string Name, out DbQuery query)
        {
            DbQuery cachedQuery = null;
            s_locker.AcquireReaderLock(Timeout.Infinite);
            try
            {
                Dictionary<string, DbQuery> theDatabase = null;
                if (s_mysqlCachedQueries.TryGetValue(DbName, out theDatabase))
                {
                    theDatabase.TryGetValue(Name, out cachedQuery);
                }
            }
            finally
            {
                s_locker.ReleaseReaderLock();
                // The out value is set even for an invalid entry, but the return value reports
                // false, so GetSqlCode reloads it.
                query = cachedQuery;
            }
            return query != null && query.IsValid();
        }
        internal static string BuildMySQLQuery(Database DbName, string Name, params object[] args)
        {
            string sqlCode = GetSqlCode(DbName, Name);
            // The caller's array is copied so escaping does not change the arguments passed in.
            // Strings are escaped, DateTime values become yyyy-MM-dd HH:mm:ss text in the
            // invariant culture, and other values are formatted as they are.
            object[] newParams = new Object[args.Length];
            args.CopyTo(newParams, 0);
            for (int i = 0; i < newParams.Length; i++)
            {
                if (newParams[i] is string)
                {
                    newParams[i] = Escape(newParams[i] as string);
                }
                else if (newParams[i] is DateTime)
                {
                    newParams[i] = ((DateTime)newParams[i]).ToString(MYSQL_DATETIME_FORMAT, CultureInfo.InvariantCulture);
                }
            }
            return string.Format(CultureInfo.InvariantCulture, sqlCode, newParams);
        }
    }
}
