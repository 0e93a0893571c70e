/*
 * Backs the application menu. The constructor builds a list of entity kinds that can be created,
 * plus one parameterized command. That command opens a creation window for the chosen kind and is
 * enabled by the current user's create right on a feature of the same name. The other commands are
 * created in InitializeCommands and open panes or windows through WindowManager. Three of them are
 * gated by execute rights on named features, read from the application's rights manager each time
 * they are evaluated. ItemMenu is the plain name/value pair used for the list entries.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.ObjectModel;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.admin;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using com.dranelio.oxygen.windows;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.viewmodel
{
    public class MenuViewModel : BaseOxygenViewModel
    {
        #region Properties

        /// <summary>
        /// These strings are the same ones New_Executed compares against and New_CanExecute looks
        /// up as feature names. An entry added here therefore needs a matching branch in
        /// New_Executed and a feature of that name.
        /// </summary>
        public ObservableCollection<ItemMenu> NewEntitiesSource { get; set; }

        #endregion

        #region Constructor

        public MenuViewModel()
        {
            NewEntitiesSource = new ObservableCollection<ItemMenu>();
            NewEntitiesSource.Add(new ItemMenu("Domain", "Domain"));
            NewEntitiesSource.Add(new ItemMenu("Page", "Page"));
            NewEntitiesSource.Add(new ItemMenu("Template", "Template"));
            NewEntitiesSource.Add(new ItemMenu("Property", "Property"));
            NewEntitiesSource.Add(new ItemMenu("PropertyDefinition", "PropertyDefinition"));
            NewEntitiesSource.Add(new ItemMenu("PageModel", "PageModel"));
            NewEntitiesSource.Add(new ItemMenu("PageMetadata", "PageMetadata"));
            // One parameter string serves both purposes: it picks the window to open and names the
            // feature whose create right enables the command.
            NewEntityCommand = new RelayCommand<String>((p) => this.New_Executed(p), (p) => { return this.New_CanExecute(p); });
        }

        #endregion

        #region Command

        public RelayCommand<String> NewEntityCommand { get; private set; }

        private void New_Executed(string param)
        {
            // Comparison uses C# string equality, which is ordinal and case-sensitive. A parameter
            // matching no branch does nothing. Only Domain passes a second argument (-1) to
            // OpenNewEntityWindow.
            if (param == "Domain")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.Domain, -1);
            }
            else if (param == "Page")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.Page);
            }
            else if (param == "Template")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.Template);
            }
            else if (param == "Property")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.Property);
            }
            else if (param == "PropertyDefinition")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.PropertyDefinition);
            }
            else if (param == "PageModel")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.PageModel);
            }
            else if (param == "PageMetadata")
            {
                WindowManager.OpenNewEntityWindow(OxygenDataType.PageMetadata);
            }
        }

        private Boolean New_CanExecute(String p)
        {
            // The rights manager is fetched from the current application client on every
            // evaluation rather than cached, so the result follows that client's rights.
            RightManager rm = OxygenApplication.Current.AppClient.AppRightsManager;

            // For example, the parameter "PropertyDefinition" looks up the feature
            // "PropertyDefinition", and CanCreateFeature on that feature decides whether the menu
            // entry is enabled.
            OxygenAdminFeature adminFeature = rm.GetFeatureByName(p);

            return rm.CanCreateFeature(adminFeature);
        }

        #endregion

        #region Commands

        public RelayCommand FindToolCommand { get; private set; }
        public RelayCommand OptionWindowCommand { get; private set; }
        public RelayCommand MyAccountCommand { get; private set; }
        public RelayCommand ExitCommand { get; private set; }
        public RelayCommand OpenCommand { get; private set; }
        public RelayCommand FindCommand { get; private set; }
        public RelayCommand SuppressCommand { get; private set; }
        public RelayCommand FindResultsToolCommand { get; private set; }
        public RelayCommand BookmarkCommand { get; private set; }
        public RelayCommand BookmarkToolCommand { get; private set; }
        public RelayCommand AboutCommand { get; private set; }
        public RelayCommand ChangeLogsCommand { get; private set; }
        public RelayCommand DomainsListCommand { get; private set; }
        public RelayCommand ZonesListCommand { get; private set; }
        public RelayCommand TemplatesListCommand { get; private set; }
        public RelayCommand PropertyDefinitionsListCommand { get; private set; }
        public RelayCommand PublicationToolCommand { get; private set; }
        public RelayCommand ProfileToolCommand { get; private set; }
        public RelayCommand FragmentTraductionToolCommand { get; private set; }
        public RelayCommand UrlAliasToolCommand { get; private set; }

        #endregion

        #region Protected methods
        /// <summary>
        /// The constructor does not call this method, unlike the one in TemplateListViewModel.
        /// These command properties stay null until it runs.
        /// </summary>
        protected override void InitializeCommands()
        {
            FindToolCommand = new RelayCommand(() => this.FindTool_Executed(), () => { return this.FindTool_CanExecute(); });
            OptionWindowCommand = new RelayCommand(() => this.OptionWindow_Executed(), () => { return this.OptionWindow_CanExecute(); });
            MyAccountCommand = new RelayCommand(() => this.MyAccount_Executed(), () => { return this.MyAccount_CanExecute(); });
            ExitCommand = new RelayCommand(() => this.Exit_Executed(), () => { return this.Exit_CanExecute(); });
            OpenCommand = new RelayCommand(() => this.Open_Executed(), () => { return this.Open_CanExecute(); });
            FindCommand = new RelayCommand(() => this.Find_Executed(), () => { return this.Find_CanExecute(); });
            SuppressCommand = new RelayCommand(() => this.Suppress_Executed(), () => { return this.Suppress_CanExecute(); });
            FindResultsToolCommand = new RelayCommand(() => this.FindResultsTool_Executed(), () => { return this.FindResultsTool_CanExecute(); });
            BookmarkCommand = new RelayCommand(() => this.Bookmark_Executed(), () => { return this.Bookmark_CanExecute(); });
            BookmarkToolCommand = new RelayCommand(() => this.BookmarkTool_Executed(), () => { return this.BookmarkTool_CanExecute(); });
            AboutCommand = new RelayCommand(() => this.About_Executed(), () => { return this.About_CanExecute(); });
            ChangeLogsCommand = new RelayCommand(() => this.ChangeLogs_Executed(), () => { return this.ChangeLogs_CanExecute(); });
            DomainsListCommand = new RelayCommand(() => this.DomainsList_Executed(), () => { return this.DomainsList_CanExecute(); });
            ZonesListCommand = new RelayCommand(() => this.ZonesList_Executed(), () => { return this.ZonesList_CanExecute(); });
            TemplatesListCommand = new RelayCommand(() => this.TemplatesList_Executed(), () => { return this.TemplatesList_CanExecute(); });
            PropertyDefinitionsListCommand = new RelayCommand(() => this.PropertyDefinitionsList_Executed(), () => { return this.PropertyDefinitionsList_CanExecute(); });
            PublicationToolCommand = new RelayCommand(() => this.PublicationTool_Executed(), () => { return this.PublicationTool_CanExecute(); });
            ProfileToolCommand = new RelayCommand(() => this.ProfileTool_Executed(), () => { return this.ProfileTool_CanExecute(); });
            FragmentTraductionToolCommand = new RelayCommand(() => this.FragmentTraductionTool_Executed(), () => { return this.FragmentTraductionTool_CanExecute(); });
            // Passes method groups instead of lambdas, which binds the same handlers as the lines
            // above.
            UrlAliasToolCommand = new RelayCommand(UrlAliasTool_Executed, UrlAliasTool_CanExecute);

        }
        #endregion

        #region Private methods

        //Find Tool
        private void FindTool_Executed()
        {
            // The string is the key by which WindowManager identifies the pane to show.
            WindowManager.ShowPane("FindTool");
        }

        private bool FindTool_CanExecute()
        {
            return true;
        }

        // My Account
        private void MyAccount_Executed()
        { }
        private bool MyAccount_CanExecute()
        {
            return true;
        }

        // Exit
        private void Exit_Executed()
        { }
        private bool Exit_CanExecute()
        {
            return true;
        }

        private void OptionWindow_Executed()
        { }

        private bool OptionWindow_CanExecute()
        {
            return true;
        }

        private void Open_Executed()
        { }

        private bool Open_CanExecute()
        {
            return true;
        }

        private void Find_Executed()
        { }

        private bool Find_CanExecute()
        {
            return true;
        }

        private void Suppress_Executed()
        { }

        private bool Suppress_CanExecute()
        {
            return true;
        }

        // Find Results Tool
        private void FindResultsTool_Executed()
        {
            WindowManager.ShowPane("FindResultsTool");
        }

        private bool FindResultsTool_CanExecute()
        {
            return true;
        }

        // Bookmarks Tool
        private void BookmarkTool_Executed()
        {
            WindowManager.ShowPane("Bookmarks");
        }

        private bool BookmarkTool_CanExecute()
        {
            return true;
        }

        private void Bookmark_Executed()
        { }

        private bool Bookmark_CanExecute()
        {
            return true;
        }

        // About
        private void About_Executed()
        {
            // Creates a new About window on each call and shows it modally; the call blocks until
            // that window closes.
            AboutWindow ab = new AboutWindow();
            ab.ShowDialog();
        }

        private bool About_CanExecute()
        {
            return true;
        }

        // ChangeLogs
        private void ChangeLogs_Executed()
        {
            ChangelogsWindow cw = null;

            // Takes the first ChangelogsWindow already open in the application, if there is one.
            // The break stops after that first match, and a new window is created only when none
            // exists.
            foreach (ChangelogsWindow window in Application.Current.Windows.OfType<ChangelogsWindow>())
            {
                cw = window;
                break;
            }

            if (cw == null)
                cw = new ChangelogsWindow();

            // Cleared on every call, including on a reused window, so a value set elsewhere does
            // not carry over into the menu-opened view.
            cw.IsSplashScreen = false;

            cw.ShowDialog();
            cw = null;
        }

        private bool ChangeLogs_CanExecute()
        {
            return true;
        }

        // DomainsList
        private void DomainsList_Executed()
        {
            WindowManager.ShowPane("Domains");
        }

        private bool DomainsList_CanExecute()
        {
            return true;
        }

        // Zones
        private void ZonesList_Executed()
        {
            WindowManager.ShowPane("Zones");
        }

        private bool ZonesList_CanExecute()
        {
            return true;
        }

        // Templates
        private void TemplatesList_Executed()
        {
            WindowManager.ShowPane("Templates");
        }

        private bool TemplatesList_CanExecute()
        {
            return true;
        }

        // PropertyDefinitions
        private void PropertyDefinitionsList_Executed()
        {
            WindowManager.ShowPane("PropertyDefinitions");
        }

        private bool PropertyDefinitionsList_CanExecute()
        {
            return true;
        }

        // PublicationTool
        private void PublicationTool_Executed()
        {
            // Opens a separate window chosen by type; the second argument is the title text passed
            // along with it.
            WindowManager.OpenOtherWindow(WindowManager.WindowType.Publish, "Publish window");
        }

        private bool PublicationTool_CanExecute()
        {
            // Unlike the creation commands, this one checks the execute right, not the create
            // right, on the "PublishDomain" feature.
            RightManager rm = OxygenApplication.Current.AppClient.AppRightsManager;

            OxygenAdminFeature adminFeature = rm.GetFeatureByName(@"PublishDomain");

            return rm.CanExecuteFeature(adminFeature);

        }

        // ProfileTool
        private void ProfileTool_Executed()
        {
            WindowManager.OpenOtherWindow(WindowManager.WindowType.Profile, "Profile window");
        }

        private bool ProfileTool_CanExecute()
        {
            RightManager rm = OxygenApplication.Current.AppClient.AppRightsManager;

            // ProfileTool and FragmentTraductionTool both check the "AdminTools" feature, so one
            // execute right enables or disables both entries together.
            OxygenAdminFeature adminFeature = rm.GetFeatureByName(@"AdminTools");

            return rm.CanExecuteFeature(adminFeature);

        }

        // FragmentTraductionTool
        private void FragmentTraductionTool_Executed()
        {
            WindowManager.OpenOtherWindow(WindowManager.WindowType.Fragment, "Fragment traduction");
        }

        private bool FragmentTraductionTool_CanExecute()
        {
            RightManager rm = OxygenApplication.Current.AppClient.AppRightsManager;

            OxygenAdminFeature adminFeature = rm.GetFeatureByName(@"AdminTools");

            return rm.CanExecuteFeature(adminFeature);

        }

        // UrlAliasTool        
        private void UrlAliasTool_Executed()
        {
            WindowManager.ShowPane("UrlAlias");
        }

        /// <summary>
        /// The URL alias pane is always enabled; no rights check applies to it.
        /// </summary>
        private bool UrlAliasTool_CanExecute()
        {         
            return true;
        }

        // PageMetadataPatternTool        
        private bool PageMetadataPatternTool_CanExecute()
        {
            return true;
        }

        #endregion
    }

    #region ItemMenu

    /// <summary>
    /// A display name and a value; the menu list above sets both to the same string.
    /// </summary>
    public class ItemMenu
    {
        public String Name { get; set; }
        public String Value { get; set; }

        public ItemMenu(String name, String value)
        {
            this.Name = name;
            this.Value = value;
        }
    }

    #endregion
}
