/*
 * Holds a season's editable data as a serializable contract object: a name and a Current flag,
 * plus provider, lock, association, keyword and translation-flag members. Setters store and notify
 * only on a real change, each reusing one cached args instance. The season's association table is
 * empty, so AuthorizedAssociations returns a zero-length array.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminSeasonEntity : AdminSeasonSearchable, IAdminEntity
    {
        #region property changed

        /// <summary>
        /// One args instance per property is shared across all calls. The literal must equal the
        /// property name, so keep the two in step.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs =
            new PropertyChangedEventArgs("Name");

        private static readonly PropertyChangedEventArgs _currentPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Current");        

        #endregion

        #region authorized associations

        /// <summary>
        /// A zero-length array rather than null, so a loop over AuthorizedAssociations just does
        /// nothing.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[0];        

        #endregion

        #region common properties

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs
            = new PropertyChangedEventArgs("DataProvider");

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs
            = new PropertyChangedEventArgs("LockInfo");

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs
            = new PropertyChangedEventArgs("Associations");

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs
            = new PropertyChangedEventArgs("Keywords");

        #endregion

        #region fields

        private string _name;

        /// <summary>
        /// The flag is stored per instance. Nothing in this class stops several seasons from being
        /// current at once.
        /// </summary>
        private bool _current;

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// DataMember sits on the field because WasTranslated is get-only.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        private string _internalName;

        #endregion

        #region constructor

        /// <summary>
        /// Calls the four-argument constructor with wasTranslated false.
        /// </summary>
        public AdminSeasonEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Sets up a new lock and empty collections, so those getters start non-null. The name is
        /// left null.
        /// </summary>
        public AdminSeasonEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;

            // Spelled out, though it matches the bool default: a new season starts not current.
            _current = false;
        }
        #endregion        

        #region properties

        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Ordinal, case-sensitive string comparison decides whether a rename counts as a
                // change.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool Current
        {
            get { return _current; }
            set
            {
                // Setting true twice raises one notification, only on the false-to-true step.
                if (_current != value)
                {
                    _current = value;
                    RaisePropertyChanged(_currentPropertyChangedEventArgs);
                }
            }
        }
        
        #endregion

        #region common properties

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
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
            get
            {
                return _lockInfo;
            }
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
            get
            {
                return _associations;
            }
            set
            {
                // Plain List, compared by reference: only replacing the list notifies, and item
                // edits stay silent.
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
            get
            {
                return _keywords;
            }
            set
            {
                // Changes to items inside the existing collection never reach this setter.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                // Returns the same shared empty array for every season.
                return EntityAuthorizedAssociations;
            }
        }

        public bool WasTranslated
        {
            get
            {
                // Set only by the constructor or from the serialized field.
                return _wasTranslated;
            }
        }

        #endregion

        #region internal

        [DataMember]
        public string InternalName
        {
            get
            {
                return _internalName;
            }
            set
            {
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Its declaration after the property is harmless, because static initializers run before
        /// any instance is built.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("InternalName");

        #endregion

        
    }
}
