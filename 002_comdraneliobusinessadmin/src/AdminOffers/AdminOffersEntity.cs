/*
 * Holds one offer's original and translated names and codes, its data provider, lock info,
 * associations, keywords and internal name, on top of the language and modification info passed to
 * the base class. Each settable property stores the new value and calls the inherited
 * RaisePropertyChanged only when the value differs, reusing one cached event-args object per
 * property. The constructors start the lock and both collections as fresh, empty objects, and fix
 * the translated flag, which has no setter.
 */
#region NameSpaces

using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;





#endregion

namespace com.dranelio.business.admin.AdminOffers
{
	/// <summary>
	/// Entity class for AdminOffers
	/// </summary>
	internal class AdminOffersEntity : AdminOffersSearchable
    {
		#region Private members

		/// <summary>
		/// The four name and code fields start null and stay null until set, so readers must allow
		/// for missing values.
		/// </summary>
		private string _originalNetsportName = null;
		private string _originalNetsportCode = null;
		private string _translatedNetsportName = null;
		private string _translatedNetsportCode = null;
		private AdminDataProvider _dataProvider = AdminDataProvider.None;
		private AdminLock _lockInfo = null;
        private List<IBaseAdminAssociationInfo> _associations = null;
        private ObservableCollection<AdminKeyword> _keywords = null;
        
        /// <summary>
        /// The flag is marked for serialization on the field itself, because WasTranslated has no
        /// setter.
        /// </summary>
        [DataMember]
        private bool _wasTranslated = false;

        #endregion

		#region CTOR

		/// <summary>
		/// Chains to the full constructor with wasTranslated set to false.
		/// </summary>
		public AdminOffersEntity( AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider ) : this(language, modificationInfo, dataProvider, false)
		{ }

        public AdminOffersEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // A new lock and empty collections are created here, so callers can add keywords or
            // associations straight away without null checks.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new System.Collections.ObjectModel.ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();

            _wasTranslated = wasTranslated;
        }
		#endregion
		
		#region Properties

		[DataMember]
		public string OriginalNetsportName
		{
			get{return ( _originalNetsportName );}
			set
			{
				// String != compares the text, not the reference, so setting the same text again,
				// or null over null, raises no event.
				if( value != _originalNetsportName )
				{
					_originalNetsportName = value;
					RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
				} //if( value != _OriginalNetsportName )
			}
		}
		/// <summary>
		/// Created once and reused for every change to this property. The name string must match
		/// the property name exactly, or listeners filtering by name will miss it.
		/// </summary>
		private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");

		[DataMember]
		public string OriginalNetsportCode
		{
			get{return ( _originalNetsportCode );}
			set
			{
				if( value != _originalNetsportCode )
				{
					_originalNetsportCode = value;
					RaisePropertyChanged(_originalNetsportCodePropertyChangedEventArgs);
				} //if( value != _OriginalNetsportCode )
			}
		}
		private static readonly PropertyChangedEventArgs _originalNetsportCodePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportCode");

		[DataMember]
		public string TranslatedNetsportName
		{
			get{return ( _translatedNetsportName );}
			set
			{
				if( value != _translatedNetsportName )
				{
					_translatedNetsportName = value;
					RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
				} //if( value != _TranslatedNetsportName )
			}
		}
		private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");

		[DataMember]
		public string TranslatedNetsportCode
		{
			get{return ( _translatedNetsportCode );}
			set
			{
				if( value != _translatedNetsportCode )
				{
					_translatedNetsportCode = value;
					RaisePropertyChanged(_translatedNetsportCodePropertyChangedEventArgs);
				} //if( value != _TranslatedNetsportCode )
			}
		}
		private static readonly PropertyChangedEventArgs _translatedNetsportCodePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportCode");

		[DataMember]
		public AdminDataProvider DataProvider
		{
			get{return ( _dataProvider );}
			set
			{
				if( _dataProvider != value )
				{
					_dataProvider = value;
					RaisePropertyChanged( _dataProviderPropertyChangedEventArgs );
				} //if( _DataProvider != value )
			}
		}
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");

		[DataMember]
		public AdminLock LockInfo
		{
			get{ return( _lockInfo );}
			set
			{
				// AdminLock is compared with !=, so whether an equal but distinct lock counts as a
				// change depends on how AdminLock defines that operator.
				if( _lockInfo != value ) 
				{
					_lockInfo = value;
					RaisePropertyChanged( _lockInfoPropertyChangedEventArgs ); 
				}// if( _lockInfo != value )
			}
		}
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");

		[DataMember]
        public List<IBaseAdminAssociationInfo> Associations
		{
			get{ return( _associations );}
			set
			{
				// List != is a reference comparison. Assigning a different list with the same
				// items raises the event, while adding to the current list in place raises
				// nothing.
				if( _associations != value ) 
				{
					_associations = value;
					RaisePropertyChanged( _associationsPropertyChangedEventArgs ); 
				}// if( _associations != value )
			}
		}
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");

		[DataMember]
        public ObservableCollection<AdminKeyword> Keywords
		{
			get{ return( _keywords );}
			set
			{
				// Only replacing the whole collection raises PropertyChanged here. Adding or
				// removing keywords is reported by the collection's own CollectionChanged event
				// instead.
				if( _keywords != value ) 
				{
					_keywords = value;
					RaisePropertyChanged( _keywordsPropertyChangedEventArgs ); 
				}// if( _keywords != value )
			}
		}
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");

		/// <summary>
		/// Every instance returns the same shared static array. It is empty, so no associations are
		/// listed as authorized for this entity.
		/// </summary>
		public AuthorizedAssociation[] AuthorizedAssociations
		{
			get{return( EntityAuthorizedAssociations );}
		}
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = {};

        /// <summary>
        /// Set only through the constructor, and defaults to false via the three-argument overload.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        private string _internalName = null;
        /// <summary>
        /// Holds the Internal name  (if exists)
        /// </summary>
        [DataMember]
        public string InternalName
        {
            get { return (_internalName); }
            set
            {
                // Follows the same rule as the other string properties: the event fires only when
                // the text actually changes.
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                } // if( _internalName != value )
            }
        }

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		#endregion


	} //class 
} //NameSpace
