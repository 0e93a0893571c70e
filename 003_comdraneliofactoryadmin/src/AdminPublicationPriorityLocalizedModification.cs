using com.dranelio.business.admin;

namespace com.dranelio.factory.admin
{

    /// <summary>
    /// Ties a publication priority modification to the one language it concerns.
    /// </summary>
    public class AdminPublicationPriorityLocalizedModification : AdminPublicationPriorityModification
    {
        /// <summary>
        /// Modification on AdminPublicationPriority, language is the one concerned by the modification
        /// </summary>
        /// <param name="type">type of modification</param>
        /// <param name="publicationPriority">modified publication priority</param>
        /// <param name="language">concerned language</param>
        public AdminPublicationPriorityLocalizedModification(PublicationPriorityModificationType type,AdminPublicationPriority publicationPriority,AdminLanguage language):
            base(type,publicationPriority)
        {
            Language = language;
        }

        public AdminLanguage Language { set; get; }
        
    }
}
