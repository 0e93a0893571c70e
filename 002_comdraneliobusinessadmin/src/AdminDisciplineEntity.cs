/*
 * Models one discipline record for the admin side as a data contract. It holds original and
 * translated names, an internal name, a data provider, lock info, associations and keywords. Each
 * setter compares the incoming value with the stored one and calls the base RaisePropertyChanged
 * only when they differ, passing a cached event-args instance whose string matches the property
 * name. The constructors create an empty lock, keyword collection and association list.
 * WasTranslated is fixed at construction or restored by serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminDisciplineEntity : AdminDisciplineSearchable,
                                     IAdminEntity
    {
        private string _originalNetsportName;

        private string _originalNetsportShortName;

        private string _translatedNetsportName;

        private string _translatedNetsportShortName;

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        #region AdminSearchableEntity Property names

        /// <summary>
        /// Cached once per type so each notification reuses one instance instead of allocating; the
        /// name string must match the property exactly or bound listeners will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs
            _originalNetsportNamePropertyChangedEventArgs =
                new PropertyChangedEventArgs("OriginalNetsportName");

        private static readonly PropertyChangedEventArgs
            _originalNetsportShortNamePropertyChangedEventArgs =
                new PropertyChangedEventArgs("OriginalNetsportShortName");

        private static readonly PropertyChangedEventArgs
            _translatedNetsportNamePropertyChangedEventArgs =
                new PropertyChangedEventArgs("TranslatedNetsportName");

        private static readonly PropertyChangedEventArgs
            _translatedNetsportShortNamePropertyChangedEventArgs =
                new PropertyChangedEventArgs("TranslatedNetsportShortName");

        #endregion

        #region Associations that an entity can have in the admin

        /// <summary>
        /// One shared array serves every instance through AuthorizedAssociations, so a change to
        /// its element is seen by all instances. It holds a single entry keyed on
        /// AdminDataType.Sport.
        /// </summary>
        public static readonly AuthorizedAssociation[]
            EntityAuthorizedAssociations = new AuthorizedAssociation[1]
            {
                    new AuthorizedAssociation(AdminDataType.Sport, true, false, false)
            };

        #endregion

        /// <summary>
        /// Delegates to the full constructor with wasTranslated set to false.
        /// </summary>
        public AdminDisciplineEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) :
            this(language, modificationInfo, dataProvider, false)
        {
        }

        public AdminDisciplineEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) :
            base(language, modificationInfo)        
        {
            // Starts with a fresh lock and empty collections so the getters return non-null until
            // a setter assigns otherwise. DataContractSerializer does not run constructors, so on
            // deserialization these values come only from the serialized members.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        [DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                // String != compares text, not references, so assigning "Foo" twice raises one
                // notification, and assigning an equal string held in a different instance raises
                // none.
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
                // Compares references, so assigning a different AdminLock instance with identical
                // contents still replaces the field and notifies; only the very same instance is
                // ignored.
                if(!object.ReferenceEquals(_lockInfo, value))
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
                // List<T> does not override Equals, so this is a reference check: reassigning the
                // same list raises nothing. Adding to or removing from the list in place also
                // raises nothing here.
                if (!object.Equals(_associations, value))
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
                // Notifies only when the whole collection is replaced; changes to its items
                // surface through the collection's own CollectionChanged event, not through this
                // property.
                if (!object.Equals(_keywords, value))
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        #region Public property

        /// <summary>
        /// Returns the shared static array itself, so writing an element through this property
        /// changes it for every instance.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }
        #endregion

        #region PropertyChangedEvent contents

        /// <summary>
        /// Static readonly fields are initialized before any instance exists, so the setters above
        /// can use these even though they are declared later.
        /// </summary>
        private static readonly PropertyChangedEventArgs
            _dataProviderPropertyChangedEventArgs =
            new PropertyChangedEventArgs("DataProvider");        

        private static readonly PropertyChangedEventArgs
            _lockInfoPropertyChangedEventArgs =
                new PropertyChangedEventArgs("LockInfo");

        private static readonly PropertyChangedEventArgs
            _associationsPropertyChangedEventArgs =
                new PropertyChangedEventArgs("Associations");

        private static readonly PropertyChangedEventArgs
            _keywordsPropertyChangedEventArgs =
                new PropertyChangedEventArgs("Keywords");

        #endregion

        #region WasTranslated

        /// <summary>
        /// Read-only, with no setter: the value comes from the constructor argument or from the
        /// serialized private field below.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// The private field carries DataMember so the flag survives serialization even though the
        /// public property has no setter.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        #endregion

        private string _internalName;
        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                // Same text comparison as the other string setters: only a change in content
                // raises the InternalName notification.
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
    }
}
