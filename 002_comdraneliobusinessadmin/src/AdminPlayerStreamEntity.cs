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
	/// Represents a Player Stream business object.
	/// </summary>
	[DataContract]
	[KnownType(typeof(AdminEntityReference))]
	[KnownType(typeof(BaseAdminAssociationInfo))]
	[KnownType(typeof(AdminEntityLocalized))]
	public class AdminPlayerStreamEntity : AdminPlayerStreamSearchable, IAdminEntity, IAdminAssociable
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
		/// Property change event argument for StrName, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strNamePropertyChangedEventArgs = new PropertyChangedEventArgs("StrName");

		/// <summary>
		/// Stream Id
		/// </summary>
		private int _strId = -1;

		/// <summary>
		/// Product Id asscoiated to the Stream
		/// </summary>
		private int _prdId = -1;

		/// <summary>
		/// Stream Url
		/// </summary>
		private string _strUrl = string.Empty;

		/// <summary>
		/// Allow to define if this stream is the default stream for the associated product
		/// </summary>
		private bool _strIsDefault = false;

		/// <summary>
		/// Order of the stream.
		/// </summary>
		private int _strOrder = -1;

		/// <summary>
		/// Defines the ID of the channel label associated to the stream
		/// </summary>
		private int _strLblId = -1;

		/// <summary>
		/// Defines the channel associated to the Stream
		/// </summary>
		private string _strLblCh = string.Empty;

		/// <summary>
		/// Defines the slot of this stream
		/// </summary>
		private string _strSlot = string.Empty;

		/// <summary>
		/// Property change event argument for StrId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strIdPropertyChangedEventArgs = new PropertyChangedEventArgs("StrId");
		/// <summary>
		/// Property change event argument for PrdId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _prdIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PrdId");
		/// <summary>
		/// Property change event argument for StrUrl, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("StrUrl");
		/// <summary>
		/// Property change event argument for StrIsDefault, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strIsDefaultPropertyChangedEventArgs = new PropertyChangedEventArgs("StrIsDefault");
		/// <summary>
		/// Property change event argument for Order, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("StrOrder");
		/// <summary>
		/// Property change event argument for StrLblId, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strLblIdPropertyChangedEventArgs = new PropertyChangedEventArgs("StrLblId");
		/// <summary>
		/// Property change event argument for StrLblCh, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strLblChPropertyChangedEventArgs = new PropertyChangedEventArgs("StrLblCh");
		/// <summary>
		/// Property change event argument for StrSlot, which allow exposing the propertychange.
		/// </summary>
		private static readonly PropertyChangedEventArgs _strSlotPropertyChangedEventArgs = new PropertyChangedEventArgs("StrSlot");

        /// <summary>
        /// No initializer, so it starts at 0, unlike the other int fields of this class, which
        /// start at -1.
        /// </summary>
        private int _strBroadcasted;

        /// <summary>
		/// List of the authorized associations.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]
		                                                                              {
		                                                                              	new AuthorizedAssociation(AdminDataType.Language, true, true, false)};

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
		/// Building a Player Stream business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		public AdminPlayerStreamEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			: this(language, modificationInfo, dataProvider, false)
		{ }

		/// <summary>
		/// Empty on the constructor path only. A deserialized instance whose payload lacks StrName
		/// holds null, since initializers do not run.
		/// </summary>
		private string _strName = string.Empty;

		/// <summary>
		/// Building a Player Stream business entity.
		/// </summary>
		/// <param name="language">Current language used.</param>
		/// <param name="modificationInfo">User who created the object, creation date and last update date.</param>
		/// <param name="dataProvider">Entity data provider</param>
		/// <param name="wasTranslated">Indicates if the object was translated.</param>
		public AdminPlayerStreamEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			: base(language, modificationInfo)
		{
			// Every new stream gets its own lock object, so LockInfo is not null until a caller
			// assigns null.
			_lockInfo = new AdminLock();
			// Stored as passed, with no null check.
			_dataProvider = dataProvider;
			// Observable collection: adding or removing an item notifies through CollectionChanged
			// without a Keywords property change.
			_keywords = new ObservableCollection<AdminKeyword>();
			// A plain List: changing its contents in place raises nothing on this entity.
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
				// Value comparison for strings. Assigning an equal label raises nothing, while
				// null versus empty counts as a change.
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
		/// Gets and sets the Name of the Stream.
		/// </summary>
		[DataMember]
		public string StrName
		{
			get
			{
				return _strName;
			}
			set
			{
				if (_strName != value)
				{
					_strName = value;
					RaisePropertyChanged(_strNamePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Stream Id
		/// </summary>
		[DataMember]
		public int StrId
		{
			get
			{
				return _strId;
			}
			set
			{
				// Starts at -1 only when built by a constructor. Deserialization skips the
				// initializer, so a payload without StrId leaves 0.
				if (_strId != value)
				{
					_strId = value;
					RaisePropertyChanged(_strIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Product Id asscoiated to the Stream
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
				// Same default rule as StrId: -1 from a constructor, 0 from a payload that lacks
				// the member.
				if (_prdId != value)
				{
					_prdId = value;
					RaisePropertyChanged(_prdIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the Stream Url
		/// </summary>
		[DataMember]
		public string StrUrl
		{
			get
			{
				return _strUrl;
			}
			set
			{
				if (_strUrl != value)
				{
					_strUrl = value;
					RaisePropertyChanged(_strUrlPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets a value which allow to toggle if the stream is 
		/// the default stream for the associated product.
		/// </summary>
		[DataMember]
		public bool StrIsDefault
		{
			get
			{
				return _strIsDefault;
			}
			set
			{
				// Only this stream's flag changes. Nothing in this class touches other streams of
				// the same product.
				if (_strIsDefault != value)
				{
					_strIsDefault = value;
					RaisePropertyChanged(_strIsDefaultPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets the order of the stream.
		/// </summary>
		[DataMember]
		public int StrOrder
		{
			get
			{
				return _strOrder;
			}
			set
			{
				// No range check. The -1 start value and negative numbers are stored as they are.
				if (_strOrder != value)
				{
					_strOrder = value;
					RaisePropertyChanged(_strOrderPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets a value which defines the ID of the channel label associated to the stream
		/// </summary>
		[DataMember]
		public int StrLblId
		{
			get
			{
				return _strLblId;
			}
			set
			{
				// Starts at -1 from a constructor, and at 0 after deserialization when the payload
				// lacks the member.
				if (_strLblId != value)
				{
					_strLblId = value;
					RaisePropertyChanged(_strLblIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets a value which defines the channel associated to the Stream
		/// </summary>
		[DataMember]
		public string StrLblCh
		{
			get
			{
				return _strLblCh;
			}
			set
			{
				if (_strLblCh != value)
				{
					_strLblCh = value;
					RaisePropertyChanged(_strLblChPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets and sets a value which defines the slot of this stream
		/// </summary>
		[DataMember]
		public string StrSlot
		{
			get
			{
				return _strSlot;
			}
			set
			{
				if (_strSlot != value)
				{
					_strSlot = value;
					RaisePropertyChanged(_strSlotPropertyChangedEventArgs);
				}
			}
		}

	    /// <summary>
	    /// Starts at 0 on both paths, because the field has no initializer and a payload without
	    /// the member leaves the default.
	    /// </summary>
	    [DataMember]
	    public int StrBroadcasted
	    {
	        get
	        {
	            return _strBroadcasted;
	        }
	        set
	        {
	            if (_strBroadcasted != value)
	            {
	                _strBroadcasted = value;
	                // The args field is declared at the end of the class. Its name must match this
	                // property exactly for bound screens to refresh.
	                RaisePropertyChanged(_strBroadcastedPropertyChangedEventArgs);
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
				// Only Language is listed for streams. This returns the static array itself,
				// shared by every instance, so writing into an element affects all streams.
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
		/// Internal name of the stream
		/// </summary>
		private string _internalName;

		/// <summary>
		/// Gets and sets the InternalName of the stream.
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
				// Unlike StrName and the other string fields, this one starts null.
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Declared after its use in the setter above. Static fields are initialized before any
        /// instance is created, so the setter never sees null.
        /// </summary>
        private static readonly PropertyChangedEventArgs _strBroadcastedPropertyChangedEventArgs = new PropertyChangedEventArgs("StrBroadcasted");

    }
}
