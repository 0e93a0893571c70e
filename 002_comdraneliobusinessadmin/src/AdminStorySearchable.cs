/*
 * Fixes the entity type to Story on its base class and adds two references, an associated entity
 * and a topic. Each setter stores a new reference and hands cached args to RaisePropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminStorySearchable : AdminEntityCommentsDeactivable
    {
        static private readonly PropertyChangedEventArgs _associatedEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("AssociatedEntity");
        /// <summary>
        /// Protected, so derived classes can write the field directly and bypass the change event.
        /// </summary>
        protected IAdminReference _associatedEntity;

        static private readonly PropertyChangedEventArgs _topicPropertyChangedEventArgs = new PropertyChangedEventArgs("Topic");
        private IAdminReference _topic;

        #region Contructor
        /// <summary>
        /// Callers choose only the language and modification info; AdminDataType.Story is passed
        /// for them.
        /// </summary>
        public AdminStorySearchable( AdminLanguage language, AdminUserDate modificationInfo) : base( AdminDataType.Story, language, modificationInfo)
        {
        }
        #endregion

        #region Objects
        [DataMember]
        public IAdminReference AssociatedEntity
        {
            get { return _associatedEntity; }
            set
            {
                // Both operands are interface-typed, so != tests reference identity, and an equal
                // but distinct object still counts as a change.
                if (_associatedEntity != value)
                {
                    _associatedEntity = value;
                    RaisePropertyChanged(_associatedEntityPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public IAdminReference Topic
        {
            get { return _topic; }
            set
            {
                if (_topic != value)
                {
                    _topic = value;
                    RaisePropertyChanged(_topicPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
