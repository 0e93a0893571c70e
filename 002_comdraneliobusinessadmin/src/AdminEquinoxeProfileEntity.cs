/*
 * Defines a profile entity that carries three collections of profile rights, a description and an
 * internal name, plus the data-provider, lock, association and keyword state shared by admin
 * entities. Every constructor chains down to the four-argument one, so each instance starts with
 * empty collections and a new lock. Each setter stores the new value and raises a change
 * notification only when the value differs by the type's != check. The data contract serializes
 * the public properties and the private translation flag, which has no public setter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using System.ComponentModel;
using System.Collections.ObjectModel;


namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEquinoxeProfileEntity : AdminEquinoxeProfileSearchable, IAdminEntity
    {
        /// <summary>
        /// Empty array, so AuthorizedAssociations reports zero allowed association types for every
        /// profile instance.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
        {
        };
        /// <summary>
        /// One cached PropertyChangedEventArgs per property is shared by all instances, so setters
        /// allocate nothing. Each string must match its property name exactly, or listeners bound
        /// by name will miss the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _RightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Rights");
        private static readonly PropertyChangedEventArgs _AddedRightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("AddedRights");
        private static readonly PropertyChangedEventArgs _RemovedRightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("RemovedRights");
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("InternalName");
        private static readonly PropertyChangedEventArgs _DescriptionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Description");
        
        /// <summary>
        /// The three rights collections are independent fields. Nothing in this class copies
        /// entries between them or keeps them consistent, so code that maintains added and removed
        /// sets must do it itself.
        /// </summary>
        private ObservableCollection<AdminEquinoxeProfileRight> _Rights;
        private ObservableCollection<AdminEquinoxeProfileRight> _AddedRights;
        private ObservableCollection<AdminEquinoxeProfileRight> _RemovedRights;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        
        private string _internalName;
        private string _Description;
        /// <summary>
        /// Serialized through the field because WasTranslated has no setter, so this is the only
        /// way a deserialized instance regains the flag.
        /// </summary>
        [DataMember]
        private Boolean _wasTranslated = false;
        
        /// <summary>
        /// Picks English, then falls through the defaults in the overloads below.
        /// </summary>
        public AdminEquinoxeProfileEntity() : this(AdminLanguage.English)
        {
        }
        
        /// <summary>
        /// The default modification info is a contact with NetsportId 1008.
        /// </summary>
        public AdminEquinoxeProfileEntity(AdminLanguage language)
            : this(language, new AdminUserDate(new AdminUserContactable() { NetsportId = 1008 }))
        {
        }

        /// <summary>
        /// EuroponLive is the data provider used when the caller gives none.
        /// </summary>
        public AdminEquinoxeProfileEntity(AdminLanguage language, AdminUserDate modificationInfo)
            : this(language, modificationInfo, AdminDataProvider.EuroponLive)
        {
        }

        public AdminEquinoxeProfileEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// A newly built instance returns empty Rights, AddedRights, RemovedRights, Keywords and
        /// Associations and a fresh AdminLock instead of null. Description and InternalName stay
        /// null until set.
        /// </summary>
        public AdminEquinoxeProfileEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _Rights = new ObservableCollection<AdminEquinoxeProfileRight>();
            _AddedRights = new ObservableCollection<AdminEquinoxeProfileRight>();
            _RemovedRights = new ObservableCollection<AdminEquinoxeProfileRight>();
        }
        [DataMember]
        public ObservableCollection<AdminEquinoxeProfileRight> Rights
        {
            get { return _Rights; }
            set
            {
                // For collections, != compares references. Assigning a different collection raises
                // a change even if its contents are identical, and reassigning the same instance
                // raises nothing. Add or Remove on the current collection never passes through
                // this setter; ObservableCollection reports those through its own
                // CollectionChanged event.
                if (_Rights != value)
                {
                    _Rights = value;
                    base.RaisePropertyChanged(_RightsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminEquinoxeProfileRight> AddedRights
        {
            get { return _AddedRights; }
            set
            {
                if (_AddedRights != value)
                {
                    _AddedRights = value;
                    base.RaisePropertyChanged(_AddedRightsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public ObservableCollection<AdminEquinoxeProfileRight> RemovedRights
        {
            get { return _RemovedRights; }
            set
            {
                if (_RemovedRights != value)
                {
                    _RemovedRights = value;
                    base.RaisePropertyChanged(_RemovedRightsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public String Description
        {
            get { return _Description; }
            set
            {
                // String != compares content, so assigning an equal string held in a different
                // object raises no notification.
                if (_Description != value)
                {
                    _Description = value;
                    base.RaisePropertyChanged(_DescriptionPropertyChangedEventArgs);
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
                // Associations is a plain List, so adding or removing entries in place raises no
                // notification at all. Only replacing the whole list does.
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
        /// Read-only: the value comes from the constructor argument or from deserializing
        /// _wasTranslated, and nothing in this class changes it afterwards.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }

        /// <summary>
        /// Returns the shared static array, so every profile reports the same empty set.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        #endregion

        #endregion

        [DataMember]
        public String InternalName
        {
            get { return _internalName; }
            set
            {
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }
}
