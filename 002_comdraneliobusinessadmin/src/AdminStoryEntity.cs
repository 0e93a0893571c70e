/*
 * Models an editorial story on top of a story-typed searchable entity: titles, teasers, media,
 * dates, publication priorities, links, authors, mobile alerts, associations, keywords and codes.
 * Every settable property follows one pattern: it compares the new value with the field, stores
 * it, then hands a static, once-built PropertyChangedEventArgs naming that property to
 * RaisePropertyChanged. The constructors create the lock and the keyword, code, association and
 * link collections, while priorities, authors and mobile alert lists start null. IsPublished is
 * derived from Priorities, and Url is rebuilt from Language and SEOTitle only when RegenerateUrl
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Metadata, type, associated objects hierarchically, priority information
    /// </summary>
    [DataContract]
    public class AdminStoryEntity : AdminStorySearchable, IAdminWizardStory, IAdminEntity
    {
        /// <summary>
        /// Each args object is built once per type and reused by every instance, so raising a
        /// change allocates nothing; its name string must match the property that passes it.
        /// </summary>
        static private readonly PropertyChangedEventArgs _longTitlePropertyChangedEventArgs = new PropertyChangedEventArgs("LongTitle");
        private string _longTitle;
        static private readonly PropertyChangedEventArgs _seoTitlePropertyChangedEventArgs = new PropertyChangedEventArgs("SEOTitle");
        private string _seoTitle;
        static private readonly PropertyChangedEventArgs _longTeaserPropertyChangedEventArgs = new PropertyChangedEventArgs("LongTeaser");
        private string _longTeaser;
        static private readonly PropertyChangedEventArgs _shortTeaserPropertyChangedEventArgs = new PropertyChangedEventArgs("ShortTeaser");
        private string _shortTeaser;
        static private readonly PropertyChangedEventArgs _authorFreeTextPropertyChangedEventArgs = new PropertyChangedEventArgs("AuthorFreeText");
        private string _authorFreeText;
        static private readonly PropertyChangedEventArgs _teletextTitlePropertyChangedEventArgs = new PropertyChangedEventArgs("TeletextTitle");
        private string _teletextTitle;
        static private readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        private AdminPictureThumbnail _picture;
        static private readonly PropertyChangedEventArgs _illustrationPropertyChangedEventArgs = new PropertyChangedEventArgs("Illustration");
        private AdminEntityThumbnail _illustration;
        static private readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");
        /// <summary>
        /// A new story keeps Date and LastEditorialUpdate at DateTime.MinValue until they are
        /// assigned.
        /// </summary>
        private DateTime _date;
        static private readonly PropertyChangedEventArgs _lastEditorialUpdatePropertyChangedEventArgs = new PropertyChangedEventArgs("LastEditorialUpdate");
        private DateTime _lastEditorialUpdate;
        static private readonly PropertyChangedEventArgs _prioritiesPropertyChangedEventArgs = new PropertyChangedEventArgs("Priorities");
        /// <summary>
        /// A null or empty array means the story is unpublished; see IsPublished.
        /// </summary>
        private AdminEntityPriority[] _priorities;
        static private readonly PropertyChangedEventArgs _paragraphsXmlPropertyChangedEventArgs = new PropertyChangedEventArgs("ParagraphsXml");
        private string _paragraphsXml;
        static private readonly PropertyChangedEventArgs _linksPropertyChangedEventArgs = new PropertyChangedEventArgs("Links");
        private ObservableCollection<AdminStoryLink> _links;
        static private readonly PropertyChangedEventArgs _highlightPropertyChangedEventArgs = new PropertyChangedEventArgs("Highlight");
        /// <summary>
        /// Enum fields start at the value 0, so Highlight and MobileAlertType hold whatever that
        /// value means until they are set.
        /// </summary>
        private HighlightType _highlight;
        static private readonly PropertyChangedEventArgs _lengthPropertyChangedEventArgs = new PropertyChangedEventArgs("Length");
        private int _length;
        static private readonly PropertyChangedEventArgs _breadCrumbPropertyChangedEventArgs = new PropertyChangedEventArgs("BreadCrumb");
        private string _breadCrumb;
        static private readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");
        private string _url;
        static private readonly PropertyChangedEventArgs _isPassthroughPropertyChangedEventArgs = new PropertyChangedEventArgs("IsPassthrough");
        private bool _isPassthrough;
        static private readonly PropertyChangedEventArgs _authorsPropertyChangedEventArgs = new PropertyChangedEventArgs("Authors");
        /// <summary>
        /// Starts null because no constructor creates the list, so a list must be assigned before
        /// authors can be added.
        /// </summary>
        private List<AdminStoryAuthor> _authors;
        static private readonly PropertyChangedEventArgs _mobileAlertTypePropertyChangedEventArgs = new PropertyChangedEventArgs("MobileAlertType");
        private MobileAlertType _mobileAlertType;
        static private readonly PropertyChangedEventArgs _mobileAlertListPropertyChangedEventArgs = new PropertyChangedEventArgs("MobileAlertList");
        /// <summary>
        /// Also starts null, unlike the Links and Keywords collections that the constructor
        /// creates.
        /// </summary>
        private ObservableCollection<AdminStoryMobileAlertList> _mobileAlertList;
        static private readonly PropertyChangedEventArgs _broadcastIdPropertyChangedEventArgs = new PropertyChangedEventArgs("BroadcastId");
        private string _broadcastId;
        /// <summary>
        /// Entity authorized association are the list of allowed association types for this entity.
        /// </summary>
        static public readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] 
            {
                new AuthorizedAssociation( 
                    AdminDataType.Match, 
                    true, true, true ),
                new AuthorizedAssociation ( 
                    AdminDataType.Live, 
                    false, false, false ), // Story LIVE
                new AuthorizedAssociation( 
                    AdminDataType.Topic, 
                    true, true, false, AssocationModificationMode.FitToAssociationAuthorization ), // Story TOPIC
	            new AuthorizedAssociation( 
                    AdminDataType.Gender, 
                    false, true, false ), // Story Genre
                new AuthorizedAssociation( 
                    AdminDataType.Discipline, 
                    false, true, false ), // story Discipline
	            new AuthorizedAssociation( 
                    AdminDataType.Category, 
                    false, false, false ), // Story Category
	            new AuthorizedAssociation( 
                    AdminDataType.Country, 
                    false, false, false ), // Story Country
	            new AuthorizedAssociation( 
                    AdminDataType.Event, 
                    false, false, false ), // Story Event
	            new AuthorizedAssociation( 
                    AdminDataType.Phase, 
                    false, false, false ), // story CompetitionPhase
	            new AuthorizedAssociation( 
                    AdminDataType.Area, 
                    false, false, false ), // Story Area 
	            new AuthorizedAssociation( 
                    AdminDataType.Video, 
                    false, true, false ), // VideoObject
                new AuthorizedAssociation( 
                    AdminDataType.Sport, 
                    false, true, false, AssocationModificationMode.FitToTeamEventLocation ), // Story SPORT EVENT
	            new AuthorizedAssociation( 
                    AdminDataType.Player, 
                    false, false, false ), // Story Person
	            new AuthorizedAssociation( 
                    AdminDataType.Venue, 
                    false, false, false ), // Story Location 
	            new AuthorizedAssociation( 
                    AdminDataType.Agency, 
                    false, false, false ), // Story Unit 
	            new AuthorizedAssociation( 
                    AdminDataType.Race, 
                    false, true, false ), // Story RACE
                new AuthorizedAssociation( 
                    AdminDataType.Team, 
                    false, true, false ), // story team
                new AuthorizedAssociation ( 
                    AdminDataType.Story, 
                    true, true, true ), // Story Story
	            new AuthorizedAssociation( 
                    AdminDataType.ArticleType, 
                    false, false, false ), // Story To Article type
	            new AuthorizedAssociation( 
                    AdminDataType.VodGroup, 
                    false, false, false ) // VideoCollection YouTube
            };

        /// <summary>
        /// Both constructors supply the provider and store it without a null check.
        /// </summary>
        static private readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private AdminDataProvider _dataProvider;
        static private readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private AdminLock _lockInfo;
        /// <summary>
        /// Declared with the interface type, so association entries of any implementing class can
        /// be mixed in one list.
        /// </summary>
        static private readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private List<IBaseAdminAssociationInfo> _associations;
        static private readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private ObservableCollection<AdminKeyword> _keywords;
        static private readonly PropertyChangedEventArgs _RSCCodesPropertyChangedEventArgs = new PropertyChangedEventArgs("RSCCodes");
        private ObservableCollection<RSCCode> _RSCCodes;
        /// <summary>
        /// Serialized through the field itself because WasTranslated has only a getter; otherwise
        /// only the four-argument constructor sets it.
        /// </summary>
        [DataMember]
        private bool _wasTranslated; // If the story is a New (not attached to a translation family) or if it belongs to a translation family
        static private readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private string _internalName;

         
        /// <summary>
        /// Delegates to the full constructor with wasTranslated false, so stories made this way
        /// report WasTranslated false.
        /// </summary>
        public AdminStoryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) : this( language, modificationInfo, dataProvider, false )
        {
            this._authorFreeText = null;
        }

        /// <summary>
        /// The base call through AdminStorySearchable passes AdminDataType.Story, so the type is
        /// fixed for every story.
        /// </summary>
        public AdminStoryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) : base(language, modificationInfo)
        {
            // Created here so LockInfo is not null on a new story, although the setter can still
            // replace it with null.
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            // These four collections exist from construction, so items can be added at once;
            // adding items raises no event from this class, though an ObservableCollection raises
            // its own CollectionChanged.
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._RSCCodes = new ObservableCollection<RSCCode>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._links = new ObservableCollection<AdminStoryLink>();
            this._wasTranslated = wasTranslated;
            // Written to the field, so no change event is raised during construction.
            this._authorFreeText = null;
        }

        #region Properties

        /// <summary>
        /// String != compares contents, so assigning an equal string from another source stores
        /// nothing and raises no event; null and empty count as different values.
        /// </summary>
        [DataMember]
        public string LongTitle
        {
            get { return _longTitle; }
            set { 
							if (_longTitle != value) 
							{
								_longTitle = value;
								RaisePropertyChanged(_longTitlePropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Setting this does not update Url; RegenerateUrl must be called afterwards to rebuild it
        /// from the new title.
        /// </summary>
        [DataMember]
        public string SEOTitle
        {
            get { return _seoTitle; }
            set
            {
                if (_seoTitle != value)
                {
                    _seoTitle = value;
                    RaisePropertyChanged(_seoTitlePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// LongTeaser and ShortTeaser are stored separately; neither setter trims, truncates or
        /// derives the other.
        /// </summary>
        [DataMember]
        public string LongTeaser
        {
            get { return _longTeaser; }
            set {
							if (_longTeaser != value) 
							{
								_longTeaser = value;
								RaisePropertyChanged(_longTeaserPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public string ShortTeaser
        {
            get { return _shortTeaser; }
            set {
							if (_shortTeaser != value) 
							{
								_shortTeaser = value;
								RaisePropertyChanged(_shortTeaserPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public string AuthorFreeText
        {
            get { return _authorFreeText; }
            set {
							if (_authorFreeText != value) 
							{
								_authorFreeText = value;
								RaisePropertyChanged(_authorFreeTextPropertyChangedEventArgs);
							}
						}
        }
        [DataMember]
        public string TeletextTitle
        {
            get { return _teletextTitle; }
            set {
							if (_teletextTitle != value) 
							{
								_teletextTitle = value;
								RaisePropertyChanged(_teletextTitlePropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// The change test uses the != operator of AdminPictureThumbnail; without an overload that
        /// is reference identity, so an equal but separate thumbnail still counts as a change.
        /// </summary>
        [DataMember]
        public AdminPictureThumbnail Picture
        {
            get { return _picture; }
            set {
							if (_picture != value) 
							{
								_picture = value;
								RaisePropertyChanged(_picturePropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public AdminEntityThumbnail Illustration
        {
            get { return _illustration; }
            set {
							if (_illustration != value) 
							{
								_illustration = value;
								RaisePropertyChanged(_illustrationPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so assigning the same clock value
        /// with a different Kind keeps the old Kind and raises no event.
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set {
							if (_date != value) 
							{
								_date = value;
								RaisePropertyChanged(_datePropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public DateTime LastEditorialUpdate
        {
            get { return _lastEditorialUpdate; }
            set {
							if (_lastEditorialUpdate != value) 
							{
								_lastEditorialUpdate = value;
								RaisePropertyChanged(_lastEditorialUpdatePropertyChangedEventArgs);
							}
						}
        }
        
        /// <summary>
        /// Arrays compare by reference: a new array with the same items raises the event, while
        /// editing elements of the current array raises nothing, and neither case raises an event
        /// for IsPublished.
        /// </summary>
        [DataMember]
        public AdminEntityPriority[] Priorities
        {
            get { return _priorities; }
            set
            {
								if (_priorities != value) {
									_priorities = value;
									RaisePropertyChanged(_prioritiesPropertyChangedEventArgs);
								}
            }
        }

        /// <summary>
        /// Held as a raw string; the setter only compares text and neither parses nor validates the
        /// XML.
        /// </summary>
        [DataMember]
        public string ParagraphsXml
        {
            get { return _paragraphsXml; }
            set {
							if (_paragraphsXml != value) 
							{
								_paragraphsXml = value;
								RaisePropertyChanged(_paragraphsXmlPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Replacing the collection raises Links, while changes inside it surface only through the
        /// collection's own CollectionChanged, so a listener needs both to see every change.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminStoryLink> Links
        {
            get { return _links; }
            set { 
							if (_links != value) 
							{
								_links = value;
								RaisePropertyChanged(_linksPropertyChangedEventArgs);
							}
						}
        }

				/// <summary>
        /// Gets bool value which indicates if the story has priorities
        /// </summary>
		/// <returns>Bool value, true if priorities are set, false if there are none</returns>
        public bool IsPublished
        {
            get
            {
                // Null gives false, an empty array gives false, and one or more priorities give
                // true; new AdminEntityPriority[0] is still unpublished.
                return (this.Priorities != null) && (this.Priorities.Length > 0);
            }
        }

        [DataMember]
        public MobileAlertType MobileAlertType
        {
            get { return _mobileAlertType; }
            set {
							if (_mobileAlertType != value) 
							{
								_mobileAlertType = value;
								RaisePropertyChanged(_mobileAlertTypePropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public ObservableCollection<AdminStoryMobileAlertList> MobileAlertList
        {
            get { return _mobileAlertList; }
            set
            {
                if (_mobileAlertList != value)
                {
                    _mobileAlertList = value;
                    RaisePropertyChanged(_mobileAlertListPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public HighlightType Highlight
        {
            get { return _highlight; }
            set {
							if (_highlight != value) 
							{
								_highlight = value;
								RaisePropertyChanged(_highlightPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// List&lt;T&gt; raises no events of its own, so adding or removing authors in place goes
        /// unseen by listeners; only assigning another list raises Authors.
        /// </summary>
        [DataMember]
        public List<AdminStoryAuthor> Authors
        {
            get { return _authors; }
            set {
							if (_authors != value) 
							{
								_authors = value;
								RaisePropertyChanged(_authorsPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public string BroadcastId
        {
            get { return _broadcastId; }
            set
            {
                if (_broadcastId != value)
                {
                    _broadcastId = value;
                    RaisePropertyChanged(_broadcastIdPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Methods

				/// <summary>
				/// This function will determine if the entity is a ticker (topic 100 and topic 732)
				/// </summary>
				/// <returns> Boolean true if story is a ticker, false otherwise </returns>
        static public bool IsTicker(int topicNetsportId)
        {
            // Compares the given id with the two AdminDefaultTopic values cast to int; any other
            // id, INT_NOT_SET included, gives false. Because it is static it works on a topic id
            // without a story instance.
            if (topicNetsportId == (int)AdminDefaultTopic.Flashes || topicNetsportId == (int)AdminDefaultTopic.FlashesHighlight)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Regenerate the Url.
        /// </summary>
        public void RegenerateUrl()
        {
            // Goes through the Url setter, so the change event fires only when the rebuilt value
            // differs; Language is passed as its underlying int.
            Url = StringUtil.DranelioUrlize((int)this.Language, this.SEOTitle);
        }

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return _dataProvider; }
            set {
							if (_dataProvider != value) 
							{
								_dataProvider = value;
								RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Replacing the lock raises LockInfo, but changes made to the current AdminLock object are
        /// not reported here.
        /// </summary>
        [DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set {
							if (_lockInfo != value) 
							{
								_lockInfo = value;
								RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Nothing in this class checks entries against AuthorizedAssociations, and the
        /// List&lt;T&gt; raises no event when items are added or removed in place.
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set {
							if (_associations != value) 
							{
								_associations = value;
								RaisePropertyChanged(_associationsPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Keywords and RSCCodes are created in the constructor, and their item changes raise
        /// CollectionChanged on the collection rather than a property event here.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set {
							if (_keywords != value) 
							{
								_keywords = value;
								RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public ObservableCollection<RSCCode> RSCCodes
        {
            get { return _RSCCodes; }
            set {
							if (_RSCCodes != value) 
							{
								_RSCCodes = value;
								RaisePropertyChanged(_RSCCodesPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Returns the one static array shared by every story, so writing an element through any
        /// instance changes it for all; it has no DataMember and is not part of the data contract.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// Gets the story creation mode :
        /// - true if the story has been created through the localization process
        /// - false otherwise
        /// </summary>
        public bool WasTranslated
        {
            // Read-only after construction; the value comes from the four-argument constructor or
            // from deserialized data.
            get { return _wasTranslated; }
        }

        /// <summary>
        /// An int with default 0, so a story whose Length was never set looks the same as one set
        /// to 0.
        /// </summary>
        [DataMember]
        public int Length
        {
            get { return _length; }
            set {
							if (_length != value) 
							{
								_length = value;
								RaisePropertyChanged(_lengthPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public string BreadCrumb
        {
            get { return _breadCrumb; }
            set {
							if (_breadCrumb != value) 
							{
								_breadCrumb = value;
								RaisePropertyChanged(_breadCrumbPropertyChangedEventArgs);
							}
						}
        }

        /// <summary>
        /// Written directly by callers or rebuilt by RegenerateUrl; nothing keeps it in step with
        /// SEOTitle or Language automatically.
        /// </summary>
        [DataMember]
        public string Url
        {
            get { return _url; }
            set {
							if (_url != value) 
							{
								_url = value;
								RaisePropertyChanged(_urlPropertyChangedEventArgs);
							}
						}
        }

        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
              if(_internalName != value)
              {
                _internalName = value;
                RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
              }
            }
        }

				/// <summary>
        /// Gets a bool value which indicates if Story is Passthrough
        /// </summary>
		/// <returns>BOOL value, true if the story is a passthrough one, false otherwise</returns>
        [DataMember]
        public bool IsPassthrough
        {
            get { return _isPassthrough; }
            set {
							if (_isPassthrough != value) 
							{
								_isPassthrough = value;
								RaisePropertyChanged(_isPassthroughPropertyChangedEventArgs);
							}
						}
        }

        #endregion
    }
}
