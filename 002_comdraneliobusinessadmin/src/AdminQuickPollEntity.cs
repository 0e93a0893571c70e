/*
 * Holds the editable data of a quick poll for the admin side: a question, its choices, an attached
 * story element, plus the common provider, lock, association, keyword, translation and
 * internal-name state. Each settable property stores its field and raises a change notification
 * through the inherited RaisePropertyChanged only when the new value differs, using a cached
 * event-args instance. Members marked DataMember form the serialized shape. WasTranslated is
 * carried through its private field because its property has no setter. The allowed association
 * types come from one static array that all instances share.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminQuickPollEntity : AdminQuickPollSearchable, IAdminListable, IAdminEntity
    {
        #region Variables Privées

        private string _Question;
        private ObservableCollection<AdminQuickPollChoice> _items;
        private AdminStoryElement _story;

        #endregion

        #region Constructeur(s)

        /// <summary>
        /// Delegates to the full constructor with wasTranslated set to false, so a poll built this
        /// way starts as not translated.
        /// </summary>
        public AdminQuickPollEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {

        }

        /// <summary>
        /// Passes language and modification info to the base, then fills every reference field, so
        /// Items, Keywords, Associations, LockInfo and Story start as empty objects rather than
        /// null.
        /// </summary>
        public AdminQuickPollEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _items = new ObservableCollection<AdminQuickPollChoice>();
            // The story receives the same modificationInfo object that was handed to the base
            // constructor.
            _story = new AdminStoryElement(modificationInfo);
        }

        #endregion

        #region Properties

        [DataMember]
        public string Question
        {
            get { return _Question; }
            set
            {
                // Strings compare by value, so assigning an equal string raises no notification.
                if (_Question != value)
                {
                    _Question = value;
                    RaisePropertyChanged(_QuestionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminQuickPollChoice> Items
        {
            get { return _items; }
            set
            {
                // Compares references: replacing the collection with another instance notifies,
                // but adding or removing choices inside it does not raise this event, so listeners
                // must watch the collection itself.
                if (_items != value)
                {
                    _items = value;
                    RaisePropertyChanged(_itemsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminStoryElement Story
        {
            get { return _story; }
            set
            {
                if (_story != value)
                {
                    _story = value;
                    RaisePropertyChanged(_storyPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Each event-args object is created once for the type and reused by every instance and
        /// every raise, which avoids an allocation per change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _QuestionPropertyChangedEventArgs = new PropertyChangedEventArgs("Question");
        private static readonly PropertyChangedEventArgs _itemsPropertyChangedEventArgs = new PropertyChangedEventArgs("Items");
        private static readonly PropertyChangedEventArgs _storyPropertyChangedEventArgs = new PropertyChangedEventArgs("Story");

        #endregion

        #region Authorized Associations

        /// <summary>
        /// A single static array shared by every quick poll, where each entry pairs a data type
        /// with three flags passed to AuthorizedAssociation. Any element replaced in it is
        /// therefore seen by all instances.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
            {
                new AuthorizedAssociation(AdminDataType.Topic, false, false, false),
                new AuthorizedAssociation(AdminDataType.Event, true, false, true), 
                new AuthorizedAssociation(AdminDataType.Sport, true, true, false), 
                new AuthorizedAssociation(AdminDataType.Player, false, true, false), 
                new AuthorizedAssociation(AdminDataType.Organization, false, false, false), 
                new AuthorizedAssociation(AdminDataType.Team, false, false, false),
                new AuthorizedAssociation(AdminDataType.Application, false, false, false)
            };

        /// <summary>
        /// Returns the static array itself rather than a copy, so the instance property and the
        /// type-level field expose the same entries.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }
        #endregion

        #region Variables Privées - Common

        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// Serialized through the field because WasTranslated exposes only a getter. Apart from
        /// deserialization, the field is set only in the constructor.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        private string _internalName;

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");

        #endregion

        #region Properties - Common

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                if (_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Unlike the observable collections here, a List gives no change events of its own. Only
        /// assigning a different list instance notifies.
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Read-only: holds the value fixed at construction or restored from serialized data.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// Follows the same compare-then-notify pattern, and its cached event args are declared
        /// just after the property.
        /// </summary>
        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        #endregion
    }
}
