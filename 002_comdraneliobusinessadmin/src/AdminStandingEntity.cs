/*
 * Holds an editable standing entity for data-contract serialization: original and translated
 * netsport names, an optional category, a match type, result rows and a template, plus the data
 * provider, lock, associations, keywords, translation flag and internal name in the same shape as
 * the other admin entities. Every settable property compares with the stored value and calls
 * RaisePropertyChanged with a cached static event-args object only on a change, without validating
 * input. Its static descriptor lists ten data types a standing may be associated with, and
 * AuthorizedAssociations exposes it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminStandingEntity : AdminStandingSearchable, IAdminEntity
    {
        private string _originalNetsportName;
        private string _translatedNetsportName;
        private int? _category;
        private MatchType _type;
        private ObservableCollection<AdminStandingResultRow> _rows;
        private StandingTemplate _template;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// Serialized at field level because WasTranslated has only a getter; after construction,
        /// only deserialization changes it.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        private string _internalName;

        /// <summary>
        /// Builds an entity that was not translated by chaining with wasTranslated false.
        /// </summary>
        public AdminStandingEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }  
        
        /// <summary>
        /// Rows, Keywords and Associations start empty and LockInfo starts as a new AdminLock,
        /// written to fields so no events fire; the names, Template and InternalName stay null,
        /// Category stays null and Type keeps its field default.
        /// </summary>
        public AdminStandingEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _rows = new ObservableCollection<AdminStandingResultRow>();
        }

        #region Properties

        [DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportName
        {
            get { return _translatedNetsportName; }
            set
            {
                if (_translatedNetsportName != value)
                {
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? Category
        {
            get { return _category; }
            set
            {
                // Category is nullable, so having no category differs from 0; the lifted != treats
                // null to 5 and 5 to null as changes and null to null as none.
                if (_category != value)
                {
                    _category = value;
                    RaisePropertyChanged(_categoryPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public MatchType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged(_typePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Rows starts empty but, unlike AdminListEntity.Children, accepts null on assignment; it
        /// is compared by reference, so a new collection with equal rows still raises the event.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminStandingResultRow> Rows
        {
            get { return _rows; }
            set
            {
                if (_rows != value)
                {
                    _rows = value;
                    RaisePropertyChanged(_rowsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public StandingTemplate Template
        {
            get { return _template; }
            set
            {
                if (_template != value)
                {
                    _template = value;
                    RaisePropertyChanged(_templatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Stores the constructor's provider as given, null included.
        /// </summary>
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
        #region IAdminEntity Members

        /// <summary>
        /// Returns the shared ten-entry static array itself, so writing to an element would affect
        /// every standing; Event and RecurringEvent are built with two extra true arguments, the
        /// other eight with the data type alone.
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

        #region Entity descriptor

        /// <summary>
        /// Possible associations for a standing entity
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
        {
            new AuthorizedAssociation(AdminDataType.Event, true, true),
            new AuthorizedAssociation(AdminDataType.RecurringEvent, true, true),
            new AuthorizedAssociation(AdminDataType.Discipline),
            new AuthorizedAssociation(AdminDataType.Sport),
            new AuthorizedAssociation(AdminDataType.Country),
            new AuthorizedAssociation(AdminDataType.City),
            new AuthorizedAssociation(AdminDataType.Competitor),
            new AuthorizedAssociation(AdminDataType.Gender),
            new AuthorizedAssociation(AdminDataType.Competition),
            new AuthorizedAssociation(AdminDataType.Season)
        };
        #endregion 

        #region Property changed event args

        /// <summary>
        /// Every instance shares these event-args objects; each string must equal the property name
        /// it reports, or listeners that match on the name will miss the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _categoryPropertyChangedEventArgs = new PropertyChangedEventArgs("Category");
        private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
        private static readonly PropertyChangedEventArgs _rowsPropertyChangedEventArgs = new PropertyChangedEventArgs("Rows");
        private static readonly PropertyChangedEventArgs _templatePropertyChangedEventArgs = new PropertyChangedEventArgs("Template");
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        #endregion 

        #endregion
    }
}
