/*
 * Wraps one domain as a row of the domain list, exposing Id, Name, Type and Category for display,
 * grouping and sorting, and a command that opens the domain's window.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using com.dranelio.oxygen.admin;
using System.Windows;
using com.dranelio.oxygen.helper;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainListViewItemViewModel : BaseOxygenViewModel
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
                // Compared by reference: changing fields on the current domain raises no
                // notifications here, which is why DomainListViewModel refreshes its view after
                // renaming.
                if (_domain == value)
                {
                    return;
                }

                _domain = value;
                RaisePropertyChanged("Domain");
                RaisePropertyChanged("Id");
                RaisePropertyChanged("Name");
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Without a domain, Id and Name fall back to null, while Type and Category fall back to an
        /// empty string.
        /// </summary>
        public int? Id
        {
            get
            {
                if (Domain != null)
                {
                    return Domain.Id;
                }
                return null;
            }
        }
        public string Name
        {
            get
            {
                if (Domain != null)
                {
                    return Domain.Name;
                }
                return null;
            }
        }
        public string Type
        {
            get
            {
                if (Domain != null)
                {
                    return Domain.Type.ToString();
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

        public DomainListViewItemViewModel(OxygenAdminDomain domain)
        {
            this.Domain = domain;
        }

        public ICommand OpenCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            // The command parameter is ignored; it always opens the row's current Domain.
            OpenCommand = new RelayCommand<object>(d => WindowManager.OpenEntityWindow(Domain, false, false));
        }
    }
}
