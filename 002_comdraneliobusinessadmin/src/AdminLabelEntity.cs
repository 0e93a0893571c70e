/*
 * Holds one admin label with a translation slot for each real AdminLanguage, along with its data
 * provider, lock, keywords and associations. Every setter raises a change notification only when
 * the new value differs from the stored one. Both constructors fill TranslatedNetsportLabels with
 * one TranslatedLabel per language, so a screen can bind to all languages at once. CreateBackup
 * and RestoreBackup work as a pair: the first copies every translation and the second swaps that
 * copy back in, so CreateBackup must run before RestoreBackup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminLabelEntity : AdminLabelSearchable, IAdminEntity
    {
        #region 3.0 Reference

        private ObservableCollection<TranslatedLabel> _translatedNetsportLabels;
		/// <summary>
		/// CreateBackup writes this snapshot and RestoreBackup reads it. It has no DataMember
		/// attribute, so it is not part of the serialized contract, and a deserialized entity
		/// starts with it null.
		/// </summary>
		private ObservableCollection<TranslatedLabel> _backup;
        /// <summary>
        /// Each event args object is built once and reused for every raise of its property, so no
        /// new one is allocated per change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _translatedNetsportLabelsPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabels");

        private AdminDataProvider _dataProvider;
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private AdminLock _lockInfo;
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private List<IBaseAdminAssociationInfo> _associations;
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");

        private ObservableCollection<AdminKeyword> _keywords;
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        #endregion
        #region AuthorizedAssociation 3.0

        /// <summary>
        /// This array is shared by every instance and is empty, so AuthorizedAssociations always
        /// returns the same zero-length array.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]{};
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the four-argument constructor with wasTranslated false, so WasTranslated is
        /// false for entities built this way.
        /// </summary>
        public AdminLabelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
            this._translatedNetsportLabels = new ObservableCollection<TranslatedLabel>();
            
            //Permet d'initialiser un label net sport pour chaque langue
            foreach (AdminLanguage value in Enum.GetValues(typeof(AdminLanguage)))
            {
                // NotSet and All are placeholders, not real languages, so they get no translation entry.
                // Each entry starts with an empty translation and IsExport false.
                if (value != AdminLanguage.NotSet && value != AdminLanguage.All)
                {
                    TranslatedLabel tmpNetsportLabel = new TranslatedLabel();
                    tmpNetsportLabel.AdmLanguage = value;
                    tmpNetsportLabel.IsExport = false;
                    this._translatedNetsportLabels.Add(tmpNetsportLabel);
                }
            }
        }

        public AdminLabelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // The lock and every collection are created here, so a newly built entity never
            // exposes null for them. A deserialized entity holds whatever the data carries,
            // because the DataContract serializer does not run constructors.
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._wasTranslated = wasTranslated;
            this._translatedNetsportLabels = new ObservableCollection<TranslatedLabel>();
            //Permet d'initialiser un label net sport pour chaque langue
            foreach (AdminLanguage value in Enum.GetValues(typeof(AdminLanguage)))
            {
                // Same filter as in the other constructor: NotSet and All get no entry, so the
                // collection has one item for each remaining enum value, in declaration order.
                if (value != AdminLanguage.NotSet && value != AdminLanguage.All)
                {
                    TranslatedLabel tmpNetsportLabel = new TranslatedLabel();
                    tmpNetsportLabel.AdmLanguage = value;
                    tmpNetsportLabel.IsExport = false;
                    this._translatedNetsportLabels.Add(tmpNetsportLabel);
                }
            }
        }
        #endregion

        #region Properties
        [DataMember]
        public ObservableCollection<TranslatedLabel> TranslatedNetsportLabels
        {
            get { return _translatedNetsportLabels; }
            set
            {
                // The comparison is by reference. Assigning the same collection instance raises
                // nothing, and adding, removing or editing items inside it never goes through this
                // setter.
                if (_translatedNetsportLabels != value)
                {
                    _translatedNetsportLabels = value;
                    RaisePropertyChanged(_translatedNetsportLabelsPropertyChangedEventArgs);
                }
            }
        }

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

        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                if (this._keywords != value)
                {
                    this._keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// The DataMember sits on the private field because the property has no setter. The value
        /// is fixed by the constructor or by deserialization.
        /// </summary>
        [DataMember]
        private Boolean _wasTranslated;
        public Boolean WasTranslated
        {
            get { return _wasTranslated; }
        }
        
        private string _internalName;
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                // Strings compare by value, so assigning equal text raises no event.
                if(_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
		
		/// <summary>
		/// Backup translated string into a backup collection.
		/// </summary>
		public void CreateBackup()
		{
			ObservableCollection<TranslatedLabel> translatedLabelBackup = new ObservableCollection<TranslatedLabel>();
			// Each label is copied through TranslatedLabel.CreateBackup, which gives new objects,
			// so later edits to the live labels leave the backup untouched. With six language
			// entries, the backup holds six copies in the same order.
			foreach (TranslatedLabel translatedLabel in _translatedNetsportLabels)
			{
				TranslatedLabel backupTranslatedLabel = translatedLabel.CreateBackup();
				translatedLabelBackup.Add(backupTranslatedLabel);
			}
			_backup = translatedLabelBackup;
		}
		
		/// <summary>
		/// Set the translated labels to the backup collections.
		/// </summary>
		public void RestoreBackup()
		{
			// If CreateBackup never ran, _backup is null and the property becomes null. The backup
			// instance itself becomes the live collection, so a second call without a fresh
			// CreateBackup finds the same reference and raises no change.
			TranslatedNetsportLabels = _backup;
		}  
        #endregion
    }
}
