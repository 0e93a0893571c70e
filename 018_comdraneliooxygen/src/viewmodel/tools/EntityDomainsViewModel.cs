/*
 * Edits the set of domains attached to one entity. Reset brings in loaded domains as legacy rows
 * whose removability follows the constructor flag; AddDomain appends non-legacy removable rows and
 * skips ids already present. The remove and open commands take a ListView as parameter and work on
 * its ItemsSource and selection, and DomainsCollection reads the domains back out. The commands
 * are static, so each instance's InitializeCommands replaces them for all instances. Each command
 * uses only the ListView it is given, so it acts on whichever list is passed.
 */
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.asynchronous.wcf;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class EntityDomainsViewModel : BaseOxygenViewModel
    {
        public const string IsEnabledPropertyName = "IsEnabled";

        private bool _isEnabled = true;

        /// <summary>
        /// The parameterless constructor, preferred by the MvvmLight container, allows loaded
        /// domains to be removed.
        /// </summary>
        [GalaSoft.MvvmLight.Ioc.PreferredConstructor]
        public EntityDomainsViewModel()
            : this(true)
        {
        }

        /// <summary>
        /// Becomes IsEnabled of every row created by Reset; rows from AddDomain are always enabled.
        /// </summary>
        private bool _canRemoveOldItems;
        public EntityDomainsViewModel(bool canRemoveOldItems)
        {
            SelectedDomains = new ObservableCollection<DomainItemViewModel>();
            DomainsVMCollection = new ObservableCollection<DomainItemViewModel>();

            _canRemoveOldItems = canRemoveOldItems;

            IsDirty = false;

            InitializeCommands();
        }

        public ObservableCollection<DomainItemViewModel> DomainsVMCollection { get; private set; }

        #region EntityDomain

        /// <summary>
        /// Builds a new list on each read, so callers get a snapshot of the domains in row order
        /// that later edits do not change.
        /// </summary>
        public IEnumerable<OxygenAdminDomain> DomainsCollection
        {
            get
            {
                List<OxygenAdminDomain> items = new List<OxygenAdminDomain>();
                if (DomainsVMCollection != null)
                {
                    foreach (DomainItemViewModel domainitemvm in DomainsVMCollection)
                    {
                        items.Add(domainitemvm.Domain);
                    }
                }

                return items;
            }
        }

        public ObservableCollection<DomainItemViewModel> SelectedDomains
        {
            get;
            set;
        }

        public const string SelectedDomainPropertyName = "SelectedDomain";
        private DomainItemViewModel _selectedDomain;

        public DomainItemViewModel SelectedDomain
        {
            get
            {
                return _selectedDomain;
            }
            set
            {
                if (_selectedDomain == value)
                {
                    return;
                }

                _selectedDomain = value;
                RaisePropertyChanged(SelectedDomainPropertyName, true);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                RaisePropertyChanged(IsEnabledPropertyName);
            }
        }

        public static ICommand RemoveDomainsCommand { get; private set; }
        public static ICommand OpenDomainCommand { get; private set; }
        public static ICommand RemoveAllDomainsCommand { get; private set; }
        public static ICommand RemoveAllDomainsByCategoryCommand { get; private set; }
        public static ICommand RemoveAllDomainsByTypeCommand { get; private set; }

        #endregion EntityDomain

        protected override void InitializeCommands()
        {
            RemoveDomainsCommand = new RelayCommand<object>(z => RemoveDomains(z));
            OpenDomainCommand = new RelayCommand<object>(z => OpenDomain(z));
            RemoveAllDomainsCommand = new RelayCommand<object>(z => RemoveAllDomains(z));
            RemoveAllDomainsByCategoryCommand = new RelayCommand<object>(z => RemoveAllDomainsByCategory(z));
            RemoveAllDomainsByTypeCommand = new RelayCommand<object>(z => RemoveAllDomainsByType(z));
        }

        #region methods
        public void Reset(IEnumerable<OxygenAdminDomain> newDomains)
        {
            // Rows are removed one at a time from the end, e.g. with 3 rows indexes 2, 1 then 0,
            // so no index shifts before it is used and each removal is reported separately.
            for (int i = DomainsVMCollection.Count - 1; i >= 0; i--)
            {
                DomainsVMCollection.RemoveAt(i);
            }
            foreach (OxygenAdminDomain d in newDomains)
            {
                DomainsVMCollection.Add(new DomainItemViewModel(d, true, _canRemoveOldItems));
            }
        }

        public void AddDomain(OxygenAdminDomain domain)
        {
            // Duplicates are found by Id only: a domain whose id is already listed is not added,
            // even if its other fields differ.
            if (DomainsVMCollection.All(d => d.Id != domain.Id))
            {
                DomainsVMCollection.Add(new DomainItemViewModel(domain, false, true));
            }
        }

        public void RemoveDomain(OxygenAdminDomain domain)
        {
            // Only the first row with that id is removed; an unknown id is ignored.
            DomainItemViewModel newVM = DomainsVMCollection.FirstOrDefault(d => d.Id == domain.Id);
            if (newVM != null)
            {
                DomainsVMCollection.Remove(newVM);
            }
        }

        public void RemoveDomain(int domainId)
        {
            // Same lookup as the overload above, by id alone.
            DomainItemViewModel newVM = DomainsVMCollection.FirstOrDefault(d => d.Id == domainId);
            if (newVM != null)
            {
                DomainsVMCollection.Remove(newVM);
            }
        }

        private void RemoveDomains(object o)
        {
            // The parameter must be a ListView whose ItemsSource is an
            // ObservableCollection<DomainItemViewModel>, as the cast below requires.
            ListView lw = o as ListView;
            if (lw.SelectedItems.Count > 0)
            {
                ObservableCollection<DomainItemViewModel> collection = (ObservableCollection<DomainItemViewModel>)lw.ItemsSource;
                // The selection is copied first because removing a row from the source also takes
                // it out of SelectedItems, which would change the collection being looped over.
                List<DomainItemViewModel> items = lw.SelectedItems.Cast<DomainItemViewModel>().ToList();
                foreach (DomainItemViewModel item in items)
                {
                    collection.Remove(item);
                }
            }
        }

        private void RemoveAllDomains(object o)
        {
            ListView lw = o as ListView;
            // Unlike the other commands, this one ignores a parameter that is not a ListView.
            if (lw != null)
            {
                if (lw.Items.Count > 0)
                {
                    ObservableCollection<DomainItemViewModel> collection = (ObservableCollection<DomainItemViewModel>)lw.ItemsSource;
                    collection.Clear();
                }
            }
        }

        private void RemoveAllDomainsByCategory(object o)
        {
            ListView lw = o as ListView;
            if (lw.SelectedItems.Count > 0)
            {
                ObservableCollection<DomainItemViewModel> collection = (ObservableCollection<DomainItemViewModel>)lw.ItemsSource;
                List<DomainItemViewModel> selectedItems = lw.SelectedItems.Cast<DomainItemViewModel>().ToList();
                // Only the first selected row's category counts: if the selection spans A and B
                // and the first row is in A, every A row goes and B rows stay; rows without a
                // category share the empty name and are removed together.
                List<DomainItemViewModel> itemsToRemove = collection.Where(s => s.Category == selectedItems[0].Category).ToList();
                foreach (DomainItemViewModel item in itemsToRemove)
                {
                    collection.Remove(item);
                }
            }
        }

        private void RemoveAllDomainsByType(object o)
        {
            ListView lw = o as ListView;
            if (lw.SelectedItems.Count > 0)
            {
                ObservableCollection<DomainItemViewModel> collection = (ObservableCollection<DomainItemViewModel>)lw.ItemsSource;
                List<DomainItemViewModel> selectedItems = lw.SelectedItems.Cast<DomainItemViewModel>().ToList();
                // Type is compared as the enum's string form, so every row of the first selected
                // row's type is removed, whatever else is selected.
                List<DomainItemViewModel> itemsToRemove = collection.Where(s => s.Type == selectedItems[0].Type).ToList();
                foreach (DomainItemViewModel item in itemsToRemove)
                {
                    collection.Remove(item);
                }
            }
        }

        private void OpenDomain(object o)
        {
            ListView lw = o as ListView;
            // With several rows selected, SelectedItem is the first of them, so only that domain
            // opens.
            if (lw.SelectedItem != null)
            {
                WindowManager.OpenEntityWindow((lw.SelectedItem as DomainItemViewModel).Domain, false, false);
            }
        }
        #endregion methods
    }
}
