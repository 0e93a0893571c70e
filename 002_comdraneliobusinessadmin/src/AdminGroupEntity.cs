using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// The group entity object that is meant to be used by both clients and services.
    /// </summary>
    [DataContract]
    public class AdminGroupEntity : AdminGroupSearchable, IAdminEntity
    {
        #region Private Variables

        private string _originalNetsportName;
        private string _originalNetsportShortName;
        private string _translatedNetsportName;
        private string _translatedNetsportShortName;
        /// <summary>
        /// DataContractSerializer does not run constructors or field initializers. A deserialized
        /// instance gets these fields only from the stream, so a member missing from the data stays
        /// null.
        /// </summary>
        private AdminDataProvider _dataProvider;

        ///<summary>
        /// lock information
        ///</summary>
        private AdminLock _lockInfo = new AdminLock();

        ///<summary>
        /// associations
        ///</summary>
        private List<IBaseAdminAssociationInfo> _associations;

        ///<summary>
        /// keywords
        ///</summary>
        private ObservableCollection<AdminKeyword> _keywords;

        ///<summary>
        /// Flag indicating wether the item is was translated to another language or not.
        ///</summary>
        [DataMember]
        private bool _wasTranslated = false;

        ///<summary>
        /// Internal Name (only meant for administration use, never displayed on the front-office site).
        ///</summary>
        private string _internalName;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that creates an instance of a group item in the specified language and with
        /// the specified modification item.
        /// </summary>
        /// <param name="language">The language for this instance.</param>
        /// <param name="modificationInfo">The last time this group has been modified and by whom.</param>
        /// <param name="dataProvider">The data provider for this instance.</param>
        public AdminGroupEntity(
            AdminLanguage language,
            AdminUserDate modificationInfo,
            AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        { }

        /// <summary>
        /// Constructor that creates an instance of a group item in the specified language and with
        /// the specified modification item.
        /// </summary>
        /// <param name="language">The language for this instance.</param>
        /// <param name="modificationInfo">The last time this group has been modified and by whom.</param>
        /// <param name="dataProvider">The data provider for this instance.</param>
        /// <param name="wasTranslated">Indicates whether this instance was created by translating another one.</param>
        public AdminGroupEntity(
            AdminLanguage language,
            AdminUserDate modificationInfo,
            AdminDataProvider dataProvider,
            bool wasTranslated)
            : base(language, modificationInfo)
        {
            // A constructed instance starts with empty keyword and association collections, so
            // callers can add to them without a null check.
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();

            //By default no associations 
            _associations = new List<IBaseAdminAssociationInfo>();

            // This field has no setter and is serialized directly as a field, so outside
            // deserialization it is only ever set here.
            _wasTranslated = wasTranslated;
        }

        #endregion

        #region Properties

        #region Properties For Property Change Notification/Undo

        /// <summary>
        /// These args are cached statically so a change does not allocate new event args. Each
        /// string must match its property name exactly, or bound listeners will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportName");

        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportShortName");

        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportName");

        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportShortName");

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs =
            new PropertyChangedEventArgs("DataProvider");

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs =
            new PropertyChangedEventArgs("LockInfo");

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Associations");

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Keywords");

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("InternalName");

        #endregion "Properties For Property Change Notification/Undo"

        /// <summary>
        /// Original Netsport name (with diacritics if exist).
        /// </summary>
        [DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                // String != compares by value, so assigning equal text raises no notification.
                // Null and empty are treated as different values.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Original Netsport short name.
        /// </summary>
        [DataMember]
        public string OriginalNetsportShortName
        {
            get { return _originalNetsportShortName; }
            set
            {
                if (_originalNetsportShortName != value)
                {
                    _originalNetsportShortName = value;
                    RaisePropertyChanged(_originalNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Translated name used for front-office.
        /// </summary>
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

        /// <summary>
        /// Translated short name used for front-office.
        /// </summary>
        [DataMember]
        public string TranslatedNetsportShortName
        {
            get { return _translatedNetsportShortName; }
            set
            {
                if (_translatedNetsportShortName != value)
                {
                    _translatedNetsportShortName = value;
                    RaisePropertyChanged(_translatedNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Data provider for group.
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

        /// <summary>
        /// Gets or sets the lock information for this Item.
        /// </summary>
        [DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                if (this._lockInfo != value)
                {
                    this._lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the associations for this group.
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                // For a List, != compares references. Replacing it with an equal-content list
                // still notifies. Adding or removing items in place raises nothing on this object.
                if (this._associations != value)
                {
                    this._associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Represent the keywords for this group.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                // Only replacing the collection raises PropertyChanged here. In-place edits raise
                // the collection's own CollectionChanged event instead. Listeners that subscribed
                // to the old collection's events stay attached to the old one after a swap.
                if (this._keywords != value)
                {
                    this._keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Represents the authorized associations array for Group. This is empty meaning no
        /// restrictions as of now.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
            new AuthorizedAssociation[]
            {
            };

        /// <summary>
        /// Represents the authorized associations array for this instance.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                // Every instance returns the same static empty array. The property is not
                // serialized, so both ends read it from this type.
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Indicates whether this instance was translated based on an instance in another locale or not.
        /// </summary>
        public bool WasTranslated
        {
            // This property is read-only and is not a DataMember. The backing field carries the
            // value across serialization instead.
            get
            {
                return _wasTranslated;
            }
        }

        /// <summary>
        /// Gets or sets the internal name for this item
        /// </summary>
        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                if (this._internalName != value)
                {
                    this._internalName = value;
                    this.RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
        #endregion
    }
}
