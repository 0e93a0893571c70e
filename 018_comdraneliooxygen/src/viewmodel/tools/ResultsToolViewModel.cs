/*
 * Feeds the results panel from search results. ResultsToolViewModel holds two child view models,
 * one for admin context elements and one for searchable entities. Each of its LoadSearcheable
 * overloads clears the matching filter box on the main window's results view before loading. The
 * searchable side switches between a flat list and a single ResultsTree root, depending on the
 * searched data type. The generic ResultsToolViewModel<T> keeps the list, the selected item and an
 * open command that fires on double-click, while ResultsToolOxygenViewModel adds the search-mode
 * flags, the tree count and the tree filter text.
 */
using System.Windows.Controls;
using System.Windows.Input;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.toolkit.wpf;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class ResultsToolViewModel : BaseOxygenViewModel
    {
        public ResultsToolViewModel<IOxygenAdminContextElement> EqxResultToolVM { get; set; }
        public ResultsToolOxygenViewModel O2ResultToolVM { get; set; }

        public ResultsToolViewModel()
        {
            // The admin-element list is built with canOpen false, so only selected items whose
            // Type is User can be opened from it; the searchable list passes true.
            EqxResultToolVM= new ResultsToolViewModel<IOxygenAdminContextElement>(false);
            O2ResultToolVM= new ResultsToolOxygenViewModel();
        }

        public void LoadSearcheable(IEnumerable<IOxygenAdminContextElement> entities, bool withClear)
        {
            // The view is reached through the main window's FindResultsTool content, so that
            // content must already be a ResultsToolView or the cast throws.
            ResultsToolView view = ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content);
            view.EqxFilterTb.Text = string.Empty;

            EqxResultToolVM.SearchableCollection.AddRange(entities, withClear);
        }

        public void LoadSearcheable(IEnumerable<IOxygenSearchable> entities, bool withClear, OxygenDataType currentSearchType)
        {
            // Domain, Section and Url searches produce contextual entities shown as a tree, and
            // every other type uses the flat list. The two flags are always set as exact
            // opposites.
            O2ResultToolVM.IsSearchingContextualEntities = 
                currentSearchType == OxygenDataType.Domain ||
                currentSearchType == OxygenDataType.Section ||
                currentSearchType == OxygenDataType.Url;

            O2ResultToolVM.IsSearchingOtherEntities = !O2ResultToolVM.IsSearchingContextualEntities;

            ResultsToolView view = ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content);
            view.O2FilterTb.Text = string.Empty;

            if(O2ResultToolVM.IsSearchingContextualEntities)
            {
                List<BaseOxygenContextualEntity> list = new List<BaseOxygenContextualEntity>();

                foreach(IOxygenSearchable item in entities){
                    // In this mode every item must be a BaseOxygenContextualEntity; any other
                    // IOxygenSearchable makes the cast throw InvalidCastException.
                    list.Add((BaseOxygenContextualEntity) item);
                }

                O2ResultToolVM.TreeViewCount = list.Count;
                // The tree is rebuilt from scratch on each call: the old root is removed and one
                // new ResultsTree becomes the only root. That tree shares the view model's
                // FilterSettings instance, and withClear has no effect in this branch.
                O2ResultToolVM.RootsCollection.Clear();
                DomainTree root = new ResultsTree(list,O2ResultToolVM.FilterSettings);
                O2ResultToolVM.RootsCollection.Add(root);
            }
            else
            {
                // Other searches go to the flat list, and RootsCollection is left as it was.
                O2ResultToolVM.SearchableCollection.AddRange(entities, withClear);
            }
        }

        public void LoadPages(List<BaseOxygenContextualEntity> entities)
        {
            
        }

        /// <summary>
        /// Only the flat list is cleared; any tree root loaded earlier stays in RootsCollection.
        /// </summary>
        public void ResetO2Searcheable()
        {
            O2ResultToolVM.SearchableCollection.Clear();
        }

        public void ResetEqxSearcheable()
        {
            EqxResultToolVM.SearchableCollection.Clear();
        }
    }

    public class ResultsToolViewModel<T> : BaseOxygenViewModel
    {
        #region properties

        public RangeObservableCollection<T> SearchableCollection
        {
            get { return _searchableCollection; }
            set { _searchableCollection = value; }
        }

        T _selectedItem;
        public T SelectedItem {
            get { return _selectedItem; }
            set
            {
                // Only a non-null current item is compared, so going from null to null still
                // raises SelectedItem and refreshes OpenCommand.
                if (null != _selectedItem && _selectedItem.Equals(value))
                    return;

                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");

                // Open's enabled state depends on the selection, so the command is told to
                // re-query CanOpenItem after every change.
                OpenCommand.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollection<DomainTree> RootsCollection { get; set; }
        public DomainTreeFilterSettings FilterSettings { get; set; }
        #endregion properties

        #region constructors
        private RangeObservableCollection<T> _searchableCollection = new RangeObservableCollection<T>();

        bool canOpen;
        public ResultsToolViewModel(bool canOpenEntity)
        {
            RootsCollection = new ObservableCollection<DomainTree>();
            FilterSettings = new DomainTreeFilterSettings();
            canOpen = canOpenEntity;
            InitializeCommands();
        }

        #endregion constructors

        #region command related methods

        public RelayCommand<MouseButtonEventArgs> PreviewMouseLeftButtonDownCommand { get; private set; }

        public RelayCommand OpenCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            OpenCommand = new RelayCommand(() => OpenItem(), () => CanOpenItem());

            // A double-click (ClickCount above one) runs OpenCommand when it can execute. Handled
            // is left false so the press keeps travelling along its route to other handlers.
            PreviewMouseLeftButtonDownCommand = new RelayCommand<MouseButtonEventArgs>(e =>
            {
                if (e.ClickCount > 1 && OpenCommand.CanExecute(null))
                {
                    OpenCommand.Execute(null);
                }
                e.Handled = false;
            });
        }

        private void OpenItem()
        {
            // IOxygenEntity items open as they are. Admin context elements are first turned into
            // an OxygenUser that carries only their Id and Name and is built with the client's
            // current user date.
            if (SelectedItem is IOxygenEntity)
            {
                WindowManager.OpenEntityWindow((IOxygenEntity)SelectedItem, false, false);
            }
            else if (SelectedItem as OxygenAdminContextElement != null)
            {
                OxygenAdminContextElement item = SelectedItem as OxygenAdminContextElement;
                WindowManager.OpenEntityWindow(new OxygenUser(OxygenApplication.Current.AppClient.CurrentUserDate) { Id = item.Id, Name = item.Name }, false, false);
            }
        }

        private bool CanOpenItem()
        {
            // With canOpen true, any non-null selection can be opened; with canOpen false, the
            // selection must be an OxygenAdminContextElement whose Type is User.
            return SelectedItem != null && (canOpen || (SelectedItem as OxygenAdminContextElement).Type == com.dranelio.enums.TypeNu.User);
        }
        #endregion
    }

    public class ResultsToolOxygenViewModel : ResultsToolViewModel<IOxygenSearchable>
    {
        public RelayCommand<TextChangedEventArgs> FilterTextChanged {
            get; private set; }
        public const string IsSearchingOtherEntitiesPropertyName = "IsSearchingOtherEntities";
        /// <summary>
        /// The view model starts in flat-list mode, with other entities true and contextual false,
        /// until the first LoadSearcheable call sets both flags.
        /// </summary>
        private bool _isSearchingOtherEntities=true;

        public const string IsSearchingContextualEntitiesPropertyName = "IsSearchingContextualEntities";
        private bool _isSearchingContextualEntities = false;

        public bool IsSearchingOtherEntities
        {
            get
            {
                return _isSearchingOtherEntities;
            }
            set
            {

                if (_isSearchingOtherEntities == value)
                {
                    return;
                }

                _isSearchingOtherEntities = value;
                RaisePropertyChanged(IsSearchingOtherEntitiesPropertyName);
            }
        }

        public bool IsSearchingContextualEntities
        {
            get
            {
                return _isSearchingContextualEntities;
            }
            set
            {

                if (_isSearchingContextualEntities == value)
                {
                    return;
                }

                _isSearchingContextualEntities = value;
                RaisePropertyChanged(IsSearchingContextualEntitiesPropertyName);
            }
        }
        private int _TreeViewCount;
        public int TreeViewCount
        {
            get
            {
                return _TreeViewCount;
            }
            set
            {

                if (_TreeViewCount == value)
                {
                    return;
                }

                _TreeViewCount = value;
                RaisePropertyChanged("TreeViewCount");
            }
        }
        /// <summary>
        /// base(true) lets any selected searchable be opened. The base constructor has already run
        /// the virtual InitializeCommands, which reaches this override, so this second call builds
        /// every command again and replaces the first set.
        /// </summary>
        public ResultsToolOxygenViewModel()
            : base(true)
        {
            InitializeCommands();
        }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            FilterTextChanged = new RelayCommand<TextChangedEventArgs>(FilterTree);

        }

        void FilterTree(TextChangedEventArgs e)
        {
            // Copies the text of the TextBox that raised the event into the FilterSettings object
            // that is shared with the tree root. e.Source must be a TextBox or the cast throws.
            FilterSettings.FilterText = ((TextBox)e.Source).Text;
        }
    }
}
