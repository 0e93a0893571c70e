/*
 * Holds the domain tree's display toggles and a free-text filter. Each setter raises
 * PropertyChanged only when the value really changes. Setting FilterText tokenizes the text
 * through Parse before raising its change, so a listener reacting to FilterText already sees the
 * new tokens. Matches then tests whether every token occurs, case-insensitively in the current
 * culture, somewhere in a given text.
 */
using System.Globalization;

using GalaSoft.MvvmLight;

using System.Collections.Generic;
using com.dranelio.toolkit;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeFilterSettings : ViewModelBase
	{
        /// <summary>
        /// Stays null until Parse runs; the constructor sets _filterText without parsing, so
        /// Matches returns false for every text until FilterText is first assigned.
        /// </summary>
        protected List<string> _filterTextCollection;

        private bool _IsInit;
        public bool IsInit
        {
            get
            {
                return _IsInit;
            }
            set
            {
                if (value != _IsInit)
                {
                    _IsInit = value;
                    RaisePropertyChanged ("IsInit");
                }
            }
        }

        private bool _ShowEntitiesDeleted;
        public bool ShowEntitiesDeleted
        {
            get
            {
                return _ShowEntitiesDeleted;
            }
            set
            {
                if (value != _ShowEntitiesDeleted)
                {
                    _ShowEntitiesDeleted = value;
                    RaisePropertyChanged ("ShowEntitiesDeleted");
                }
            }
        }

        private bool _ShowEntitiesPublished;
        public bool ShowEntitiesPublished
        {
            get { return _ShowEntitiesPublished; }
            set
            {
                if (value != _ShowEntitiesPublished)
                {
                    _ShowEntitiesPublished = value;
                    RaisePropertyChanged ("ShowEntitiesPublished");
                }
            }
        }

        private bool _ShowPagesIsChecked;
        public bool ShowPagesIsChecked
        {
            get { return _ShowPagesIsChecked; }
            set
            {
                if (value != _ShowPagesIsChecked)
                {
                    _ShowPagesIsChecked = value;
                    RaisePropertyChanged ("ShowPagesIsChecked");
                }
            }
        }
        private bool _ShowPageMetadatasIsChecked;
        public bool ShowPageMetadatasIsChecked
        {
            get { return _ShowPageMetadatasIsChecked; }
            set
            {
                if (value != _ShowPageMetadatasIsChecked)
                {
                    _ShowPageMetadatasIsChecked = value;
                    RaisePropertyChanged ("ShowPageMetadatasIsChecked");
                }
            }
        }

        private bool _ShowDomainPropertiesIsChecked;
        public bool ShowDomainPropertiesIsChecked
        {
            get { return _ShowDomainPropertiesIsChecked; }
            set
            {
                if (value != _ShowDomainPropertiesIsChecked)
                {
                    _ShowDomainPropertiesIsChecked = value;
                    RaisePropertyChanged ("ShowDomainPropertiesIsChecked");
                }
            }
        }

        private bool _ShowZonePropertiesIsChecked;
        public bool ShowZonePropertiesIsChecked
        {
            get { return _ShowZonePropertiesIsChecked; }
            set
            {
                if (value != _ShowZonePropertiesIsChecked)
                {
                    _ShowZonePropertiesIsChecked = value;
                    RaisePropertyChanged ("ShowZonePropertiesIsChecked");
                }
            }
        }
        private bool _ShowEntitiesPlusIsChecked;
        public bool ShowEntitiesPlusIsChecked
        {
            get { return _ShowEntitiesPlusIsChecked; }
            set
            {
                if (value != _ShowEntitiesPlusIsChecked)
                {
                    _ShowEntitiesPlusIsChecked = value;
                    RaisePropertyChanged ("ShowEntitiesPlusIsChecked");
                }
            }
        }
        private string _filterText;
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                if (value != _filterText)
                {
                    _filterText = value;
                    // Parsing comes before the notification so the token list matches the new text
                    // by the time handlers run.
                    this.Parse(_filterText);
                    RaisePropertyChanged ("FilterText");
                }
            }
        }
        /// <summary>
        /// Defaults: initialising, deleted entities and page metadata hidden, everything else
        /// shown. The fields are written directly, so no change notifications fire during
        /// construction.
        /// </summary>
        public DomainTreeFilterSettings()
        {
            this._IsInit = true;
            this._ShowEntitiesDeleted = false;
            this._ShowEntitiesPublished = true;
            this._ShowPagesIsChecked = true;
            this._ShowDomainPropertiesIsChecked = true;
            this._ShowZonePropertiesIsChecked = true;
            this._ShowEntitiesPlusIsChecked = true;
            this._ShowPageMetadatasIsChecked = false;
            this._filterText = string.Empty;
        }
        /// <summary>
		/// Parses the text into distinct tokens.
		/// </summary>
		public virtual void Parse(string text)
		{
			// Replaces the whole token list on every call; the second argument is passed as false.
			this._filterTextCollection = StringUtil.Tokenize(text, false);
		}
		/// <summary>
		/// Compares the text against the filter settings.
		/// </summary>
		public bool Matches (string text)
		{
			// A null token list or a null text gives false without looking at any token.
			bool flag = this._filterTextCollection != null && text != null;

			if (flag)
			{
				foreach (string value in this._filterTextCollection)
				{
					// Example: tokens "home" and "fr" against "Home Page FR" both match, so the
					// result is true; against "Home" the "fr" check fails and the loop stops
					// early. An empty token list leaves the flag true for any non-null text.
					flag = text.ToLower(CultureInfo.CurrentCulture).Contains(value.ToLower(CultureInfo.CurrentCulture));

					if (!flag)
						break;
				}
			}

			return flag;
		}
	}
}
