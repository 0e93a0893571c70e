/*
 * Holds one picture's editable data as a serializable contract object. That data covers a file
 * path, two descriptions, a photographer, two format collections, creation file bytes, a storage
 * end date and an optional focal point, plus provider, lock, association, keyword and
 * translation-flag members. Each settable property stores a value only when it differs from the
 * current one, then passes a cached PropertyChangedEventArgs to RaisePropertyChanged, so assigning
 * an equal value calls nothing. The constructors create a new lock and empty collections up front.
 * AuthorizedAssociations hands every instance the same static table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked DataMember take part in the contract. That includes the private
    /// _wasTranslated field but not the get-only WasTranslated and AuthorizedAssociations
    /// properties.
    /// </summary>
    [DataContract]
    public class AdminPictureEntity : AdminPictureSearchable, IAdminEntity
    {
        #region property changed

        /// <summary>
        /// Each args instance is built once for the type and reused by every setter call, so a
        /// notification allocates no new args. The string is the property's name as written, so
        /// renaming a property means changing this literal too.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalFilePathPropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalFilePath");

        private static readonly PropertyChangedEventArgs _originalDescriptionPropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalDescription");

        private static readonly PropertyChangedEventArgs _localizedDescriptionPropertyChangedEventArgs =
            new PropertyChangedEventArgs("LocalizedDescription");

        private static readonly PropertyChangedEventArgs _photographerPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Photographer");

        private static readonly PropertyChangedEventArgs _formatsPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Formats");

        private static readonly PropertyChangedEventArgs _activeFormatsPropertyChangedEventArgs =
            new PropertyChangedEventArgs("ActiveFormats");

        private static readonly PropertyChangedEventArgs _creationFilePropertyChangedEventArgs =
            new PropertyChangedEventArgs("CreationFile");

        private static readonly PropertyChangedEventArgs _storageEndDatePropertyChangedEventArgs =
            new PropertyChangedEventArgs("StorageEndDate");

        private static readonly PropertyChangedEventArgs _focalPointPropertyChangedEventArgs =
            new PropertyChangedEventArgs("FocalPoint");

        #endregion

        #region authorized associations

        /// <summary>
        /// Associations a picture may take part in, returned to every instance through
        /// AuthorizedAssociations. Agency is the only type with all three flags set and Topic the
        /// only one with two; the other seven have none.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
            new[]
                {
                    new AuthorizedAssociation(AdminDataType.Agency, true, true, true), 
                    new AuthorizedAssociation(AdminDataType.Topic, true, true, false), 
                    new AuthorizedAssociation(AdminDataType.PICTIT, false, false, false), 
                    new AuthorizedAssociation(AdminDataType.Player, false, false, false), 
                    new AuthorizedAssociation(AdminDataType.PICLCL, false, false, false), 
                    new AuthorizedAssociation(AdminDataType.PICGRP, false, false, false),
                    new AuthorizedAssociation(AdminDataType.Sport, false, false, false), 
                    new AuthorizedAssociation(AdminDataType.ETWNPIC, false, false, false), 
                    new AuthorizedAssociation(AdminDataType.MAPPIC, false, false, false)
                };

        #endregion

        #region common properties

        /// <summary>
        /// The provider, lock, association and keyword members get the same
        /// one-instance-per-property caching as the picture-specific ones above.
        /// </summary>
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

        private string _originalFilePath;

        private string _originalDescription;

        private string _localizedDescription;

        private string _photographer;

        /// <summary>
        /// Formats and ActiveFormats are two independent collections. Nothing in this class copies
        /// between them or keeps one a subset of the other.
        /// </summary>
        private ObservableCollection<AdminPictureFormat> _formats;

        private ObservableCollection<AdminPictureFormat> _activeFormats;

        /// <summary>
        /// Raw bytes, left null by the constructor until something assigns them.
        /// </summary>
        private byte[] _creationFile;

        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, until set, because the
        /// constructor never assigns it.
        /// </summary>
        private DateTime _storageEndDate;

        /// <summary>
        /// Null means no focal point has been chosen, and a new picture starts with null.
        /// </summary>
        private Point? _focalPoint;        

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// The field itself carries DataMember because WasTranslated has no setter. The serialized
        /// form therefore reads and writes the flag through this field.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        private string _internalName;

        #endregion

        #region constructor

        /// <summary>
        /// Same as the four-argument constructor with wasTranslated passed as false.
        /// </summary>
        public AdminPictureEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {            
        }

        /// <summary>
        /// After the base takes the language and modification info, the lock and all four
        /// collections get fresh objects. A newly built picture therefore returns non-null from
        /// those getters until a setter stores null. Strings, CreationFile and FocalPoint stay
        /// null.
        /// </summary>
        public AdminPictureEntity(AdminLanguage language, 
            AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;

            _formats = new ObservableCollection<AdminPictureFormat>();
            _activeFormats = new ObservableCollection<AdminPictureFormat>();
        }

        #endregion        

        #region properties
        
        [DataMember]
        public string OriginalFilePath
        {
            get
            {
                return _originalFilePath;
            }
            set
            {
                // String != compares content ordinally, so an equal string in a different instance
                // changes nothing. Going from "a.jpg" to "A.jpg" does notify, because case counts.
                if (_originalFilePath != value)
                {
                    _originalFilePath = value;
                    RaisePropertyChanged(_originalFilePathPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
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

        [DataMember]
        public string LocalizedDescription
        {
            get
            {
                return _localizedDescription;
            }
            set
            {
                if (_localizedDescription != value)
                {
                    _localizedDescription = value;
                    RaisePropertyChanged(_localizedDescriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Photographer
        {
            get
            {
                return _photographer;
            }
            set
            {
                if (_photographer != value)
                {
                    _photographer = value;
                    RaisePropertyChanged(_photographerPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminPictureFormat> Formats
        {
            get
            {
                return _formats;
            }
            set
            {
                // For ObservableCollection, != compares references. Adding or removing items
                // through the getter never reaches this setter and raises no Formats notice, while
                // assigning a new collection with identical items does.
                if (_formats != value)
                {
                    _formats = value;
                    RaisePropertyChanged(_formatsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminPictureFormat> ActiveFormats
        {
            get
            {
                return _activeFormats;
            }
            set
            {
                if (_activeFormats != value)
                {
                    _activeFormats = value;
                    RaisePropertyChanged(_activeFormatsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public byte[] CreationFile
        {
            get
            {
                return _creationFile;
            }
            set
            {
                // Arrays compare by reference, so a new array holding the same bytes counts as a
                // change, while writing into the existing array does not.
                if (_creationFile != value)
                {
                    _creationFile = value;
                    RaisePropertyChanged(_creationFilePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public DateTime StorageEndDate
        {
            get
            {
                return _storageEndDate;
            }
            set
            {
                // DateTime inequality looks at ticks only. Two values with equal ticks but
                // different Kind are therefore equal here and raise nothing.
                if (_storageEndDate != value)
                {
                    _storageEndDate = value;
                    RaisePropertyChanged(_storageEndDatePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public Point? FocalPoint
        {
            get
            {
                return _focalPoint;
            }
            set
            {
                // Lifted comparison on Point?: null to null is no change, and null to (0,0) is a
                // change. Going from (10,20) to (10,20) matches on X and Y, so nothing is raised.
                if (_focalPoint != value)
                {
                    _focalPoint = value;
                    RaisePropertyChanged(_focalPointPropertyChangedEventArgs);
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
                // Whether != sees a change depends on how AdminDataProvider defines equality.
                // Without an overload, only a different instance triggers the notification.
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
                // A List raises no notices of its own, so only replacing the whole list reaches
                // RaisePropertyChanged here.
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
                // Reference comparison again: keyword items added to the existing collection
                // bypass this setter entirely.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }        

        /// <summary>
        /// Neither a DataMember nor settable. Every picture returns the same static array, so an
        /// element written into it is seen by all pictures.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Its value comes only from the constructor argument or the serialized _wasTranslated
        /// field; nothing in this class changes it afterwards.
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
        /// It is declared after the property that uses it, but static initializers have all run
        /// before any instance exists, so the order does no harm.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("InternalName");

        #endregion
    }
}
