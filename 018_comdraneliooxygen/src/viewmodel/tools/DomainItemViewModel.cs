/*
 * Wraps one domain as a row in an entity's domain list, with fallbacks when no domain is set. It
 * exposes the domain's name, type, category name and id, whether the row is legacy or removable,
 * and a command that opens the domain's window.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainItemViewModel : BaseOxygenViewModel
    {
        private OxygenAdminDomain _domain;

        /// <summary>
        /// Sets and gets the Domain property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public OxygenAdminDomain Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                // Name, Id, Category and Type all read from the domain, so each is announced when
                // it is replaced; assigning the same instance does nothing.
                if (value != _domain)
                {
                    _domain = value;
                    RaisePropertyChanged("Name");
                    RaisePropertyChanged("Id");
                    RaisePropertyChanged("Category");
                    RaisePropertyChanged("Type");
                }
            }
        }

        public string Name
        {
            get
            {
                if (_domain != null)
                {
                    return _domain.Name;
                }
                return string.Empty;
            }
        }

        public string Type
        {
            get
            {
                if (_domain != null)
                {
                    return _domain.Type.ToString();
                }
                return string.Empty;
            }
        }

        public string Category
        {
            get
            {
                if (Domain != null && Domain.Category != null)
                {
                    return Domain.Category.Name;
                }
                return string.Empty;
            }
        }

        public int Id
        {
            get
            {
                if (Domain != null)
                {
                    return Domain.Id;
                }
                // -1 marks a row without a domain; EntityDomainsViewModel matches rows by this Id
                // when adding and removing.
                return -1;
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// EntityDomainsViewModel.Reset passes true for loaded domains and AddDomain passes false
        /// for domains added later.
        /// </summary>
        public bool IsLegacy { get; private set; }

        public DomainItemViewModel(OxygenAdminDomain domain, bool isLegacy, bool canRemove)
        {
            this.Domain = domain;
            // For loaded rows this is EntityDomainsViewModel's removal flag; added rows always get
            // true.
            this.IsEnabled = canRemove;
            this.IsLegacy = isLegacy;
        }

        public RelayCommand OpenCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            OpenCommand = new RelayCommand(() => WindowManager.OpenEntityWindow(Domain, false, false));
        }
    }
}
