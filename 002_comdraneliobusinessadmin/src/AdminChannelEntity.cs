/*
 * Holds one editable channel record for the admin side: original and translated names,
 * descriptions and URL parts, a picture, a sponsor flag, a data provider, lock details,
 * associations and keywords, on top of what AdminChannelSearchable already carries. Every setter
 * stores the new value and calls the inherited RaisePropertyChanged with a cached event-args
 * object, but only when the value differs, so bound views refresh once per real change.
 * Construction fills the lock and both collections before use, and the class is a data contract so
 * its marked members can be serialized. The shared association rule table reaches each instance
 * through AuthorizedAssociations.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked DataMember are serialized, and a DataContractSerializer builds instances
    /// without running either constructor, so the defaults set there (empty collections, a new
    /// lock, a false translation flag) come back only if they were in the data.
    /// </summary>
    [DataContract()]
    public class AdminChannelEntity : AdminChannelSearchable, IAdminEntity
    {
        /// <summary>
        /// Backing fields for the notifying properties below; being private, they are written only
        /// by their setters or by the constructor, which fills the defaults.
        /// </summary>
        private string _originalNetsportName;
        private string _translatedNetsportName;
        private string _originalDescription;
        private string _originalUrlFragment;
        private string _translatedDescription;
        private string _translatedUrlName;
        private AdminPictureThumbnail _picture;
        private bool _isSponsored;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        /// <summary>
        /// Plain List: adding or removing items raises no notification of any kind; only replacing
        /// the whole list through Associations fires PropertyChanged.
        /// </summary>
        private List<IBaseAdminAssociationInfo> _associations;
        /// <summary>
        /// ObservableCollection raises its own CollectionChanged when items change, separate from
        /// the PropertyChanged this class fires when the collection is replaced.
        /// </summary>
        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// One event-args object per property, created once for the type and reused by every
        /// instance and every change, so raising a notification allocates nothing; the string must
        /// match the property name exactly or bound views will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _originalDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalDescription");
        private static readonly PropertyChangedEventArgs _originalUrlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalUrlFragment");
        private static readonly PropertyChangedEventArgs _translatedDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedDescription");
        private static readonly PropertyChangedEventArgs _translatedUrlNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedUrlName");
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        private static readonly PropertyChangedEventArgs _isSponsoredPropertyChangedEventArgs = new PropertyChangedEventArgs("IsSponsored");
        /// <summary>
        /// Shared by every channel through AuthorizedAssociations. The single entry allows links to
        /// Sport only. Adding an entry here widens what every channel may link to.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] { 
                new AuthorizedAssociation(AdminDataType.Sport, true, true, false),
                
        };

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        /// <summary>
        /// Shorthand for a channel not yet translated: forwards with wasTranslated false.
        /// </summary>
        public AdminChannelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Starts the lock as a fresh AdminLock and both collections empty, so Keywords,
        /// Associations and LockInfo read non-null until a setter replaces them; the provider is
        /// stored as given, null included. Fields are written directly, so no change notification
        /// fires during construction.
        /// </summary>
        public AdminChannelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {            
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        [DataMember()]
        public string OriginalNetsportName
        {
            get
            {
                return _originalNetsportName;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // object raises nothing, and null to null also raises nothing.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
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
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }


        [DataMember()]
        public string OriginalDescription
        {
            get
            {
                return _originalDescription;
            }
            set
            {
                if (_originalDescription != value)
                {
                    _originalDescription = value;
                    RaisePropertyChanged(_originalDescriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string OriginalUrlFragment
        {
            get
            {
                return _originalUrlFragment;
            }
            set
            {
                if (_originalUrlFragment != value)
                {
                    _originalUrlFragment = value;
                    RaisePropertyChanged(_originalUrlFragmentPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string TranslatedDescription
        {
            get
            {
                return _translatedDescription;
            }
            set
            {
                if (_translatedDescription != value)
                {
                    _translatedDescription = value;
                    RaisePropertyChanged(_translatedDescriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        [DranelioProperty()]
        public AdminPictureThumbnail Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                // The object casts force a reference comparison, so an equal-looking but distinct
                // thumbnail still counts as a change and notifies.
                if ((object)_picture != (object)value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string TranslatedUrlName
        {
            get
            {
                return _translatedUrlName;
            }
            set
            {
                if (_translatedUrlName != value)
                {
                    _translatedUrlName = value;
                    RaisePropertyChanged(_translatedUrlNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public bool IsSponsored
        {
            get
            {
                return _isSponsored;
            }
            // Defaults to false, since neither constructor sets it.
            set
            {
                if (_isSponsored != value)
                {
                    _isSponsored = value;
                    RaisePropertyChanged(_isSponsoredPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public AdminDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
            set
            {
                // Unlike Picture and LockInfo, this comparison has no object casts, so an == or !=
                // defined on AdminDataProvider, if any, decides what counts as a change; otherwise
                // it is a reference comparison.
                if (_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public AdminLock LockInfo
        {
            get
            {
                return _lockInfo;
            }
            set
            {
                if ((object)_lockInfo != (object)value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);

                }
            }
        }

        [DataMember()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return _associations;
            }
            set
            {
                if ((object)_associations != (object)value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);

                }
            }
        }

        [DataMember()]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                // Replacing the collection notifies only for this property; handlers already
                // attached to the old collection's CollectionChanged stay on the old instance.
                if ((object)_keywords != (object)value)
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
                // Returns the same static array to every caller, not a copy, so writing an element
                // through any channel changes the rules for all channels.
                return EntityAuthorizedAssociations;
            }
        }

        [DataMember]
        private bool _wasTranslated;
        /// <summary>
        /// Set by the four-argument constructor or by this setter; the three-argument constructor
        /// leaves it false.
        /// </summary>
        [DataMember()]
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
            set
            {
                if (_wasTranslated != value)
                {
                    _wasTranslated = value;
                    RaisePropertyChanged(_wasTranslatedPropertyChangedEventArgs);
                }
            }
        }

/// <summary>
/// Internal name with the same change-only notification as the other string properties, raised with
/// the InternalName args cached above.
/// </summary>
private string _internalName;
        [DataMember()]
        public string InternalName{
            get{
return _internalName;
}
        set {
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }

}
