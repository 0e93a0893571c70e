/*
 * Holds the editable, serializable state of a competition on top of the searchable competition
 * base. It adds original and translated names, a URL fragment, provenance, lock, associations,
 * keywords, a translation flag and an internal name. Every property setter follows one pattern:
 * compare with the current value, store only on a change, then call RaisePropertyChanged with a
 * cached args instance, so listeners hear only real changes. Only the [DataMember] properties are
 * serialized.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Competition Object that will contains only editable information.
	/// </summary>
	[DataContract]
	public class AdminCompetitionEntity : AdminCompetitionSearchable, IAdminEntity
	{
		#region fields
		/// <summary>
		/// Untranslated name pair, mirrored by the translated pair below; the constructors set none
		/// of the four, so they start null until assigned.
		/// </summary>
		private string _originalNetsportName;
		private string _originalNetsportShortName;

		private string _translatedNetsportName;
		private string _translatedNetsportShortName;

		private string _urlFragment;

		/// <summary>
		/// The provider comes from the caller, but the constructor always makes a fresh AdminLock,
		/// so a new entity never starts with a null lock.
		/// </summary>
		private AdminDataProvider _dataProvider;
		private AdminLock _lockInfo;

		/// <summary>
		/// Both collections start empty rather than null, so callers can add to them at once.
		/// </summary>
		private List<IBaseAdminAssociationInfo> _associations;
		private ObservableCollection<AdminKeyword> _keywords;

		private bool _wasTranslated;

		private string _internalName;
		#endregion

		#region Constructor
		/// <summary>
		/// Shorthand for an untranslated entity: forwards with wasTranslated false.
		/// </summary>
		public AdminCompetitionEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			:this(language, modificationInfo, dataProvider, false){}

		/// <summary>
		/// The base constructor runs first with language and modification info. The body then seeds
		/// fields directly rather than through properties, so construction raises no change events.
		/// </summary>
		public AdminCompetitionEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			:base(language, modificationInfo)
		{
			_lockInfo = new AdminLock();
			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
		}
		#endregion

		#region AdminCompetition Specific
		/// <summary>
		/// One shared args object per property avoids an allocation on every change; its string
		/// must match the property name exactly, or bound listeners miss the update.
		/// </summary>
		private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
		[DataMember]
		public string OriginalNetsportName
		{
			get
			{
				return _originalNetsportName;
			}
			set
			{
				// String != compares contents, so assigning an equal string raises nothing, while
				// a change to or from null does raise.
				if (_originalNetsportName != value)
				{
					_originalNetsportName = value;
					RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportShortName");
		[DataMember]
		public string OriginalNetsportShortName
		{
			get
			{
				return _originalNetsportShortName;
			}
			set
			{
				if (_originalNetsportShortName != value)
				{
					_originalNetsportShortName = value;
					RaisePropertyChanged(_originalNetsportShortNamePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
		[DataMember]
		public string TranslatedNetsportName
		{
				get
				{
						return _translatedNetsportName;
				}
				set
				{
						if (_translatedNetsportName != value)
						{
								_translatedNetsportName = value;
								RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
						}
				}
		}

		private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportShortName");
		[DataMember]
		public string TranslatedNetsportShortName
		{
				get
				{
						return _translatedNetsportShortName;
				}
				set
				{
						if (_translatedNetsportShortName != value)
						{
								_translatedNetsportShortName = value;
								RaisePropertyChanged(_translatedNetsportShortNamePropertyChangedEventArgs);
						}
				}
		}

		private static readonly PropertyChangedEventArgs _urlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("UrlFragment");
		[DataMember]
		public string UrlFragment
		{
			get
			{
				return _urlFragment;
			}
			set
			{
				if (_urlFragment != value)
				{
					_urlFragment = value;
					RaisePropertyChanged(_urlFragmentPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// List of IAdminEntity type that can be attached with EntityId and List type.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
		{
			new AuthorizedAssociation(AdminDataType.Competition, false, false, false)
		};
		#endregion

		#region IAdminEntity Member
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		/// <summary>
		/// Give information about where the data come from.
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
				if (_dataProvider != value)
				{
					_dataProvider = value;
					RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		/// <summary>
		/// Give lock information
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
				// A null lock is accepted here and replaces the one the constructor created.
				if (_lockInfo != value)
				{
					_lockInfo = value;
					RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		/// <summary>
		/// List of associated object.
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
				// For a List this is a reference test: only assigning a different list raises
				// Associations, and adding or removing items in the current list raises nothing
				// for this property.
				if (_associations != value)
				{
					_associations = value;
					RaisePropertyChanged(_associationsPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		/// <summary>
		/// List of keywords.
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
				// Also a reference test; in-place edits surface through the collection's own
				// CollectionChanged event, not through this property's event.
				if (_keywords != value)
				{
					_keywords = value;
					RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
				}
			}
		}
		#endregion

		#region IAdminAssociable Member
		/// <summary>
		/// Returns the one static array shared by every competition, holding a single Competition
		/// entry. Readonly fixes only the reference, so changing an element would affect all
		/// instances. It has no [DataMember], so its value always comes from the static field and
		/// is never serialized.
		/// </summary>
		public AuthorizedAssociation[] AuthorizedAssociations { get { return EntityAuthorizedAssociations; } }
		#endregion

		#region IAdminLocalized Member
		private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");
		[DataMember]
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
			set
			{
				// Seeded from the constructor argument and changeable later, unlike the country
				// entity, where it is read-only.
				if (_wasTranslated != value)
				{
					_wasTranslated = value;
					RaisePropertyChanged(_wasTranslatedPropertyChangedEventArgs);
				}
			}
		}
		#endregion

		#region IAdminReference Member
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
		[DataMember]
		public string InternalName
		{
			get
			{
				return _internalName;
			}
			set
			{
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}
		#endregion
	}
}
