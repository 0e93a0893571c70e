using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;

using com.dranelio.enums;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in CH_URL_REDIRECTION_DEFINITION table.
    /// </summary>
    public class UrlRedirection : Dictionarizable
    {
        private String _pattern;
        private Regex _regex;

        /// <summary>
        /// Gets the name of the redirection.
        /// </summary>
        public String Name { get; private set; }

        /// <summary>
        /// Gets the type of the redirection.
        /// </summary>
        public RedirectionType Type { get; private set; } 

        /// <summary>
        /// Gets the match pattern. It contains a regex if the type of the URL redirection is Match.
        /// </summary>
        public String Pattern
        {
            get
            {
                return this._pattern;
            }
            private set
            {
                this._pattern = value;
                // The regex is built only for Match redirections and depends on Type, so Type must
                // be set before Pattern; in any other order no regex is built.
                if (this.Type == RedirectionType.Regex)
                {
                    // An invalid pattern throws an ArgumentException here, which stops the fill or
                    // the copy.
                    this._regex = new Regex(value);
                }
            }
        }

        /// <summary>
        /// Gets the evaluator.
        /// </summary>
        public Regex Regex
        {
            get
            {
                return this._regex;
            }
            // The setter discards its value; the regex is only ever set through Pattern.
            private set
            {
            }
        }

        /// <summary>
        /// Gets the replacement pattern.
        /// </summary>
        public String Replacement { get; private set; }

        /// <summary>
        /// Gets the HTTP redirection code.
        /// </summary>
        public HttpStatusCode Code { get; private set; }

        /// <summary>
        /// Parameterless constructor used for JSON deserialization.
        /// </summary>
        public UrlRedirection() : base()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public UrlRedirection(UrlRedirection source)
            : base(source)
        {
            this.Name = source.Name;
            this.Type = source.Type;
            // Type is set on the line before, so setting Pattern here rebuilds the regex for Match
            // types rather than sharing the source's instance.
            this.Pattern = source.Pattern;
            this.Replacement = source.Replacement;
            this.Code = source.Code;
        }

        /// <summary>
        /// Fills a newly instantiated object with the information found in the given row.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="row"></param>
        internal override void Fill(String key, DataRow row, StyxCache cache, List<DataRowCollection> linksCollection)
        {
            base.Fill(key, row, cache, linksCollection);

            this.Name         = (String)row["URD_NAME_CH"];
            // Type must be read before Pattern, since the Pattern setter decides from it whether
            // to build a regex.
            this.Type         = (RedirectionType)row["URT_ID"];
            this.Pattern      = (String)row["URD_PATTERN_CH"];
            this.Replacement  = (String)row["URD_REPLACEMENT_CH"];
            // The stored number is cast straight to an HTTP status code, for example 301 becomes
            // MovedPermanently.
            this.Code         = (HttpStatusCode)row["URD_HTTPCODE_NU"];
        }
    }
}
