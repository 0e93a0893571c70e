/*
 * Holds the editable state of a competition gender: an original and a translated name and short
 * name, plus data provider, lock, associations, keywords, internal name and a translated flag. The
 * three-argument constructor passes false to the four-argument one, which hands language and
 * modification info to the base class and then sets a new lock and two empty collections. Every
 * settable property compares the incoming value, stores it, and calls the inherited
 * RaisePropertyChanged with a cached argument object. Its association table is empty, so
 * AuthorizedAssociations yields zero entries. WasTranslated has no setter; only the constructor or
 * deserialization can change it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// This entity represents a competition gender
    /// </summary>
    [DataContract]
    public class AdminGenderEntity : AdminGenderSearchable, IAdminEntity
    {
        #region Entity specific properties

        #region Original properties

        /// <summary>
        /// The original and translated name fields are independent pairs. Nothing here copies
        /// between them or falls back from one to the other.
        /// </summary>
        private string _originalNetsportName;
        /// <summary>
        /// The cached argument's string must match the property name exactly, or listeners
        /// filtering on that name never see the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");

        private string _originalNetsportShortName;
        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportShortName");

        #endregion

        #region Translated properties

        /// <summary>
        /// The constructor leaves every translated field null until a caller assigns it.
        /// </summary>
        private string _translatedNetsportName;
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");

        private string _translatedNetsportShortName;
        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportShortName");

        #endregion

        #endregion

        #region Entity associations

        /// <summary>
        /// The empty array is static and shared, so every gender instance reports the same zero
        /// authorized associations.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] {};

        #endregion

        /// <summary>
        /// Constructor! In plain.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        public AdminGenderEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false) { }

        /// <summary>
        /// Constructor, but you can force the "WasTranslated" property
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        /// <param name="wasTranslated"></param>
        public AdminGenderEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // A new AdminLock is built for each instance, so a new gender never shares lock state
            // with another entity.
            this._lockInfo = new AdminLock();
            // Fields are assigned directly rather than through the setters, so building the object
            // raises no change notifications.
            this._dataProvider = dataProvider;
            // These start empty only through the constructor. DataContractSerializer skips
            // constructors, so deserialized instances hold whatever the data carried.
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._wasTranslated = wasTranslated;
        }

        #region Original properties

        /// <summary>
        /// gets or sets the original name (netsport)
        /// </summary>
        [DataMember]
        public string OriginalNetsportName
        {
            get
            {
                return this._originalNetsportName;
            }

            set
            {
                // String != compares by value. Null and "" count as different, so going from null
                // to "" notifies, while repeating an equal string does not.
                if (this._originalNetsportName != value)
                {
                    this._originalNetsportName = value;
                    this.RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the original short name (netsport)
        /// </summary>
        [DataMember]
        public string OriginalNetsportShortName
        {
            get
            {
                return this._originalNetsportShortName;
            }

            set
            {
                // The short name has no link to the full name. Setting one leaves the other
                // untouched.
                if (this._originalNetsportShortName != value)
                {
                    this._originalNetsportShortName = value;
                    this.RaisePropertyChanged(_originalNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region Translated properties

        /// <summary>
        /// gets or sets the translated name (netsport
        /// </summary>
        [DataMember]
        public string TranslatedNetsportName
        {
            get
            {
                return this._translatedNetsportName;
            }

            set
            {
                if (this._translatedNetsportName != value)
                {
                    this._translatedNetsportName = value;
                    this.RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the translated short name (netsport)
        /// </summary>
        [DataMember]
        public string TranslatedNetsportShortName
        {
            get
            {
                return this._translatedNetsportShortName;
            }

            set
            {
                // A translated short name can be set while the translated full name stays null;
                // nothing here requires both.
                if (this._translatedNetsportShortName != value)
                {
                    this._translatedNetsportShortName = value;
                    this.RaisePropertyChanged(_translatedNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region IAdminEntity properties

        private AdminDataProvider _dataProvider;
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");

        /// <summary>
        /// Object that holds a reference to a datastore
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
                // Only replacing the provider object is announced; changes made inside the current
                // provider raise nothing here.
                if (this._dataProvider != value)
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        private AdminLock _lockInfo;
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");

        /// <summary>
        /// gets or sets the Lock information object used by the entity edition pages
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
                // The setter accepts null, so the non-null lock from the constructor is not
                // guaranteed afterwards.
                if (this._lockInfo != value)
                {
                    this._lockInfo = value;
                    this.RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        private List<IBaseAdminAssociationInfo> _associations;
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");

        /// <summary>
        /// gets or sets the list of associations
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
                // List compares by reference here. Adding items to the current list raises
                // nothing; only assigning another list instance notifies.
                if (this._associations != value)
                {
                    this._associations = value;
                    this.RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        private ObservableCollection<AdminKeyword> _keywords;
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");

        /// <summary>
        /// gets or sets the list of keywords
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
                // The collection raises its own CollectionChanged for item edits; this setter only
                // announces a different collection instance.
                if (this._keywords != value)
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Associations that are associated with this entity
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                // Returns the shared static array itself, not a copy.
                return EntityAuthorizedAssociations;
            }
        }

        #endregion

        #region IAdminLocalized properties

        /// <summary>
        /// The attribute sits on the private field, so the value is serialized even though the
        /// property has no setter, and deserialization restores it.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        /// <summary>
        /// Indicate if an entity was translated at least one
        /// </summary>
        public bool WasTranslated
        {
            // This property raises no notification, because the value only changes at construction
            // or deserialization.
            get { return this._wasTranslated; }
        }

        #endregion

        #region IAdminReference Members

        private string _internalName;
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        /// <summary>
        /// Gets or sets an internal name for the admin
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
                // The constructor never sets the internal name, so it stays null until assigned or
                // deserialized.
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
