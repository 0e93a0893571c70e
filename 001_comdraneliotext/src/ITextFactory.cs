namespace com.dranelio.text
{
    /// <summary>
    /// The Common modes report the id of the set an entity belongs to instead of the entity's own
    /// id.
    /// </summary>
    public enum SearchAndReplaceMode
    {
        /// <summary>
        /// Check all occurences and replace each one of them with targeted id.
        /// </summary>
        All,
        /// <summary>
        /// Check first occurence and replace it with targeted id.
        /// </summary>
        First,
        /// <summary>
        /// Check all occurences and replace each one of them with targeted id. Si l'entité trouvée fait partie d'un ensemble, c'est l'id de l'ensemble qui est retourné.
        /// </summary>
        AllCommon,
        /// <summary>
        /// Check first occurence and replace it with targeted id. Si l'entité trouvée fait partie d'un ensemble, c'est l'id de l'ensemble qui est retourné.
        /// </summary>
        FirstCommon,
    }

    public enum LanguageMode
    {
        /// <summary>
        /// Chars are converted by cCharToUtf8, then lowercased.
        /// </summary>
        International,
        /// <summary>
        /// Usefull to ignore case and diacritics such as é, à, ô, ï, ... 
        /// </summary>
        Latin,
        /// <summary>
        /// No case and diacritics to ignore.
        /// </summary>
        Chinese
    }
}
