/*
 * Holds one editable city record for the admin side: original and translated names, a data
 * provider, lock details, associations, keywords and an internal name, on top of
 * AdminCitySearchable. Each setter stores a new value and calls the inherited RaisePropertyChanged
 * with a cached event-args object only when the value changed. Construction fills the lock and
 * both collections, and the shared association table is handed out through AuthorizedAssociations.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminCityEntity : AdminCitySearchable, IAdminEntity
    {
        private string _originalNetsportName;
        private string _translatedNetsportName;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// Created once per type and reused for every change on every instance; the string has to
        /// match the property name for bindings to pick it up.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        /// <summary>
        /// Shared by every city. The single entry allows links to Country only.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] { 
                new AuthorizedAssociation(AdminDataType.Country, true, true, false),
                
        };

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        
        /// <summary>
        /// Serialized through the private field because WasTranslated has no setter; the
        /// constructor and deserialization are the only ways it gets a value.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        /// <summary>
        /// Read-only, so it never raises PropertyChanged, and no event args are cached for it.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        /// <summary>
        /// Forwards with wasTranslated false; after construction only deserialization can change
        /// that value.
        /// </summary>
        public AdminCityEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Writes fields directly, so no notifications fire; LockInfo, Associations and Keywords
        /// start non-null, while a null dataProvider is stored as is.
        /// </summary>
        public AdminCityEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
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
                // String != compares contents, so reassigning an equal string does not notify.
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
        public AdminDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
            set
            {
                // No object casts here, so an == or != defined on AdminDataProvider, if any,
                // decides whether this counts as a change; otherwise it is a reference comparison.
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
                // Casting to object forces reference comparison: a different AdminLock instance
                // always notifies even if its contents match.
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
                // Replacing the list notifies; adding or removing entries in place raises nothing,
                // since List has no change events.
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
                // Swapping collections notifies through PropertyChanged; handlers already attached
                // to the old collection's CollectionChanged remain there.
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
                // Hands out the static array itself, so an element written through one city alters
                // what every city may link to.
                return EntityAuthorizedAssociations;
            }
        }
        
        
private string _internalName;
        [DataMember()]
        public string InternalName{
            get{
return _internalName;
}
        set {
                // Same change-only notification as the other string properties; callers setting an
                // equal string see no event.
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }

}
