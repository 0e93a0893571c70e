#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represents a Video PremiumGroup business object.
	/// </summary>
	[DataContract]
	public class AdminPlayerVideoPremiumGroupEntity : AdminPlayerVideoPremiumGroupSearchable, IAdminEntity, IAdminAssociable
	{
		/// <summary>
		/// Property change event argument for Translated Label, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
		/// <summary>
		/// Property change event argument for Original Label, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
		/// <summary>
		/// Translated not sport label, localized in the current chosen language.
		/// </summary>
		private string _translatedNetsportLabel;
		/// <summary>
		/// Not sport label, in the original language, given at the creation of the object.
		/// </summary>
		private string _originalNetsportLabel;
		/// <summary>
		/// Property change event argument for VidId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _vidIdPropertyChangedEventArgs = new PropertyChangedEventArgs("VidId");

		/// <summary>
		/// Sport id link to the video
		/// </summary>
		private int _spoId = -1;

		/// <summary>
		/// Property change event argument for SpoId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _spoIdPropertyChangedEventArgs = new PropertyChangedEventArgs("SpoId");

		/// <summary>
		/// Archive or competition id linked to the video.
		/// </summary>
		private int _compId = -1;

		/// <summary>
		/// Event Id linked to the video
		/// </summary>
		private int _evtId = -1;

		/// <summary>
		/// Product Id linked to the video
		/// </summary>
		private int _prdId = -1;

		/// <summary>
		/// Id of the video used in the Premium Group
		/// </summary>
		private int _vidId = -1;

		/// <summary>
		/// Property change event argument for compId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _compIdPropertyChangedEventArgs = new PropertyChangedEventArgs("CompId");
		/// <summary>
		/// Property change event argument for EvtId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _evtIdPropertyChangedEventArgs = new PropertyChangedEventArgs("EvtId");
		/// <summary>
		/// Property change event argument for PrdId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _prdIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PrdId");
		/// <summary>
		/// Property change event argument for VpgId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _vpgIdPropertyChangedEventArgs = new PropertyChangedEventArgs("VpgId");

		/// <summary>
		/// Id of the PremiumGroup
		/// </summary>
		private int _vpgId = -1;

		/// <summary>
		/// Name of the PremiumGroup
		/// </summary>
		private string _vpgName = string.Empty;

		/// <summary>
		/// Property change event argument for Name, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _vpgNamePropertyChangedEventArgs = new PropertyChangedEventArgs("VpgName");
		/// <summary>
		/// Property change event argument for VpgStartDate, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _vpgStartDatePropertyChangedEventArgs = new PropertyChangedEventArgs("VpgStartDate");
		/// <summary>
		/// Property change event argument for VpgEndDate, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _vpgEndDatePropertyChangedEventArgs = new PropertyChangedEventArgs("VpgEndDate");

		/// <summary>
		/// List of the authorized associations.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]
		                                                                              {
		                                                                              	new AuthorizedAssociation(AdminDataType.Language, true, true, false),
				                                                                        new AuthorizedAssociation(AdminDataType.Sport, false, true, false),
																						new AuthorizedAssociation(AdminDataType.Event, false, true, false),
                                                                                        new AuthorizedAssociation(AdminDataType.Ply_Channel, false, true, false),
																						new AuthorizedAssociation(AdminDataType.Video, false, true, false)};

		/// <summary>
		/// Property change event argument for DataProvider, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		/// <summary>
		/// Property change event argument for LockInfo, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		/// <summary>
		/// Property change event argument for Associations, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		/// <summary>
		/// Property change event argument for Keywords, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");

		/// <summary>
		/// Entity data provider.
		/// </summary>
		private AdminDataProvider _dataProvider;
		/// <summary>
		/// Entity lock informations.
		/// </summary>
		private AdminLock _lockInfo;
		/// <summary>
		/// Associations of the entity.
		/// </summary>
		private List<IBaseAdminAssociationInfo> _associations;
		/// <summary>
		/// Keywords of the entity.
		/// </summary>
		private ObservableCollection<AdminKeyword> _keywords;

		/// <summary>
		/// Indicates if the object wash translated.
		/// </summary>
		[DataMember]
		private Boolean _wasTranslated;

		/// <summary>
		/// Building a Player Video Premium Group business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		public AdminPlayerVideoPremiumGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			: this(language, modificationInfo, dataProvider, false)
		{ }

		/// <summary>
		/// Start date of the PremiumGroup.
		/// </summary>
		private DateTime _vpgStartDate = DateTime.MinValue;

		/// <summary>
		/// End date of the PremiumGroup.
		/// </summary>
		private DateTime _vpgEndDate = DateTime.MinValue;

		/// <summary>
		/// Building a Player Video Premium Group business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		/// <param name="wasTranslated">Indicates if the object was translated.</param>
		public AdminPlayerVideoPremiumGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			: base(language, modificationInfo)
		{
			// Every new premium group gets its own lock object, so LockInfo is not null until a
			// caller assigns null.
			_lockInfo = new AdminLock();
			// Stored as passed, with no null check.
			_dataProvider = dataProvider;
			// Observable collection: in-place changes notify through CollectionChanged, not
			// through a Keywords property change.
			_keywords = new ObservableCollection<AdminKeyword>();
			// A plain List: Add or Remove on it raises nothing on this entity. Only replacing the
			// list does.
			_associations = new List<IBaseAdminAssociationInfo>();
			// Only set here or by deserialization of the private field. The three-argument
			// constructor passes false.
			_wasTranslated = wasTranslated;
		}

		/// <summary>
		/// Gets and sets the translated not sport label, localized in the current chosen language.
		/// </summary>
		[DataMember]
		public string TranslatedNetsportLabel
		{
			get
			{
				return _translatedNetsportLabel;
			}
			set
			{
				// Value comparison for strings. An equal label raises nothing, while null versus
				// empty counts as a change.
				if (_translatedNetsportLabel != value)
				{
					_translatedNetsportLabel = value;
					// The cached args carry "TranslatedNetsportLabel". Bound screens match on that
					// text, so it must stay equal to the property name.
					RaisePropertyChanged(_netsportLabelPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the not sport label, in the original language, given at the creation of the object.
		/// </summary>
		[DataMember]
		public string OriginalNetsportLabel
		{
			get
			{
				return _originalNetsportLabel;
			}
			set
			{
				if (_originalNetsportLabel != value)
				{
					_originalNetsportLabel = value;
					RaisePropertyChanged(_originalLabelPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the sportId link to the video
		/// </summary>
		[DataMember]
		public int SpoId
		{
			get
			{
				return _spoId;
			}
			set
			{
				// Starts at -1 only on the constructor path. A payload without SpoId leaves 0,
				// since deserialization skips initializers.
				if (_spoId != value)
				{
					_spoId = value;
					RaisePropertyChanged(_spoIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Id of the video used in the Premium Group
		/// </summary>
		[DataMember]
		public int VidId
		{
			get
			{
				return _vidId;
			}
			set
			{
				// Same default rule as SpoId: -1 from a constructor, 0 from a payload that lacks
				// the member.
				if (_vidId != value)
				{
					_vidId = value;
					RaisePropertyChanged(_vidIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Event Id linked to the video
		/// </summary>
		[DataMember]
		public int EvtId
		{
			get
			{
				return _evtId;
			}
			set
			{
				if (_evtId != value)
				{
					_evtId = value;
					RaisePropertyChanged(_evtIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the archive or competition id linked to the video.
		/// </summary>
		[DataMember]
		public int CompId
		{
			get
			{
				return _compId;
			}
			set
			{
				// No range check. Any int, including -1 and 0, is stored and notified as given.
				if (_compId != value)
				{
					_compId = value;
					RaisePropertyChanged(_compIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Product Id linked to the video
		/// </summary>
		[DataMember]
		public int PrdId
		{
			get
			{
				return _prdId;
			}
			set
			{
				if (_prdId != value)
				{
					_prdId = value;
					RaisePropertyChanged(_prdIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Id of the PremiumGroup.
		/// </summary>
		[DataMember]
		public int VpgId
		{
			get
			{
				return _vpgId;
			}
			set
			{
				// Starts at -1 from a constructor, and at 0 after deserialization when the member
				// is absent.
				if (_vpgId != value)
				{
					_vpgId = value;
					RaisePropertyChanged(_vpgIdPropertyChangedEventArgs);
				}
			}
		}
		/// <summary>
		/// Gets and sets the GroupName of the PremiumGroup.
		/// </summary>
		[DataMember]
		public string VpgName
		{
			get
			{
				return _vpgName;
			}
			set
			{
				// Empty on the constructor path only. A payload without VpgName leaves null.
				if (_vpgName != value)
				{
					_vpgName = value;
					RaisePropertyChanged(_vpgNamePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the start date of the PremiumGroup.
		/// </summary>
		[DataMember]
		public DateTime VpgStartDate
		{
			// DateTime.MinValue on both paths, because default(DateTime) equals MinValue when the
			// payload lacks the member.
			get
			{
				return _vpgStartDate;
			}
			set
			{
				// DateTime != compares ticks and ignores Kind. A Local and a Utc value with the
				// same ticks count as equal and raise nothing.
				if (_vpgStartDate != value)
				{
					// Start and end are set independently. Nothing in this class keeps the start
					// before the end.
					_vpgStartDate = value;
					RaisePropertyChanged(_vpgStartDatePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the end date of the PremiumGroup.
		/// </summary>
		[DataMember]
		public DateTime VpgEndDate
		{
			get
			{
				return _vpgEndDate;
			}
			set
			{
				// Same tick-only comparison as the start date. Setting an end before the start is
				// accepted.
				if (_vpgEndDate != value)
				{
					_vpgEndDate = value;
					RaisePropertyChanged(_vpgEndDatePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the entity data provider.
		/// </summary>
		[DataMember]
		public AdminDataProvider DataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				// Compared by reference unless the type overloads the operator, so a distinct but
				// equal provider still raises a change.
				if (_dataProvider != value)
				{
					_dataProvider = value;
					RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the entity lock informations.
		/// </summary>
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

		/// <summary>
		/// Gets and sets associations.
		/// </summary>
		[DataMember]
		public List<IBaseAdminAssociationInfo> Associations
		{
			get
			{
				return _associations;
			}
			set
			{
				// Reference comparison: assigning the same list again raises nothing, even after
				// its contents changed.
				if (_associations != value)
				{
					_associations = value;
					RaisePropertyChanged(_associationsPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets keywords.
		/// </summary>
		[DataMember]
		public ObservableCollection<AdminKeyword> Keywords
		{
			get
			{
				return _keywords;
			}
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
		/// Gets the authorised associations list.
		/// </summary>
		public AuthorizedAssociation[] AuthorizedAssociations
		{
			get
			{
				// Returns the static array itself, shared by every premium group. Writing into an
				// element changes the rules for all of them.
				return EntityAuthorizedAssociations;
			}
		}

		/// <summary>
		/// Indicates if the object was translated.
		/// </summary>
		public Boolean WasTranslated
		{
			get
			{
				// Read-only after construction. It is serialized through the private field, since
				// this property is not a data member.
				return _wasTranslated;
			}
		}

		/// <summary>
		/// Property change event argument for InternalName, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Internal name of the PremiumGroup
		/// </summary>
		private string _internalName;

		/// <summary>
		/// Gets and sets the InternalName of the PremiumGroup.
		/// </summary>
		[DataMember]
		public string InternalName
		{
			get
			{
				return _internalName;
			}
			set
			{
				// Unlike VpgName, this backing field starts null on the constructor path.
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}	
	}
}
