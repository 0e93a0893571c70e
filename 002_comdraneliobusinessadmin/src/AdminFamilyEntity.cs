using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// This entity represents a sport family (e.g.: collective for sport like hockey...)
    /// </summary>
    [DataContract]
    public class AdminFamilyEntity : AdminFamilySearchable, IAdminEntity
    {
        #region Entity associations

        /// <summary>
        /// The array is empty, so no association type is authorized for a sport family. Every
        /// instance shares this same array through AuthorizedAssociations.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] {};

        #endregion

        /// <summary>
        /// Constructor! In plain.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        public AdminFamilyEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false) { }

        /// <summary>
        /// Constructor, but you can force the "WasTranslated" property
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        /// <param name="wasTranslated"></param>
        public AdminFamilyEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // Fields are written directly, so construction raises no PropertyChanged. Lock,
            // keywords and associations start non-null and empty. DataContractSerializer skips
            // this constructor, so deserialized instances hold only what the payload carried.
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._wasTranslated = wasTranslated;
        }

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
                // The comparison is by reference. Editing the current list in place raises
                // nothing, and only a new list instance notifies. Even with no authorized
                // associations, this list may still be assigned or filled.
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
                // Only replacing the collection raises Keywords. Item edits surface through the
                // collection's own CollectionChanged instead.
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
                return EntityAuthorizedAssociations;
            }
        }

        #endregion

        #region IAdminLocalized properties

        /// <summary>
        /// DataMember sits on the private field, so it is serialized under the name
        /// "_wasTranslated", not "WasTranslated" as on the event entity. The value is fixed by the
        /// constructor or by deserialization. Nothing else changes it, and no notification is ever
        /// raised for it.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        /// <summary>
        /// Indicate if an entity was translated at least one
        /// </summary>
        public bool WasTranslated
        {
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
