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
	/// Represents a Player Product Group business object.
	/// </summary>
	[DataContract]
	[KnownType(typeof(AdminEntityReference))]
	[KnownType(typeof(BaseAdminAssociationInfo))]
	[KnownType(typeof(AdminEntityLocalized))]
	public class AdminPlayerProductGroupEntity : AdminPlayerProductGroupSearchable, IAdminPlayerProductGroupEntity, IAdminEntity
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
		/// Property change event argument for GrpName, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _grpNamePropertyChangedEventArgs = new PropertyChangedEventArgs("GrpName");


		/// <summary>
		/// Property change event argument for GrpClassification, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _grpClassificationPropertyChangedEventArgs = new PropertyChangedEventArgs("GrpClassification");

		/// <summary>
		/// List of the authorized associations.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]
		                                                                              {
		                                                                              	new AuthorizedAssociation(AdminDataType.Language, true, false, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.Practice, false, false, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.Ply_Product, true, true, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.Ply_Stream, true, false, false),
																						new AuthorizedAssociation(AdminDataType.Sport, true, true, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.Event, false, false, false),
																						new AuthorizedAssociation(AdminDataType.Ply_Channel, false, false, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.ReportTemplate, false, true, false),
		                                                                              	new AuthorizedAssociation(AdminDataType.File, false, false, false),
		                                                                              };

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
		/// Building a Player Product Group business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		public AdminPlayerProductGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			: this(language, modificationInfo, dataProvider, false)
		{ }

		/// <summary>
		/// Starts empty rather than null only when built by a constructor. DataContractSerializer
		/// runs no constructor or field initializer, so a deserialized entity whose payload lacks
		/// GrpName holds null here.
		/// </summary>
		private string _grpName = string.Empty;
		/// <summary>
		/// Same as the group name: empty on the constructor path only, null after deserialization
		/// if the member is absent.
		/// </summary>
		private string _grpClassification = string.Empty;

		/// <summary>
		/// Building a Player Product Group business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		/// <param name="wasTranslated">Indicates if the object was translated.</param>
		public AdminPlayerProductGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			: base(language, modificationInfo)
		{
			// Every new entity gets its own lock object, so LockInfo is not null until a caller
			// assigns null.
			_lockInfo = new AdminLock();
			// Stored as passed, with no null check.
			_dataProvider = dataProvider;
			// Keywords is observable, so adding or removing an item notifies bound screens through
			// CollectionChanged, without any Keywords property change.
			_keywords = new ObservableCollection<AdminKeyword>();
			// A plain List raises nothing on Add or Remove. Only assigning a different list raises
			// the Associations change.
			_associations = new List<IBaseAdminAssociationInfo>();
			// Besides deserialization of the private field, this is the only place the flag is
			// set. The three-argument constructor passes false.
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
				// String != compares by value, so assigning an equal string raises nothing. Null
				// and empty count as different and do raise.
				if (_translatedNetsportLabel != value)
				{
					_translatedNetsportLabel = value;
					// The cached args carry the name "TranslatedNetsportLabel". Bound screens
					// match on that text, so it must follow any rename of the property.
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
		/// Gets and sets the GroupName of the PlayerProductGroup.
		/// </summary>
		[DataMember]
		public string GrpName
		{
			get
			{
				return _grpName;
			}
			set
			{
				// An equal name raises no notification, which keeps bound screens from refreshing
				// for nothing.
				if (_grpName != value)
				{
					_grpName = value;
					RaisePropertyChanged(_grpNamePropertyChangedEventArgs);
				}
			}
		}


		/// <summary>
		/// Gets and sets the GroupClassification of the PlayerProductGroup.
		/// </summary>
		[DataMember]
		public string GrpClassification
		{
			get
			{
				return _grpClassification;
			}
			set
			{
				if (_grpClassification != value)
				{
					_grpClassification = value;
					RaisePropertyChanged(_grpClassificationPropertyChangedEventArgs);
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
				// Compared by reference unless the type overloads the operator, so an equal but
				// distinct provider still raises a change.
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
				// Reference comparison: setting the same list again raises nothing, even after its
				// contents changed.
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
				// Returns the static array itself, shared by every instance. Writing into an
				// element changes the rules for all product groups at once.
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
				// Read-only after construction. The value travels through the private data member
				// field, since this property is not serialized itself.
				return _wasTranslated;
			}
		}

		/// <summary>
		/// Property change event argument for InternalName, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Internal name of the PlayerProductGroup
		/// </summary>
		private string _internalName;

		/// <summary>
		/// Gets and sets the InternalName of the PlayerProductGroup.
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
				// Unlike the group name and classification, this backing field starts null.
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}
	}
}
