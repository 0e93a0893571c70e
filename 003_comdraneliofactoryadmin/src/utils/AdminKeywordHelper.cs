using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using com.dranelio.business.admin;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// Rules of the entity keywords (the words that the admin search matches) and of the URL
    /// fragments built from entity names.
    /// </summary>
    public static class AdminKeywordHelper
    {
        /// <summary>
        /// Keywords shorter than this are not stored nor searched.
        /// </summary>
        public const int MIN_KEYWORD_LENGTH = 2;

        private static readonly Regex HashtagRegex = new Regex(@"#(\w+)", RegexOptions.Compiled);

        /// <summary>
        /// Words too common to be keywords, for each Latin language that has a list.
        /// </summary>
        private static readonly Dictionary<AdminLanguage, HashSet<string>> ForbiddenKeywords = new Dictionary<AdminLanguage, HashSet<string>>
        {
            { AdminLanguage.English, new HashSet<string> { "the", "and", "of", "in", "on", "at", "to", "for", "vs" } },
            { AdminLanguage.British, new HashSet<string> { "the", "and", "of", "in", "on", "at", "to", "for", "vs" } },
            { AdminLanguage.French, new HashSet<string> { "le", "la", "les", "de", "des", "du", "et", "en", "au", "aux", "un", "une" } },
            { AdminLanguage.German, new HashSet<string> { "der", "die", "das", "und", "von", "im", "in", "am", "ein", "eine" } },
            { AdminLanguage.Italian, new HashSet<string> { "il", "lo", "la", "le", "gli", "di", "del", "della", "e", "in" } },
            { AdminLanguage.Spanish, new HashSet<string> { "el", "la", "los", "las", "de", "del", "y", "en" } },
        };

        /// <summary>
        /// Trimmed, lower-cased keyword, inner white space reduced to one space.
        /// </summary>
        public static string CleanKeyword(string keyword)
        {
            if (keyword == null)
                return string.Empty;
            return string.Join(" ", keyword.Trim().ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// True for a keyword that is empty once cleaned, shorter than MIN_KEYWORD_LENGTH, or one of
        /// the common words of the language.
        /// </summary>
        public static bool IsKeywordForbidden(AdminLanguage language, string keyword)
        {
            string cleaned = CleanKeyword(keyword);
            if (cleaned.Length < MIN_KEYWORD_LENGTH)
                return true;

            HashSet<string> forbidden;
            return ForbiddenKeywords.TryGetValue(language, out forbidden) && forbidden.Contains(cleaned);
        }

        /// <summary>
        /// The distinct keywords of a text: its lower-cased words (letters and digits), without the
        /// forbidden ones, in their order of appearance. "Paris Saint-Germain" gives
        /// { "paris", "saint", "germain" }.
        /// </summary>
        public static string[] SplitKeywords(string text, AdminLanguage language)
        {
            if (string.IsNullOrEmpty(text))
                return new string[0];

            var keywords = new List<string>();
            var word = new StringBuilder();
            foreach (char c in text + " ")
            {
                if (char.IsLetterOrDigit(c))
                {
                    word.Append(char.ToLowerInvariant(c));
                }
                else if (word.Length > 0)
                {
                    string keyword = word.ToString();
                    word.Clear();
                    if (!IsKeywordForbidden(language, keyword) && !keywords.Contains(keyword))
                        keywords.Add(keyword);
                }
            }
            return keywords.ToArray();
        }

        /// <summary>
        /// The distinct hashtags of a text, without their '#': "#Tennis and #tennis #RG2024" gives
        /// { "tennis", "rg2024" }.
        /// </summary>
        public static List<string> SplitHashtagKeyworlds(string text)
        {
            var hashtags = new List<string>();
            if (string.IsNullOrEmpty(text))
                return hashtags;

            foreach (Match match in HashtagRegex.Matches(text))
            {
                string hashtag = match.Groups[1].Value.ToLowerInvariant();
                if (!hashtags.Contains(hashtag))
                    hashtags.Add(hashtag);
            }
            return hashtags;
        }

        /// <summary>
        /// URL fragment of an entity name: the urlized name for a language written in the Latin
        /// alphabet, else (or when that gives nothing) the urlized original name.
        /// "Roland-Garros 2024" gives "roland-garros-2024".
        /// </summary>
        public static string BuildUrlFragment(string name, string originalName, AdminLanguage language)
        {
            string fragment = null;
            if (StringUtil.IsLatin((int)language))
                fragment = StringUtil.Urlize(name);
            if (string.IsNullOrEmpty(fragment))
                fragment = StringUtil.Urlize(originalName);
            return fragment ?? string.Empty;
        }
    }
}
