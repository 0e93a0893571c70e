/*
 * Represents a player cable operator as a data-contract entity with translated and original
 * labels, a data provider, lock info, keywords and associations. Each property raises
 * PropertyChanged only on a real change. Construction runs through the four-argument constructor,
 * which creates the lock and the empty keyword and association collections; the three-argument
 * form passes false for the translated flag. Its static authorized-association array has two
 * entries, for encoding profiles and hash devices, and AuthorizedAssociations returns it as one
 * shared instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;



using com.dranelio.logging;


namespace com.dranelio.business.admin
{
	[DataContract]
	public class AdminPlayerCableOperatorEntity : AdminPlayerCableOperatorEntitySearchable, IAdminEntity
	{
		/// <summary>
		/// The translated label's event uses the property name TranslatedNetsportLabel, not the
		/// field name, so bindings on that property are notified.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
		private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");

		/// <summary>
		/// Authorized associations type
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
		{
			new AuthorizedAssociation(AdminDataType.PlayerEncodingProfile, false, false, false),
			new AuthorizedAssociation(AdminDataType.HashDevice, false, true, false)
		};

		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		private string _translatedNetsportLabel;
		private string _originalNetsportLabel;
		private AdminDataProvider _dataProvider;
		private AdminLock _lockInfo;
		private List<IBaseAdminAssociationInfo> _associations;
		private ObservableCollection<AdminKeyword> _keywords;
		/// <summary>
		/// Serialized straight from the field as well as through the WasTranslated property, which
		/// is also marked as a data member.
		/// </summary>
		[DataMember]
		private bool _wasTranslated;
		private string _internalName;

		/// <summary>
		/// Constructor.
		/// Constructor for object that are not translated.
		/// </summary>
		/// <param name="language">Language to use for locale access in the map</param>
		/// <param name="modificationInfo">Last user/date modification info</param>
		/// <param name="dataProvider">Data provider</param>
		public AdminPlayerCableOperatorEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			: this( language, modificationInfo, dataProvider, false )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="language">Language to use for locale access in the map</param>
		/// <param name="modificationInfo">Last user/date modification info</param>
		/// <param name="dataProvider">Data provider</param>
		/// <param name="wasTranslated">True if was translated</param>
		public AdminPlayerCableOperatorEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			: base( language, modificationInfo )
		{
			// The lock, keywords and associations start as fresh empty objects. The labels and the
			// internal name stay null until assigned.
			_lockInfo = new AdminLock();

			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
		}

		/// <summary>
		/// TranslatedNetsportLabel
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
				// Equality is by string contents, so only a different label raises the event,
				// including a change to or from null.
				if( _translatedNetsportLabel != value )
				{
					_translatedNetsportLabel = value;
					RaisePropertyChanged( _netsportLabelPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// OriginalNetsportLabel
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
				if( _originalNetsportLabel != value )
				{
					_originalNetsportLabel = value;
					RaisePropertyChanged( _originalLabelPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Data provider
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
				if( _dataProvider != value )
				{
					_dataProvider = value;
					RaisePropertyChanged( _dataProviderPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Lock info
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
				if( _lockInfo != value )
				{
					_lockInfo = value;
					RaisePropertyChanged( _lockInfoPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Keywords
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
				// Null is accepted here and replaces the constructor's empty collection, so
				// readers of Keywords must allow for null after such an assignment.
				if( _keywords != value )
				{
					_keywords = value;
					RaisePropertyChanged( _keywordsPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// WasTranslated
		/// </summary>
		[DataMember]
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
			set
			{
				// The flag can be flipped after construction, and each real flip raises
				// WasTranslated.
				if( _wasTranslated != value )
				{
					_wasTranslated = value;
					RaisePropertyChanged( _wasTranslatedPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Associations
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
				if( _associations != value )
				{
					// There is no null check here, so null is stored and announced like any other
					// value.
					_associations = value;
					RaisePropertyChanged( _associationsPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// In order to satisfy all entities constructors, we need to defin a Authorized property.
		/// </summary>
		public AuthorizedAssociation[] AuthorizedAssociations
		{
			// Hands out the shared static array of two entries; the HashDevice entry differs from
			// the encoding-profile one only in its second flag being true. Readonly protects the
			// array reference, not its elements.
			get { return EntityAuthorizedAssociations; }
		}

		/// <summary>
		/// Internal Name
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
				// The internal name follows the same change-only notification as the other string
				// properties.
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}
	}
}
