using System;
using System.Collections.Specialized;
using System.Text;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Keys and values of a URL query string. Values are kept as written in the query
    /// (no decoding, no encoding); ToString writes them back as "?key=value&amp;key2=value2".
    /// </summary>
    [Serializable]
    public class QueryStringCollection : NameValueCollection
    {
        public QueryStringCollection()
        {
        }

        /// <summary>
        /// Parses a query string, with or without its leading '?'.
        /// </summary>
        public QueryStringCollection(string query)
        {
            Add(query);
        }

        protected QueryStringCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Adds the parameters of a query string, with or without its leading '?'; null or empty adds nothing.
        /// </summary>
        public void Add(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return;
            }
            if (query[0] == '?')
            {
                query = query.Substring(1);
            }
            foreach (string parameter in query.Split('&'))
            {
                if (parameter.Length == 0)
                {
                    continue;
                }
                int separator = parameter.IndexOf('=');
                if (separator < 0)
                {
                    Add(parameter, string.Empty);
                }
                else
                {
                    Add(parameter.Substring(0, separator), parameter.Substring(separator + 1));
                }
            }
        }

        /// <summary>
        /// The query string, starting with '?', or an empty string when there is no parameter.
        /// </summary>
        public override string ToString()
        {
            StringBuilder query = new StringBuilder();
            foreach (string key in AllKeys)
            {
                string[] values = GetValues(key);
                if (values == null)
                {
                    values = new string[] { string.Empty };
                }
                foreach (string value in values)
                {
                    query.Append(query.Length == 0 ? '?' : '&');
                    query.Append(key).Append('=').Append(value);
                }
            }
            return query.ToString();
        }
    }
}
