/*
 * Holds the editable state of an event for the admin layer. It keeps paired original and
 * translated values for the name, meta keywords, meta description, URL fragment, picture and
 * promoted flag, plus start and end dates, an auto-link flag, and the entity plumbing: data
 * provider, lock, associations, keywords, internal name, translated flag and live comments. Both
 * constructors end in the four-argument one, which passes language and modification info to the
 * base class and then sets the lock and two empty collections. Each settable property compares the
 * incoming value with its field, stores it, then calls the inherited RaisePropertyChanged with a
 * cached argument object. Which associations may be attached comes from one static table shared by
 * all instances.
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
    /// This entity represents an event (equivalent to Competition in AVS)
    /// It is very poor because all information is well described in associations
    /// </summary>
    [DataContract]
    public class AdminEventEntity : AdminEventSearchable, IAdminEntity, IAdminLivable
    {
        #region Entity specific properties

        #region Original properties

        /// <summary>
        /// Original and translated fields come in pairs of the same type. Nothing in this class
        /// copies one side into the other or falls back between them, so each side is read and
        /// written on its own.
        /// </summary>
        private string _originalNetsportName;
        /// <summary>
        /// Each property has one static, readonly PropertyChangedEventArgs, created once per type
        /// and reused on every notification. Its string must equal the property name exactly,
        /// because listeners match on that name and a mismatch would stop updates for that property
        /// without any error.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");

        private string _originalMetaKeywords;
        private static readonly PropertyChangedEventArgs _originalMetaKeywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalMetaKeywords");

        private string _originalMetaDescription;
        private static readonly PropertyChangedEventArgs _originalMetaDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalMetaDescription");

        private string _originalUrlFragment;
        private static readonly PropertyChangedEventArgs _originalUrlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalUrlFragment");

        /// <summary>
        /// The setter's != check on this reference type uses whatever equality operator
        /// AdminPictureThumbnail defines; for a class with none, that is reference identity.
        /// </summary>
        private AdminPictureThumbnail _originalPicture;
        private static readonly PropertyChangedEventArgs _originalPicturePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalPicture");

        /// <summary>
        /// A bool has no unset state, so until it is assigned this reads false, the same as an
        /// explicit false.
        /// </summary>
        private bool _originalIsPromoted;
        private static readonly PropertyChangedEventArgs _originalIsPromotedPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalIsPromoted");

        #endregion
        #region Translated properties

        /// <summary>
        /// The constructor assigns none of the translated fields, so each starts as null (or false
        /// for the flag) until set.
        /// </summary>
        private string _translatedNetsportName;
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");

        private string _translatedMetaKeywords;
        private static readonly PropertyChangedEventArgs _translatedMetaKeywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedMetaKeywords");

        private string _translatedMetaDescription;
        private static readonly PropertyChangedEventArgs _translatedMetaDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedMetaDescription");

        private string _translatedUrlFragment;
        private static readonly PropertyChangedEventArgs _translatedUrlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedUrlFragment");

        private AdminPictureThumbnail _translatedPicture;
        private static readonly PropertyChangedEventArgs _translatedPicturePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedPicture");

        private bool _translatedIsPromoted;
        private static readonly PropertyChangedEventArgs _translatedIsPromotedPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedIsPromoted");

        #endregion

        /// <summary>
        /// The constructor does not set either date, so both start at DateTime.MinValue, the
        /// default for DateTime.
        /// </summary>
        private DateTime _startDate;
        private static readonly PropertyChangedEventArgs _startDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StartDate");

        private DateTime _endDate;
        private static readonly PropertyChangedEventArgs _endDatePropertyChangedEventArgs = new PropertyChangedEventArgs("EndDate");

        private bool _isAutoLink;
        private static readonly PropertyChangedEventArgs _isAutoLinkPropertyChangedEventArgs = new PropertyChangedEventArgs("IsAutoLink");

        #endregion

        #region Entity associations

        /// <summary>
        /// The table is static, so every event instance sees the same nine rules through
        /// AuthorizedAssociations. The readonly modifier fixes the array reference but not its
        /// slots, so writing to an element would change the rules for all instances. Only the
        /// Round, Team and Player entries name an association-info type, and only the
        /// eLiveCommentStatus entry passes a modification mode, OnlyUnassociate.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] { new AuthorizedAssociation(AdminDataType.Round, typeof(EventRoundAssociationInfo), false, false, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.Team, typeof(EventTeamAssociationInfo), false, false, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.eMedia, true, true, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.eMyDranelio, true, true, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.Venue, true, true, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.eProduct, true, true, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.Sport, true, true, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.Player, typeof(EventPlayerAssociationInfo), false, false, false),
                                                                                                                    new AuthorizedAssociation(AdminDataType.eLiveCommentStatus, false, false, false, AssocationModificationMode.OnlyUnassociate)
                                                                                                                };

        #endregion

        /// <summary>
        /// Constructor! In plain.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        public AdminEventEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false) { }

        /// <summary>
        /// Constructor, but you can force the "WasTranslated" property
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        /// <param name="dataProvider"></param>
        /// <param name="wasTranslated"></param>
        public AdminEventEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // A new AdminLock is built for each instance, so two entities never start out sharing
            // one lock object.
            this._lockInfo = new AdminLock();
            // The provider is written to the field directly, bypassing the DataProvider setter, so
            // no PropertyChanged event fires during construction. The same holds for every
            // assignment in this constructor.
            this._dataProvider = dataProvider;
            // After direct construction, Keywords and Associations start empty, never null.
            // DataContractSerializer does not run constructors, so after deserialization these
            // fields hold only what the serialized data supplied.
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            // The three-argument constructor passes false here. The four-argument one lets a
            // caller mark the entity as already translated from the start.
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
                // String != compares by value. Null and the empty string differ, so changing null
                // to "" raises a notification, while assigning an equal string again raises
                // nothing.
                if (this._originalNetsportName != value)
                {
                    this._originalNetsportName = value;
                    this.RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the original meta keywords
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public string OriginalMetaKeywords
        {
            get
            {
                return this._originalMetaKeywords;
            }

            set
            {
                // As in every setter here, a no-op assignment is filtered out, so a form that
                // writes back unchanged text produces no change notification.
                if (this._originalMetaKeywords != value)
                {
                    this._originalMetaKeywords = value;
                    this.RaisePropertyChanged(_originalMetaKeywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the original meta description
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public string OriginalMetaDescription
        {
            get
            {
                return this._originalMetaDescription;
            }

            set
            {
                if (this._originalMetaDescription != value)
                {
                    this._originalMetaDescription = value;
                    this.RaisePropertyChanged(_originalMetaDescriptionPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the original url fragment
        /// </summary>
        [DataMember]
        public string OriginalUrlFragment
        {
            get
            {
                return this._originalUrlFragment;
            }

            set
            {
                if (this._originalUrlFragment != value)
                {
                    this._originalUrlFragment = value;
                    this.RaisePropertyChanged(_originalUrlFragmentPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the original picture
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public AdminPictureThumbnail OriginalPicture
        {
            get
            {
                return this._originalPicture;
            }

            set
            {
                if (this._originalPicture != value)
                {
                    // The field is written before the event is raised, so a handler that reads the
                    // property during the notification sees the new value. Reversing the two lines
                    // would give listeners the stale one.
                    this._originalPicture = value;
                    this.RaisePropertyChanged(_originalPicturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets an event has to been marked as promoted or not
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public bool OriginalIsPromoted
        {
            get
            {
                return this._originalIsPromoted;
            }

            set
            {
                // The original and translated promoted flags are independent. Setting this to true
                // leaves TranslatedIsPromoted as it was.
                if (this._originalIsPromoted != value)
                {
                    this._originalIsPromoted = value;
                    this.RaisePropertyChanged(_originalIsPromotedPropertyChangedEventArgs);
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
                // Nothing keeps this in step with OriginalNetsportName. For example, setting
                // OriginalNetsportName to "X" leaves this value unchanged, whether null or
                // anything else.
                if (this._translatedNetsportName != value)
                {
                    this._translatedNetsportName = value;
                    this.RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the translated meta keywords
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public string TranslatedMetaKeywords
        {
            get
            {
                return this._translatedMetaKeywords;
            }

            set
            {
                if (this._translatedMetaKeywords != value)
                {
                    this._translatedMetaKeywords = value;
                    this.RaisePropertyChanged(_translatedMetaKeywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the translated meta description
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public string TranslatedMetaDescription
        {
            get
            {
                return this._translatedMetaDescription;
            }

            set
            {
                if (this._translatedMetaDescription != value)
                {
                    this._translatedMetaDescription = value;
                    this.RaisePropertyChanged(_translatedMetaDescriptionPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the translated url fragment
        /// </summary>
        [DataMember]
        public string TranslatedUrlFragment
        {
            get
            {
                return this._translatedUrlFragment;
            }

            set
            {
                if (this._translatedUrlFragment != value)
                {
                    this._translatedUrlFragment = value;
                    this.RaisePropertyChanged(_translatedUrlFragmentPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets the translated picture
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public AdminPictureThumbnail TranslatedPicture
        {
            get
            {
                return this._translatedPicture;
            }

            set
            {
                if (this._translatedPicture != value)
                {
                    this._translatedPicture = value;
                    this.RaisePropertyChanged(_translatedPicturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets an event has to been marked as promoted or not
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public bool TranslatedIsPromoted
        {
            get
            {
                return this._translatedIsPromoted;
            }

            set
            {
                if (this._translatedIsPromoted != value)
                {
                    this._translatedIsPromoted = value;
                    this.RaisePropertyChanged(_translatedIsPromotedPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// gets or sets an event start date
        /// </summary>
        [DataMember]
        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }

            set
            {
                // DateTime != compares ticks only and ignores Kind. A UTC value with the same
                // ticks as the stored local value therefore raises nothing, and the stored value
                // keeps its old Kind.
                if (this._startDate != value)
                {
                    this._startDate = value;
                    this.RaisePropertyChanged(_startDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// gets or sets an event end date
        /// </summary>
        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }

            set
            {
                // Nothing here relates EndDate to StartDate. Any value, including one earlier than
                // StartDate, is stored and announced.
                if (this._endDate != value)
                {
                    this._endDate = value;
                    this.RaisePropertyChanged(_endDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Decides if a competition is an autolinking competition
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public bool IsAutoLink
        {
            get
            {
                return this._isAutoLink;
            }

            set
            {
                // The flag is compared by value. Setting it true twice in a row raises one
                // notification, not two.
                if (this._isAutoLink != value)
                {
                    this._isAutoLink = value;
                    this.RaisePropertyChanged(_isAutoLinkPropertyChangedEventArgs);
                }
            }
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
                // Only swapping in a different provider object is announced. Changes made inside
                // the current provider object raise nothing from this class.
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
                // This setter accepts null, so the non-null lock set by the constructor is not
                // guaranteed after construction.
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
                // List has no == overload, so this compares references. Adding or removing items
                // in the current list raises no notification; only assigning a different list
                // instance does.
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
                // ObservableCollection reports its own item changes through CollectionChanged.
                // This setter only announces that a different collection instance has replaced the
                // old one.
                if (this._keywords != value)
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        // Associations that are associated with this entity
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                // Returns the shared static array itself, not a copy, so a caller that writes into
                // it changes the rules for every event instance.
                return EntityAuthorizedAssociations;
            }
        }

        #endregion

        #region IAdminLocalized properties

        private bool _wasTranslated;
        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");

        /// <summary>
        /// Indicate if an entity was translated at least one
        /// </summary>
        [DataMember]
        public bool WasTranslated
        {
            get { return this._wasTranslated; }
            set
            {
                // Unlike the read-only WasTranslated of the gender entity, this flag can be
                // changed after construction and announces the change.
                if (this._wasTranslated != value)
                {
                    this._wasTranslated = value;
                    this.RaisePropertyChanged(_wasTranslatedPropertyChangedEventArgs);
                }
            }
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

        #region IAdminLivable Members

        public LiveCommentsType LiveType
        {
            // Always returns Multiplex whatever the entity's state; with no backing field there is
            // nothing to store or serialize.
            get { return LiveCommentsType.Multiplex; }
        }

        /// <summary>
        /// LiveComments has no [DataMember], so DataContractSerializer leaves it out, and after a
        /// serialization round trip this field is null.
        /// </summary>
        private AdminLiveReference[] _liveComments;
        private static readonly PropertyChangedEventArgs _liveCommentsPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveComments");
        public AdminLiveReference[] LiveComments
        {
            get
            {
                return this._liveComments;
            }
            set
            {
                // This compares array references. Replacing an element inside the current array
                // raises nothing; only assigning a different array does.
                if (_liveComments != value)
                {
                    _liveComments = value;
                    RaisePropertyChanged(_liveCommentsPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
