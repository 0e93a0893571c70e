/*
 * Holds the editable data of one live icon record (a description, file paths and bytes, a
 * category, a highlight flag, and position and colour bytes), plus provider, lock, keyword and
 * association data. Every settable property compares the incoming value with its backing field and
 * raises a change notification through the base type's RaisePropertyChanged only when they differ,
 * reusing one cached event-args object per property. The three-argument constructor delegates to
 * the four-argument one, which creates the lock, keyword and association holders so they start
 * non-null. The permitted association kinds come from one static array that every instance shares.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization, so the private
    /// _wasTranslated field travels with the object while the AuthorizedAssociations and
    /// WasTranslated getters do not.
    /// </summary>
    [DataContract]
    public class AdminLiveIconEntity : AdminLiveIconSearchable, IAdminEntity, IAdminAssociable, IAdminIdentifier, IAdminSearchable, IAdminLocalized, IAdminReference, System.ICloneable, IAdminListable
    {
        #region Fields

        /// <summary>
        /// The event-args objects are static and immutable, so each change notification reuses one
        /// shared instance instead of allocating a new one. Each name string must match its
        /// property's name exactly, or listeners bound to that property will not react.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Description");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _originalFilePathPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("OriginalFilePath");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _urlFilePathPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("UrlFilePath");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _creationFilePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("CreationFile");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _categoryPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Category");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _isHighlightPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("IsHighlight");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _positionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Position");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _colorPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Color");

        /// <summary>
        /// This single static array serves every instance, and AuthorizedAssociations hands out
        /// this same reference, so replacing an element changes the allowed associations for all
        /// entities at once.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
        {
            new AuthorizedAssociation(AdminDataType.Sport, false, false, false),
        };

        private static readonly System.ComponentModel.PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DataProvider");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("LockInfo");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Associations");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Keywords");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("InternalName");
        private string _description;
        private string _originalFilePath;
        /// <summary>
        /// Through the constructors, UrlFilePath starts as an empty string, while Description,
        /// OriginalFilePath and InternalName start as null.
        /// </summary>
        private string _urlFilePath = string.Empty;
        private byte[] _creationFile;
        private AdminLiveIconCategory _category;
        private bool _isHighlight;

        /// <summary>
        /// Position and Color are kept as opaque byte arrays. This class never reads their
        /// contents, it only stores and replaces them.
        /// </summary>
        private byte[] _position;
        private byte[] _color;

        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        private string _internalName;

        #endregion

        #region Supplementary Properties

        /// <summary>
        /// WasTranslated has no setter, so this field is marked for serialization directly to keep
        /// the flag across a round trip.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        #endregion
        #region Constructors

        /// <summary>
        /// A translation flag of false is the default, so this overload gives the same object as
        /// the four-argument constructor called with false.
        /// </summary>
        public AdminLiveIconEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Language and modification info go to the base type. The lock, keyword collection and
        /// association list are created here, so callers can add to Keywords or Associations right
        /// after construction without a null check.
        /// </summary>
        public AdminLiveIconEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        #endregion

        #region Properties

        [DataMember]
        public string Description
        {
            get { return this._description; }
            set
            {
                // For strings, != compares contents, so assigning an equal string held in a
                // different instance leaves the field alone and raises nothing.
                if (this._description != value)
                {
                    this._description = value;
                    this.RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalFilePath
        {
            get { return this._originalFilePath; }
            set
            {
                if (this._originalFilePath != value)
                {
                    this._originalFilePath = value;
                    this.RaisePropertyChanged(_originalFilePathPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string UrlFilePath
        {
            get { return this._urlFilePath; }
            set
            {
                if (this._urlFilePath != value)
                {
                    this._urlFilePath = value;
                    this.RaisePropertyChanged(_urlFilePathPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public byte[] CreationFile
        {
            get { return this._creationFile; }
            set
            {
                // For byte arrays, != compares references. Assigning a new array with identical
                // bytes still raises a notification, while changing bytes inside the current array
                // raises none.
                if (this._creationFile != value)
                {
                    this._creationFile = value;
                    this.RaisePropertyChanged(_creationFilePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLiveIconCategory Category
        {
            get { return this._category; }
            set
            {
                if (this._category != value)
                {
                    this._category = value;
                    this.RaisePropertyChanged(_categoryPropertyChangedEventArgs);
                }
            }
        }
        
        [DataMember]
        public bool IsHighlight
        {
            get { return this._isHighlight; }
            set
            {
                // The notification fires only on a real flip, for example false to true, and not
                // when the same value is assigned again.
                if (this._isHighlight != value)
                {
                    this._isHighlight = value;
                    this.RaisePropertyChanged(_isHighlightPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public byte[] Position
        {
            get { return this._position; }
            set
            {
                // Same reference rule as CreationFile: only replacing the array is detected, not
                // editing its bytes.
                if (this._position != value)
                {
                    this._position = value;
                    this.RaisePropertyChanged(_positionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public byte[] Color
        {
            get { return this._color; }
            set
            {
                if (this._color != value)
                {
                    this._color = value;
                    this.RaisePropertyChanged(_colorPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return this._dataProvider; }
            set
            {
                if (this._dataProvider != value)
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public AdminLock LockInfo
        {
            get { return this._lockInfo; }
            set
            {
                // Casting both sides to object forces a reference comparison and bypasses any ==
                // that AdminLock may define. Assigning a distinct but equal lock object therefore
                // still replaces the field and raises LockInfo.
                if ((object)this._lockInfo != (object)value)
                {
                    this._lockInfo = value;
                    this.RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return this._associations; }
            set
            {
                // Only swapping in a different list raises Associations. Adding or removing items
                // on the current list is not reported by this class.
                if (this._associations != value)
                {
                    this._associations = value;
                    this.RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return this._keywords; }
            set
            {
                // Replacing the whole collection raises Keywords here. Item additions and removals
                // are reported separately by the ObservableCollection's own CollectionChanged
                // event.
                if (this._keywords != value)
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The getter returns the shared static array rather than a copy.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// The value is fixed by the constructor or restored from serialized data, because no
        /// public setter exists.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }
        #endregion
        
        /// <summary>
        /// InternalName follows the same compare, assign and notify steps as the other string
        /// properties, and it is serialized even though it sits outside the Properties region.
        /// </summary>
        [DataMember]
        public string InternalName
        {
            get { return this._internalName; }
            set
            {
                if (this._internalName != value)
                {
                    this._internalName = value;
                    this.RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }
}
