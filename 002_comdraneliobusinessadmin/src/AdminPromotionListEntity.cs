/*
 * Defines a promotion list entity holding a name, a container, an observable list of items, an
 * internal name, and the data-provider, lock, association and keyword state shared by admin
 * entities. Construction needs a language, modification info and data provider. The three-argument
 * overload defaults the translation flag to false, and the four-argument one creates the lock and
 * empty collections. Each setter raises a change notification only when the new value differs by
 * the type's != check. All instances report one static table of six authorized association types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPromotionListEntity : AdminPromotionListSearchable, IAdminEntity
    {
        /// <summary>
        /// Cached once per property name and shared by every instance, so raising a notification
        /// allocates nothing. The strings must match the property names exactly.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _containerPropertyChangedEventArgs = new PropertyChangedEventArgs("Container");
        private static readonly PropertyChangedEventArgs _itemsPropertyChangedEventArgs = new PropertyChangedEventArgs("Items");

        /// <summary>
        /// Six association types are allowed. Only Picture differs, in its second flag. Every
        /// instance shares this array through AuthorizedAssociations.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
        {
            new AuthorizedAssociation(AdminDataType.Location, false, false, false),
            new AuthorizedAssociation(AdminDataType.Promotion, false, false, false),
            new AuthorizedAssociation(AdminDataType.AdContainerTemplate, false, false, false),
            new AuthorizedAssociation(AdminDataType.AdContainer, false, false, false),
            new AuthorizedAssociation(AdminDataType.Picture, false, true, false),
            new AuthorizedAssociation(AdminDataType.Video, false, false, false)
        };
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("InternalName");
        
        /// <summary>
        /// Name, Container and InternalName start null because the constructor creates only the
        /// collections and the lock.
        /// </summary>
        private String _name;
        private AdminPromotionContainer _container;
        private ObservableCollection<AdminPromotionListItem> _items;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// Serialized through the private field because WasTranslated exposes no setter.
        /// </summary>
        [DataMember]
        private Boolean _wasTranslated = false;

        private String _internalName;
        
        /// <summary>
        /// Unlike AdminEquinoxeProfileEntity there is no parameterless constructor, so callers must
        /// always supply language, modification info and data provider. This overload fixes
        /// wasTranslated to false.
        /// </summary>
        public AdminPromotionListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Leaves Items, Keywords and Associations empty rather than null, and gives the entity its
        /// own new AdminLock.
        /// </summary>
        public AdminPromotionListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, Boolean wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _items = new ObservableCollection<AdminPromotionListItem>();
            _wasTranslated = wasTranslated;
        }
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                // String != compares content, so setting the same text again raises nothing.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public AdminPromotionContainer Container
        {
            get { return _container; }
            set
            {
                // Whether an equal but separate container triggers a notification depends on how
                // AdminPromotionContainer defines !=. Without an operator overload it is a
                // reference check.
                if (_container != value)
                {
                    _container = value;
                    RaisePropertyChanged(_containerPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public ObservableCollection<AdminPromotionListItem> Items
        {
            get { return _items; }
            set
            {
                // Reference comparison: only swapping in a different collection raises Items here.
                // Adding, removing or reordering items goes through the collection's own
                // CollectionChanged event instead.
                if (_items != value)
                {
                    _items = value;
                    RaisePropertyChanged(_itemsPropertyChangedEventArgs);
                }
            }
        }
        #region IAdminEntity Members

        #region IAdminSubject Member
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
        #endregion
        #region IAdminLockable Member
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
        #endregion
        #region IAdminAssociable Member
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                // Replacing the list raises Associations, but changing the plain List in place
                // raises no notification of any kind.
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
        /// Returns the shared six-entry static array. Every promotion list reports the same allowed
        /// types, and no per-instance copy exists.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }
        #endregion

        /// <summary>
        /// Set only by the constructor argument or by deserialization, and never changed afterwards
        /// by this class.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }
        #endregion
       
        [DataMember]
        public String InternalName
        {
            get { return _internalName; }
            set
            {
                // String comparison is by content, so an equal value raises no InternalName
                // notification.
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }
}
