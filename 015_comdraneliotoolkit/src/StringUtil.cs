using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using com.dranelio.enums;

namespace com.dranelio.toolkit
{
    public static class StringUtil
    {
        /// <summary>
        /// Languages written in the Latin alphabet.
        /// </summary>
        private static readonly HashSet<int> s_LatinLanguages = new HashSet<int>
        {
            (int)Language.English, (int)Language.German, (int)Language.British, (int)Language.French,
            (int)Language.Italian, (int)Language.Dutch, (int)Language.Spanish, (int)Language.Swedish,
            (int)Language.Portuguese, (int)Language.Turkish, (int)Language.Danish, (int)Language.Finnish,
            (int)Language.Norwegian, (int)Language.Polish, (int)Language.Romanian, (int)Language.Hungarian,
            (int)Language.Czech
        };

        /// <summary>
        /// True when the language (a <see cref="Language"/> value) is written in the Latin alphabet.
        /// </summary>
        public static bool IsLatin(int language)
        {
            return s_LatinLanguages.Contains(language);
        }

        /// <summary>
        /// Cuts the text to at most maxLength characters, at the end of a whole word when there is one.
        /// </summary>
        public static string TrimCompleteWordsToLength(this string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
            {
                return text;
            }
            string cut = text.Substring(0, maxLength);
            // The cut falls between two words when the next character is a space.
            if (!char.IsWhiteSpace(text[maxLength]))
            {
                int lastSpace = cut.LastIndexOf(' ');
                if (lastSpace > 0)
                {
                    cut = cut.Substring(0, lastSpace);
                }
            }
            return cut.TrimEnd();
        }

        /// <summary>
        /// Makes a URL fragment of a Latin text: lower case, without accents, words joined by '-'.
        /// </summary>
        public static string Urlize(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string decomposed = text.ToLowerInvariant().Normalize(NormalizationForm.FormD);
            StringBuilder result = new StringBuilder(decomposed.Length);
            bool pendingDash = false;
            foreach (char c in decomposed)
            {
                UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(c);
                if (category == UnicodeCategory.NonSpacingMark)
                {
                    continue;
                }
                if (char.IsLetterOrDigit(c))
                {
                    if (pendingDash && result.Length > 0)
                    {
                        result.Append('-');
                    }
                    pendingDash = false;
                    result.Append(c);
                }
                else
                {
                    pendingDash = true;
                }
            }
            return result.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// URL-encodes a text (for languages not written in the Latin alphabet).
        /// </summary>
        public static string UrlEncode(string text)
        {
            return HttpUtility.UrlEncode(text);
        }

        /// <summary>
        /// URL fragment of a text in the given language: urlized for Latin languages, else URL-encoded.
        /// </summary>
        public static string DranelioUrlize(int language, string text)
        {
            return IsLatin(language) ? Urlize(text) : UrlEncode(text);
        }

        /// <summary>
        /// Splits a text into its distinct words.
        /// </summary>
        public static List<string> Tokenize(string text, bool caseSensitive)
        {
            List<string> tokens = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return tokens;
            }
            HashSet<string> seen = new HashSet<string>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            foreach (string token in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                if (seen.Add(token))
                {
                    tokens.Add(token);
                }
            }
            return tokens;
        }

        /// <summary>
        /// Writes the items of a collection as "[item1, item2]" (for logs); "null" for no collection.
        /// </summary>
        public static string ArrayToString(IEnumerable items)
        {
            if (items == null)
            {
                return "null";
            }
            StringBuilder result = new StringBuilder("[");
            bool first = true;
            foreach (object item in items)
            {
                if (!first)
                {
                    result.Append(", ");
                }
                result.Append(item);
                first = false;
            }
            return result.Append(']').ToString();
        }
    }
}
