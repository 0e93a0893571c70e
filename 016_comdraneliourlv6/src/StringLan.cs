/*
 * Pairs a string with a language to serve as a dictionary key, equal only when both match exactly.
 */
using System;
using com.dranelio.enums;

namespace com.dranelio.url.v6
{
    internal class StringLan
    {
        internal Language Language { get; private set; }

        internal string Str;

        protected StringLan(string s, Language l)
        {
            Language = l;
            Str = s;
        }

        public static StringLan Create(string s, Language l)
        {
            // The aliasurlid key, matched ignoring case, is stored with Language.NotSet so its key
            // is the same for any language.
            if (s.Equals("aliasurlid", StringComparison.OrdinalIgnoreCase)) return new StringLan(s, Language.NotSet);

            return new StringLan(s, l);
        }

        public override bool Equals(object obj)
        {
            var o = obj as StringLan;

            // Str uses ordinal, case-sensitive equality.
            return
                o != null
                && o.Language == Language
                && o.Str == Str
                ;
        }

        public override int GetHashCode()
        {
            return (13
                    + 7 * Str.GetHashCode())
                   * 7
                   + Language.GetHashCode();
        }
    }
}
