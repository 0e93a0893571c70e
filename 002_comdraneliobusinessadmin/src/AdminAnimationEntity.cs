/*
 * Models an animation entity for administration: its file content and dimensions, story,
 * description, data provider, lock state, associations and keywords. These sit on top of the
 * searchable animation record, which takes the language and modification info and adds the
 * thumbnail. The constructor creates an empty lock, keyword collection and association list, plus
 * a story element, so these are set on any instance built through it. Every serialized property
 * follows one pattern: the setter compares against the field and, only on a change, stores the
 * value and raises PropertyChanged with a static cached event-args instance.
 * AuthorizedAssociations and WasTranslated are read-only, unserialized members that return a fixed
 * table and a constant false.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminAnimationEntity : AdminAnimationSearchable, IAdminEntity
    {
        #region Constructor

        /// <summary>
        /// The dataProvider argument is stored as given, with no null check. The story element is
        /// given the same modificationInfo argument that goes to the base. If the object is read
        /// back by DataContractSerializer, which skips constructors and field initializers, none of
        /// these defaults apply and the fields hold only what the data supplies.
        /// </summary>
        public AdminAnimationEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : base(language, modificationInfo)
        {
            // Starts with a fresh lock object, so LockInfo can be read right after construction.
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;

            // Both collections start empty. Keywords use ObservableCollection, so bound views see
            // additions and removals, while associations are a plain List that raises nothing on
            // Add or Remove.
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._story = new AdminStoryElement(modificationInfo);
        }

        #endregion

        #region Members internes
        #region PropertyChangedEventArgs

        /// <summary>
        /// Created once per type; the strings must match the property names exactly for bindings to
        /// react.
        /// </summary>
        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        private static readonly PropertyChangedEventArgs _urlFilePathPropertyChangedEventArgs = new PropertyChangedEventArgs("UrlFilePath");
        private static readonly PropertyChangedEventArgs _creationFilePropertyChangedEventArgs = new PropertyChangedEventArgs("CreationFile");
        private static readonly PropertyChangedEventArgs _originalFilePathPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalFilePath");
        private static readonly PropertyChangedEventArgs _storyPropertyChangedEventArgs = new PropertyChangedEventArgs("Story");
        private static readonly PropertyChangedEventArgs _sizePropertyChangedEventArgs = new PropertyChangedEventArgs("Size");
        private static readonly PropertyChangedEventArgs _widthPropertyChangedEventArgs = new PropertyChangedEventArgs("Width");
        private static readonly PropertyChangedEventArgs _heightPropertyChangedEventArgs = new PropertyChangedEventArgs("Height");

        #endregion PropertyChangedEventArgs

        /// <summary>
        /// A fixed table of the data types an animation may be associated with, one entry per type
        /// and eight in all; the three boolean flags are defined by AuthorizedAssociation. The same
        /// array is shared by every instance and handed out by AuthorizedAssociations, so writing
        /// into it changes the rules for all animations.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[] 
        {
            new AuthorizedAssociation(AdminDataType.Agency, true, true, true),
            new AuthorizedAssociation(AdminDataType.Topic, true, true, false),
            new AuthorizedAssociation(AdminDataType.Competition, false, true, false),
            new AuthorizedAssociation(AdminDataType.Event, false, true, false),
            new AuthorizedAssociation(AdminDataType.Calendar, false, true, false),
            new AuthorizedAssociation(AdminDataType.Player, false, false, false),
            new AuthorizedAssociation(AdminDataType.Activity, false, false, false),
            new AuthorizedAssociation(AdminDataType.Discipline, false, false, false)
        };
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        private string _description;
        /// <summary>
        /// Unlike the other string fields, which start null, this one starts as an empty string, so
        /// UrlFilePath on a new instance is not null unless it is set to null.
        /// </summary>
        private string _urlFilePath = string.Empty;
        private byte[] _creationFile;
        private AdminStoryElement _story;
        private int _size;
        private int _width;
        private int _height;
        private string _originalFilePath;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        ObservableCollection<AdminKeyword> _keywords;
        private string _internalName;

        #endregion Fin - Membres internes
        #region Nouveaux membres

        /// <summary>
        /// Description 
        /// </summary>
        [DataMember]
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                if (this._description != value)
                {
                    this._description = value;
                    this.RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// URL du fichier
        /// </summary>
        [DataMember]
        public string UrlFilePath
        {
            get
            {
                return this._urlFilePath;
            }
            set
            {
                if (this._urlFilePath != value)
                {
                    this._urlFilePath = value;
                    this.RaisePropertyChanged(_urlFilePathPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Original file path on client PC
        /// </summary>
        [DataMember]
        public string OriginalFilePath
        {
            get
            {
                return this._originalFilePath;
            }

            set
            {
                if (this._originalFilePath != value)
                {
                    this._originalFilePath = value;
                    this.RaisePropertyChanged(_originalFilePathPropertyChangedEventArgs);
                }
            }
        }


        /// <summary>
        /// Contenu du fichier Animation
        /// </summary>
        [DataMember]
        public byte[] CreationFile
        {
            get
            {
                return this._creationFile;
            }

            set
            {
                // Arrays are compared by reference. Assigning a different array with identical
                // bytes still raises CreationFile, while changing bytes inside the current array
                // raises nothing.
                if (this._creationFile != value)
                {
                    this._creationFile = value;
                    this.RaisePropertyChanged(_creationFilePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Story element
        /// </summary>
        [DataMember]
        public AdminStoryElement Story
        {
            set
            {
                // Only replacing the story object raises Story; edits made inside the existing
                // story element are not reported by this class.
                if (this._story != value)
                {
                    this._story = value;
                    this.RaisePropertyChanged(_storyPropertyChangedEventArgs);
                }
            }

            get
            {
                return this._story;
            }
        }

        /// <summary>
        /// Animation Size 
        /// </summary>
        [DataMember]
        public int Size
        {
            get
            {
                return this._size;
            }

            set
            {
                // There is no range check: zero or negative sizes are stored as given and raise
                // Size like any other change.
                if (this._size != value)
                {
                    this._size = value;
                    this.RaisePropertyChanged(_sizePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Animation Width 
        /// </summary>
        [DataMember]
        public int Width
        {
            get
            {
                return this._width;
            }

            set
            {
                // Width and Height are independent, so changing both, say from 0x0 to 640x480,
                // raises two separate notifications, one per property.
                if (this._width != value)
                {
                    this._width = value;
                    this.RaisePropertyChanged(_widthPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Animation Height
        /// </summary>
        [DataMember]
        public int Height
        {
            get
            {
                return this._height;
            }

            set
            {
                if (this._height != value)
                {
                    this._height = value;
                    this.RaisePropertyChanged(_heightPropertyChangedEventArgs);
                }
            }
        }

        #endregion Fin - Nouveaux membres
        #region Membres hérités
        #region Membres hérités de la classe AdminEntity

        /// <summary>
        /// Fournisseur de données de l'entité
        /// </summary>
        [DataMember]
        public AdminDataProvider DataProvider
        {
            get
            {
                return this._dataProvider;
            }
            set
            {
                // Null is accepted and raises DataProvider like any other change.
                if (this._dataProvider != value)
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Informations de vérouillage de l'entité
        /// </summary>
        [DataMember]
        public AdminLock LockInfo
        {
            get
            {
                return this._lockInfo;
            }

            set
            {
                // Replacing the lock object raises LockInfo; changes made inside the current
                // AdminLock are not reported here.
                if (this._lockInfo != value)
                {
                    this._lockInfo = value;
                    this.RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        #endregion Fin - Membres hérités de la classe AdminEntity

        #region Membres hérités de l'interface IAdminEntityAssociable

        /// <summary>
        /// Liste des associations de l'entité associable
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return this._associations;
            }
            set
            {
                // Only replacing the whole list raises Associations. Adding to or removing from
                // the current List raises no event, so listeners that rely on this event see only
                // whole-list replacements.
                if (this._associations != value)
                {
                    this._associations = value;
                    this.RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        #endregion Fin - Membres hérités de l'interface IAdminEntityAssociable

        #region Membres hérités de l'interface IAdminKeywordable

        /// <summary>
        /// Liste de mots clés associés à l'entité
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return this._keywords;
            }
            set
            {
                // Replacing the collection raises Keywords; item additions and removals are
                // reported instead by the collection's own CollectionChanged event.
                if (this._keywords != value)
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        #endregion Fin - Membres hérités de l'interface IAdminKeywordable

        #region Membres hérités de l'interface IAdminAssociable

        /// <summary>
        /// Associations autorisées de l'entité associable
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            // Returns the shared static table itself rather than a copy, and has no DataMember, so
            // it is not serialized.
            get { return EntityAuthorizedAssociations; }
        }

        #endregion Fin - Membres hérités de l'interface IAdminAssociable

        #region Membres hérités de l'interface IAdminEntityTranslatable

        public bool WasTranslated
        {
            // Always false for an animation; it has no setter and no DataMember.
            get { return false; }
        }

        #endregion
        /// <summary>
        /// Nom de l'animation 
        /// </summary>

        [DataMember]
        public string InternalName
        {
            get
            {
                return this._internalName;
            }
            set
            {
                // Raises InternalName only on an actual change, and null and an empty string count
                // as distinct values.
                if (this._internalName != value)
                {
                    this._internalName = value;
                    this.RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        #endregion Fin - Membres hérités
    }
}
