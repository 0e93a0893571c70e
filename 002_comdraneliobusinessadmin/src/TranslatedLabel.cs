/*
 * Holds one language's text for an admin label together with an export flag. Each property raises
 * a change notification only when its value changes. CreateBackup produces an independent copy of
 * the label.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Représente une traduction d'un label admin dans une langue donnée
    /// </summary>
    [DataContract]
    public class TranslatedLabel : BaseAdminPropertyChanged
    {
        private AdminLanguage _admLanguage;
        private static readonly PropertyChangedEventArgs _admLanguagePropertyChangedEventArgs = new PropertyChangedEventArgs("AdmLanguage");

        private string _labelTranslation;
        private static readonly PropertyChangedEventArgs _labelTranslationPropertyChangedEventArgs = new PropertyChangedEventArgs("LabelTranslation");

        /// <summary>
        /// IsExport starts false, so a new label is not marked for export until it is set
        /// explicitly.
        /// </summary>
        private Boolean _isExport;
        private static readonly PropertyChangedEventArgs _isExportPropertyChangedEventArgs = new PropertyChangedEventArgs("IsExport");


        [DataMember]
        public AdminLanguage AdmLanguage
        {
            get { return _admLanguage; }
            set
            {
                if (_admLanguage != value)
                {
                    _admLanguage = value;
                    RaisePropertyChanged(_admLanguagePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string LabelTranslation
        {
            get { return _labelTranslation; }
            set
            {
                if (_labelTranslation != value)
                {
                    _labelTranslation = value;
                    RaisePropertyChanged(_labelTranslationPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public Boolean IsExport
        {
            get { return _isExport; }
            set
            {
                if (_isExport != value)
                {
                    _isExport = value;
                    RaisePropertyChanged(_isExportPropertyChangedEventArgs);
                }
            }
        }


		/// <summary>
		/// Create a backup of this item and return it.
		/// </summary>
		/// <returns>the backup of this item.</returns>
		public TranslatedLabel CreateBackup()
		{
			// The initializer runs the setters on a fresh object that has no listeners yet, so no
			// one is notified. Strings are immutable, so sharing the text reference still keeps
			// the copy independent: a later change to the original assigns a new string and leaves
			// the copy as it was.
			return new TranslatedLabel
			       	{
			       		AdmLanguage = this.AdmLanguage,
			       		IsExport = this.IsExport,
			       		LabelTranslation = this.LabelTranslation
			       	};
		}
    }
}
