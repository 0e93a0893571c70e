using com.dranelio.enums;

namespace com.dranelio.url.v6
{
    /// <summary>
	/// The static class PatternHelper allows to initialize and use pattern to use it. It contains all generic query patterns, create regex with
	///	parameter's pattern and replace localized prefix in page's pattern.
	/// </summary>
    internal static class PatternHelper
    {
        // Useful patterns
        internal static readonly string NGRAM_PATTERN = "{ngram}";
        /// <summary>
        /// These are placeholder tokens replaced within URL patterns. ID_PATTERN is filled with the
        /// reference id when page names are built.
        /// </summary>
        internal static readonly string PREFIX_PATTERN = "{prefix}";
        internal static readonly string URLNAME_PATTERN = "{u}";
        internal static readonly string NAME_PATTERN = "{n}";
        internal static readonly string URL_OR_NAME_PATTERN = "{un}";
        internal static readonly string ID_PATTERN = "{id}";

        #region Generic methods

        /// <summary>
        /// Replaces the prefix in a page pattern.
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="type"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        internal static string ReplaceLocalizedPrefix(string pattern, TypeNu type, Language lang)
        {
            // Types with no localized prefix have the placeholder replaced by an empty string.
            return pattern.Replace(PREFIX_PATTERN, GetPrefix(type, lang));
        }

        /// <summary>
        /// Gets the prefix.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="language">Language.</param>
        /// <returns></returns>
        internal static string GetPrefix(TypeNu Type, Language language)
        {
            switch (Type)
            {
                case TypeNu.Team:
                    switch (language)
                    {
                        case Language.French:
                            return "equipes";
                        case Language.Italian:
                            return "squadre";
                        case Language.Spanish:
                            return "equipos";
                        // Languages not listed get the English form.
                        default:
                            return "teams";
                    }
                case TypeNu.VideoChannel:
                    switch (language)
                    {
                        case Language.French:
                            return "chaine-video";
                        case Language.German:
                            return "videokanal";
                        case Language.Turkish:
                            return "video-kanali";
                        default:
                            return "video-channel";
                    }
                case TypeNu.Archive:
                // Archive and FullArchives share the same prefixes.
                case TypeNu.FullArchives:
                    switch (language)
                    {
                        case Language.French:
                            return "archives-sportives";
                        case Language.German:
                            return "sporter-arkiv";
                        case Language.Russian:
                            return "sporty-archiwum";
                        default:
                            return "sports-archives";
                    }
                // Type values not listed here have no prefix.
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
