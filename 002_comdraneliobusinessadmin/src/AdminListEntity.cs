/*
 * Holds an editable list entity for data-contract serialization: a name, a description, child
 * items, a data provider, a lock, associations, keywords and an internal name, on top of the
 * list-typed searchable base. Every settable property compares the incoming value with the stored
 * one and calls RaisePropertyChanged with a cached static event-args object only when they differ,
 * so assigning the same value twice notifies once. The constructors write fields directly, so
 * building an entity raises no change events and skips the Name and Description checks. Static
 * members describe the type as a whole: which data types need verification and which associations
 * a list may carry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminListEntity : AdminListSearchable, IAdminEntity, IAdminListItem
    {
        private string _name;
        private string _description;
        private ObservableCollection<AdminListItem> _children;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// The [DataMember] sits on the field itself because WasTranslated has no setter, so the
        /// serializer reads and writes the value here; other code can set it only through the
        /// four-argument constructor.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        private string _internalName;

        #region Constructors

        /// <summary>
        /// Builds an entity that was not translated by chaining with wasTranslated false.
        /// </summary>
        public AdminListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }   
        
        /// <summary>
        /// Children, Keywords and Associations start as empty collections so callers can add to
        /// them at once, and LockInfo starts as a new AdminLock, while Name, Description and
        /// InternalName stay null; DataContractSerializer does not run constructors, so a
        /// deserialized instance holds only what the payload supplies.
        /// </summary>
        public AdminListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _children = new ObservableCollection<AdminListItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Deserialization assigns through this setter, so an empty Name in incoming data throws
        /// there too.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Null and empty are both rejected unless Name is still unset and stays null, so
                // once set, Name can never be cleared. An empty string also raises
                // ArgumentNullException.
                if (String.IsNullOrEmpty(value) && _name != value)
                    throw new ArgumentNullException("Name");

                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }
        
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // Same rule as Name: null or empty throws unless still unset and staying null, so
                // Description cannot be cleared once set.
                if (String.IsNullOrEmpty(value) && _description != value)
                    throw new ArgumentNullException("Description");

                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }
        
        [DataMember]
        public ObservableCollection<AdminListItem> Children
        {
            get { return _children; }
            set
            {
                // A null assignment throws before anything changes, which together with the
                // constructor keeps Children non-null for normal callers.
                if (value == null) throw new ArgumentNullException("Children");
                // ObservableCollection is compared by reference, so assigning a different
                // collection with the same items still raises the event, while adding to or
                // removing from the current collection raises only that collection's own
                // CollectionChanged.
                if (_children != value)
                {
                    _children = value;
                    RaisePropertyChanged(_childrenPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                // No null check here: a null provider, from the constructor or an assignment, is
                // stored as is.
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

        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                // Unlike Children, Associations and Keywords accept null, so readers must allow
                // for it once either has been reassigned.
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

        #region IAdminEntity Members

        /// <summary>
        /// Hands back the shared static array, which is empty for lists, so callers get a
        /// zero-length array and never null.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        #endregion

        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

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

        #endregion

        #region Attributes

        /// <summary>
        /// Six data types, List among them; GetEntityTypesThatNeedVerification hands out this same
        /// array instance.
        /// </summary>
        private static readonly AdminDataType[] typesThatNeedVerification =
        {
            AdminDataType.List,
            AdminDataType.LiveCoverageGroup,
            AdminDataType.Slideshow,
            AdminDataType.Story,
            AdminDataType.Video,
            AdminDataType.VodGroup
        };

        /// <summary>
        /// Each event-args object is created once and reused by every instance, so a notification
        /// allocates nothing; the string must match its property name exactly, because listeners
        /// match on that name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        private static readonly PropertyChangedEventArgs _childrenPropertyChangedEventArgs = new PropertyChangedEventArgs("Children");

        #region Entity descriptor

        /// <summary>
        /// Returns the static array itself, not a copy, so writing to one of its elements would
        /// change the answer for every caller.
        /// </summary>
        public static AdminDataType[] GetEntityTypesThatNeedVerification()
        {
            return typesThatNeedVerification;
        }

        /// <summary>
        /// Possible associations for a list entity
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =  {};

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        #endregion 

        #endregion
    }
}
