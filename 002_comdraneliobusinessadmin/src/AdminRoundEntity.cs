/*
 * Holds a round's editable data as a serializable contract object. That data covers an original
 * and a translated name, each in long and short form, plus provider, lock, association, keyword
 * and translation-flag members. Every setter writes and notifies only when the new value differs,
 * handing RaisePropertyChanged a per-property args instance built once for the type. The
 * association table is empty, so AuthorizedAssociations yields a zero-length array rather than
 * null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// The contract covers only DataMember members: the private _wasTranslated field is serialized,
    /// while the get-only WasTranslated and AuthorizedAssociations are not.
    /// </summary>
    [DataContract]
    public class AdminRoundEntity : AdminRoundSearchable, IAdminEntity
    {
        #region property changed

        /// <summary>
        /// Args are cached per property and reused on every change. Each literal has to match its
        /// property's name, so a rename must update both.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportName");

        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportShortName");

        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportName");

        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportShortName");

        #endregion

        #region authorized associations

        /// <summary>
        /// A zero-length array, not null, so callers can loop over AuthorizedAssociations without a
        /// null check and simply find no entries. One instance serves all rounds.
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

        /// <summary>
        /// Original and translated names are kept apart, and nothing here derives one from the
        /// other or falls back between them. A freshly built round has all four null.
        /// </summary>
        private string _originalNetsportName;

        private string _originalNetsportShortName;

        private string _translatedNetsportName;

        private string _translatedNetsportShortName;        

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// Serialized through the field because WasTranslated exposes no setter.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        private string _internalName;

        #endregion

        #region constructor

        /// <summary>
        /// Forwards to the four-argument constructor with wasTranslated false.
        /// </summary>
        public AdminRoundEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Creates a new lock, empty keyword and association collections, and stores the provider
        /// and flag. The four name fields stay null.
        /// </summary>
        public AdminRoundEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;            
        }

        #endregion

        #region properties

        [DataMember]
        public string OriginalNetsportName
        {
            get
            {
                return _originalNetsportName;
            }
            set
            {
                // Strings compare by content and case, so going from "Round 1" to "round 1"
                // notifies, but reassigning "Round 1" does not.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalNetsportShortName
        {
            get
            {
                return _originalNetsportShortName;
            }
            set
            {
                if (_originalNetsportShortName != value)
                {
                    _originalNetsportShortName = value;
                    RaisePropertyChanged(_originalNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportName
        {
            get
            {
                return _translatedNetsportName;
            }
            set
            {
                if (_translatedNetsportName != value)
                {
                    // Changing a translated name leaves the original untouched and raises only its
                    // own notification.
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportShortName
        {
            get
            {
                return _translatedNetsportShortName;
            }
            set
            {
                if (_translatedNetsportShortName != value)
                {
                    _translatedNetsportShortName = value;
                    RaisePropertyChanged(_translatedNetsportShortNamePropertyChangedEventArgs);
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
                // The change test relies on AdminDataProvider's equality. Without an overload,
                // only a different instance counts.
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
                // Reference check on a plain List: items added to it raise nothing, and only
                // assigning another list notifies.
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
                // Adding keywords to the existing collection bypasses this setter. Only a new
                // collection instance notifies under this name.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Always the shared empty table, whatever the round's data.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Fixed at construction or by deserialization; no setter exists.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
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
        /// Static fields are initialized before any instance exists, so declaring this after its
        /// use causes no problem.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("InternalName");

        #endregion

        
    }
}
