/*
 * Holds the admin-side data of a VOD group (its videos, keywords, internal name, associations,
 * lock state and data provider) as a serializable data contract that notifies listeners when a
 * property is replaced. The constructors start each collection empty and the lock as a fresh
 * object, so an instance built in code has no null collections. Every setter assigns and raises a
 * change notification only when the new value differs from the stored one. The authorized
 * associations are one static table shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Representation of VOD Group
    /// </summary>
    [DataContract]
    public class AdminVodGroupEntity : AdminVodGroupSearchable,  IAdminEntity
    {
        #region Private fields

        /// <summary>
        /// One cached event-args instance is shared by every entity, so raising the notification
        /// allocates nothing per call.
        /// </summary>
        static readonly PropertyChangedEventArgs _videosPropertyChangedEventArgs = new PropertyChangedEventArgs("Videos");
        private ObservableCollection<AdminVideoEntity> _videos;
        
        #endregion
        /// <summary>
        /// Shortcut for the common case where the entity was not translated; it passes false as the
        /// translation flag.
        /// </summary>
        public AdminVodGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        /// <param name="wasTranslated"></param>
        public AdminVodGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // These defaults apply to instances created in code; data-contract deserialization
            // does not run constructors, so deserialized fields come only from the serialized
            // data.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _videos = new ObservableCollection<AdminVideoEntity>();
        }

        #region Public Properties

         /// <summary>
        /// Videos associated to this VOD group
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminVideoEntity> Videos
        {
            get { return _videos; }
            set
            {
                // Reference comparison: assigning the same collection instance raises nothing,
                // while a different collection with identical items does. Adding or removing
                // videos inside the collection never reaches this setter; only the collection's
                // own change events report that.
                if (_videos != value)
                {
                    _videos = value;
                    RaisePropertyChanged(_videosPropertyChangedEventArgs);
                }
            }
        }

        #endregion
        /// <summary>
        /// Each entry pairs a data type with three flags and, for some types, a modification mode;
        /// there are sixteen entries in all. The array is static and readonly, but its elements can
        /// still be changed, and any change is seen by every instance.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
             new AuthorizedAssociation[] {
                    new AuthorizedAssociation(AdminDataType.VodGroup, true, true, true),
                    new AuthorizedAssociation(AdminDataType.VodGroupType, false, true, false), 
                    new AuthorizedAssociation(AdminDataType.User, true, true, false, AssocationModificationMode.Owner), 
                    new AuthorizedAssociation(AdminDataType.Country, false, true, false),
                    new AuthorizedAssociation(AdminDataType.Video, false, true, false),
                    new AuthorizedAssociation(AdminDataType.NextEvent, false, false, false),
                    new AuthorizedAssociation(AdminDataType.EventVersion, false, false, false),
                    new AuthorizedAssociation(AdminDataType.FormatVersion, false, false, false),
                    new AuthorizedAssociation(AdminDataType.Publication, false, false, false),
                    new AuthorizedAssociation(AdminDataType.Sport, true, false, false),
                    new AuthorizedAssociation(AdminDataType.Route, false, false, false),
                    new AuthorizedAssociation(AdminDataType.Method, false, false, false),                    
                    new AuthorizedAssociation(AdminDataType.Topic, true, false, true),
                    new AuthorizedAssociation(AdminDataType.Event, true, false, true),
                    new AuthorizedAssociation(AdminDataType.Picture, false, true, false, AssocationModificationMode.Manual),
                    new AuthorizedAssociation(AdminDataType.Tag, false, true, false)
           };

        #region Common Entities Properties

        /// <summary>
        /// Data provider of this entity
        /// </summary>
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private AdminDataProvider _dataProvider;
        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                // Same rule as the other setters: a notification is raised only when a different
                // provider object is assigned.
                if (_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Contain the information of this entity related to his lock state in Admin.
        /// </summary>
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private AdminLock _lockInfo;
        [DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                // Replacing the lock object raises LockInfo; changing fields inside the existing
                // lock does not go through this setter.
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Contain the information given by Admin when this entity was retrieved. (The type of modification with which an entity can be associated)
        /// </summary>
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        /// <summary>
        /// A plain list, not an observable one, so adding or removing associations raises no
        /// notification of any kind; only replacing the whole list does.
        /// </summary>
        private List<IBaseAdminAssociationInfo> _associations;
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// All the type of associations that can be done with this element.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            // Returns the shared static array, not a copy, so every entity exposes the very same
            // table.
            get { return AdminVodGroupEntity.EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// Marked as a data member on the private field so the flag is serialized even though the
        /// public property has no setter; it is set only by the constructor or by deserialization.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        /// <summary>
        /// Indicate if the instance of this entity was translated in another language by the business layer.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                // Read-only after construction; nothing in this class changes it, so no change
                // notification exists for it.
                return _wasTranslated;
            }
        }

        #endregion

        /// <summary>
        /// Keyword associated to VOD group
        /// </summary>
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private ObservableCollection<AdminKeyword> _keywords;
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                // Compared by reference, as with Videos: replacing the keyword collection
                // notifies, while editing its contents does not pass through here.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// VodGroup Name
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private String _internalName;
        [DataMember]
        public String InternalName
        {
            get
            {
                return _internalName;
            }
            set
            {
                // For strings this comparison is by content, not reference: replacing "A" with a
                // separately built "A" raises nothing, and going from null to an empty string does
                // raise a notification.
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }
}
