/*
 * Backs a WPF screen for editing a domain: OxygenEntity holds the OxygenAdminDomain, and most
 * properties read or write its fields directly, raising change notifications. The constructor
 * starts three asynchronous WCF calls, for hosts, categories and templates. Each callback fills
 * its collection on the dispatcher and then swaps the current selection for the list item with the
 * same Id, so results work in any order relative to the entity being loaded. OnOxygenEntityChanged
 * does the same matching from the entity side and re-raises notifications for the pass-through
 * properties. BeforeSaveEntity copies the template selections and property definitions into the
 * entity, validates it, and records its Id. AfterSaveEntity uses that Id to send either add or
 * modify messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel
{
    public class DomainViewModel : BaseOxygenEntityViewModel<OxygenAdminDomain, OxygenDomainServiceClient>
    {
        /// <summary>
        /// Open view token
        /// </summary>
        public static readonly Guid OpenViewToken = Guid.NewGuid();

        #region Properties

        /// <summary>
        /// Backing field for SelectedUrlv6DomainProd; that setter also writes the value into the
        /// entity's DomainProd, so selection and entity stay together.
        /// </summary>
        public OxygenCharonDomain _selectedUrlv6DomainProd;
        /// <summary>
        /// Backing field for SelectedUrlv6DomainPreprod, kept in step with the entity's
        /// DomainPreprod in the same way.
        /// </summary>
        public OxygenCharonDomain _selectedUrlv6DomainPreprod;
        /// <summary>
        /// Names of every DomainType member, computed per instance; SelectedType parses one of
        /// these strings back into the enum.
        /// </summary>
        private string[] _typeList = Enum.GetNames(typeof(DomainType));
        /// <summary>
        /// Rebuilt by OnEndGetHosts on the dispatcher; the prod and preprod selections are swapped
        /// for items from this list by Id.
        /// </summary>
        private ObservableCollection<OxygenCharonDomain> _urlv6Domains = new ObservableCollection<OxygenCharonDomain>();
        /// <summary>
        /// The four template selections live only in the view model until BeforeSaveEntity writes
        /// them into the entity's DefaultTemplates.
        /// </summary>
        private OxygenAdminTemplate _selectedHtmlDefaultTemplate;
        private OxygenAdminTemplate _selectedRssDefaultTemplate;
        private OxygenAdminTemplate _selectedXmlDefaultTemplate;
        private OxygenAdminTemplate _selectedJsonDefaultTemplate;

        #region Entity Properties

        /// <summary>
        /// Pass-through to the entity: only a changed value reaches it and raises a notification.
        /// Description, Favicon and the four Xslt properties follow the same pattern.
        /// </summary>
        public string Name
        {
            get
            {
                return OxygenEntity.Name;
            }
            set
            {
                if (value != Name)
                {
                    OxygenEntity.Name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get
            {
                return OxygenEntity.Description;
            }
            set
            {
                if (value != Description)
                {
                    OxygenEntity.Description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Filled by OnEndGetDomainCategories; the instance is created once in the constructor and
        /// only cleared and refilled afterwards.
        /// </summary>
        public ObservableCollection<OxygenDomainCategory> CategoryList
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike most setters here there is no equality check, so every assignment writes the
        /// entity's Category and raises a notification, even for the same object.
        /// </summary>
        public OxygenDomainCategory SelectedCategory
        {
            get
            {
                return OxygenEntity.Category;
            }
            set
            {
                OxygenEntity.Category = value;
                RaisePropertyChanged("SelectedCategory");
            }
        }

        public string[] TypeList
        {
            get
            {
                return _typeList;
            }
        }

        /// <summary>
        /// Exposes the entity's DomainType as a string so it can be matched against TypeList.
        /// </summary>
        public string SelectedType
        {
            get
            {
                return OxygenEntity.Type.ToString();
            }
            set
            {
                // Parsing ignores case, so "notset" gives DomainType.NotSet; a name that is not a
                // member makes Enum.Parse throw ArgumentException, and null throws at
                // value.ToString().
                OxygenEntity.Type = (DomainType)Enum.Parse(typeof(DomainType), value.ToString(), true);
                RaisePropertyChanged("SelectedType");
            }
        }
        public ObservableCollection<OxygenCharonDomain> Urlv6Domains
        {
            get
            {
                return _urlv6Domains;
            }
        }

        /// <summary>
        /// The comparison is by reference, so assigning a different object with the same Id still
        /// updates the entity and raises a notification.
        /// </summary>
        public OxygenCharonDomain SelectedUrlv6DomainProd
        {
            get
            {
                return _selectedUrlv6DomainProd;
            }
            set
            {
                if (value != _selectedUrlv6DomainProd)
                {
                    _selectedUrlv6DomainProd = value;
                    OxygenEntity.DomainProd = _selectedUrlv6DomainProd;
                    RaisePropertyChanged("SelectedUrlv6DomainProd");
                }
            }
        }

        public OxygenCharonDomain SelectedUrlv6DomainPreprod
        {
            get
            {
                return _selectedUrlv6DomainPreprod;
            }
            set
            {
                if (value != _selectedUrlv6DomainPreprod)
                {
                    _selectedUrlv6DomainPreprod = value;
                    OxygenEntity.DomainPreprod = _selectedUrlv6DomainPreprod;
                    RaisePropertyChanged("SelectedUrlv6DomainPreprod");
                }
            }
        }

        public string Favicon
        {
            get
            {
                return OxygenEntity.Favicon;
            }
            set
            {
                if (value != Favicon)
                {
                    OxygenEntity.Favicon = value;
                    RaisePropertyChanged("Favicon");
                }
            }
        }

        /// <summary>
        /// Derived from the entity's preprod domain; null when none is set.
        /// </summary>
        public string HostNamePreProd
        {
            get
            {
                if (OxygenEntity.DomainPreprod == null)
                    return null;
                return OxygenEntity.DomainPreprod.Name;
            }
        }

        /// <summary>
        /// Derived from the entity's prod domain; null when none is set.
        /// </summary>
        public string HostNameProd
        {
            get
            {
                if (OxygenEntity.DomainProd == null)
                    return null;
                return OxygenEntity.DomainProd.Name;
            }
        }

        public string XsltHtml
        {
            get
            {
                return OxygenEntity.XsltHtml;
            }
            set
            {
                if (value != XsltHtml)
                {
                    OxygenEntity.XsltHtml = value;
                    RaisePropertyChanged("XsltHtml");
                }
            }
        }

        /// <summary>
        /// Chosen from HtmlTemplates; it is not stored in the entity until BeforeSaveEntity.
        /// </summary>
        public OxygenAdminTemplate SelectedHtmlDefaultTemplate
        {
            get
            {
                return _selectedHtmlDefaultTemplate;
            }
            set
            {
                if (value != _selectedHtmlDefaultTemplate)
                {
                    _selectedHtmlDefaultTemplate = value;
                    RaisePropertyChanged("SelectedHtmlDefaultTemplate");
                }
            }
        }

        public string XsltRss
        {
            get
            {
                return OxygenEntity.XsltRss;
            }
            set
            {
                if (value != XsltRss)
                {
                    OxygenEntity.XsltRss = value;
                    RaisePropertyChanged("XsltRss");
                }
            }
        }

        public OxygenAdminTemplate SelectedRssDefaultTemplate
        {
            get
            {
                return _selectedRssDefaultTemplate;
            }
            set
            {
                if (value != _selectedRssDefaultTemplate)
                {
                    _selectedRssDefaultTemplate = value;
                    RaisePropertyChanged("SelectedRssDefaultTemplate");
                }
            }
        }

        public string XsltXml
        {
            get
            {
                return OxygenEntity.XsltXml;
            }
            set
            {
                if (value != XsltXml)
                {
                    OxygenEntity.XsltXml = value;
                    RaisePropertyChanged("XsltXml");
                }
            }
        }

        public OxygenAdminTemplate SelectedXmlDefaultTemplate
        {
            get
            {
                return _selectedXmlDefaultTemplate;
            }
            set
            {
                // Same rule as the other setters, written as an early return: an equal reference
                // changes nothing and raises nothing.
                if (_selectedXmlDefaultTemplate == value)
                    return;
                _selectedXmlDefaultTemplate = value;
                RaisePropertyChanged("SelectedXmlDefaultTemplate");
            }
        }

        public string XsltJson
        {
            get
            {
                return OxygenEntity.XsltJson;
            }
            set
            {
                if (value != XsltJson)
                {
                    OxygenEntity.XsltJson = value;
                    RaisePropertyChanged("XsltJson");
                }
            }
        }

        public OxygenAdminTemplate SelectedJsonDefaultTemplate
        {
            get
            {
                return _selectedJsonDefaultTemplate;
            }
            set
            {
                if (_selectedJsonDefaultTemplate == value)
                    return;
                _selectedJsonDefaultTemplate = value;
                RaisePropertyChanged("SelectedJsonDefaultTemplate");
            }
        }
        #endregion
		/// <summary>
		/// Backing field for DomainTreeVM.
		/// </summary>
		private DomainTreeViewModel _mytree;
		
		public const string DomainTreeVMPropertyName = "DomainTreeVM";
		
		/// <summary>
		/// Replaced whenever the entity is loaded with an Id other than -1, in the constructor and
		/// in OnOxygenEntityChanged.
		/// </summary>
		public DomainTreeViewModel DomainTreeVM
		{
			get
			{
				return _mytree;
			}
			set
			{
				if (_mytree == value)
				{
					return;
				}
				_mytree = value;
				RaisePropertyChanged(DomainTreeVMPropertyName);
			}
		}
		/// <summary>
		/// Backing field for PropertiesDefinitionInDomainVM.
		/// </summary>
		private PropertiesDefinitionInDomainViewModel _propertiesDefinitionInDomainVM;
		
		public const string PropertiesDefVMPropertyName = "PropertiesDefinitionInDomainVM";
		
		/// <summary>
		/// Built over the entity's PropertyDefinitions; BeforeSaveEntity reads its
		/// PropertiesCollection back to rebuild that collection on the entity.
		/// </summary>
		public PropertiesDefinitionInDomainViewModel PropertiesDefinitionInDomainVM
		{
			get
			{
				return _propertiesDefinitionInDomainVM;
			}
			set
			{
				if (_propertiesDefinitionInDomainVM == value)
				{
					return;
				}
				_propertiesDefinitionInDomainVM = value;
				RaisePropertyChanged(PropertiesDefVMPropertyName);
			}
		}
		


        /// <summary>
        /// The four template lists are filled together by OnOxygenTemplateListInitialized, each
        /// template going to the list for its PageType.
        /// </summary>
        public ObservableCollection<OxygenAdminTemplate> HtmlTemplates
        {
            get;
            private set;
        }

        public ObservableCollection<OxygenAdminTemplate> RssTemplates
        {
            get;
            private set;
        }

        public ObservableCollection<OxygenAdminTemplate> XmlTemplates
        {
            get;
            private set;
        }

        public ObservableCollection<OxygenAdminTemplate> JsonTemplates
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        #region Constructor

        /// <summary>
        /// The order matters: the template collections must exist before InitializeTemplatesList
        /// starts the call whose callback adds to them, and OxygenEntity must exist before the
        /// property-definition view model and the host and category calls use it.
        /// </summary>
        public DomainViewModel()
        {
			    // Raised only for the length of the constructor and cleared at its end.
			    _Init = true;
            JsonTemplates = new ObservableCollection<OxygenAdminTemplate>();

            HtmlTemplates = new ObservableCollection<OxygenAdminTemplate>();

            RssTemplates = new ObservableCollection<OxygenAdminTemplate>();

            XmlTemplates = new ObservableCollection<OxygenAdminTemplate>();

            // A fresh domain built from the current user's date; its Id decides which
            // DomainTreeViewModel constructor is used below.
            OxygenEntity = new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate);
			PropertiesDefinitionInDomainVM = new PropertiesDefinitionInDomainViewModel(OxygenEntity.PropertyDefinitions);
            CategoryList = new ObservableCollection<OxygenDomainCategory>();

            // Starts the host and category calls; their results arrive later, through the
            // dispatcher.
            InitializeDataControl();
            InitializeTemplatesList();
            // An Id of -1 is the unsaved case throughout this class (see BeforeSaveEntity and
            // AfterSaveEntity), and it gets an empty tree.
            if (OxygenEntity.Id != -1)
                DomainTreeVM = new DomainTreeViewModel(this.OxygenEntity);
            else
                DomainTreeVM = new DomainTreeViewModel();
			_Init = false;
			// Cleared last, so the screen starts unmodified whatever the setup above did to the
			// flag.
			IsDirty = false;
			
			
        }
		
        #endregion

        #region Commands

        public RelayCommand BookmarkCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// The base commands are created first, then BookmarkCommand is added on top of them.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            BookmarkCommand = new RelayCommand(BookmarkEntity, CanBookmarkEntity);
        }

        /// <summary>
        /// One client starts both calls and is passed as the async state, so each callback can end
        /// its call on that same client.
        /// </summary>
        private void InitializeDataControl()
        {
            try
            {
                Log.Info("DomainViewModel - Begin GetBusinessDomains");

                OxygenDomainServiceClient client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                client.BeginGetHosts(this._currentTaskId, OnEndGetHosts, client);
                client.BeginGetListCategories(Guid.NewGuid(), OnEndGetDomainCategories, client);
            }
            catch (Exception e)
            {
                // A failure while starting the calls is shown as a message box, queued on the
                // dispatcher at ApplicationIdle priority.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(e.Message); }));
            }
        }

        /// <summary>
        /// WCF completion callback; all work on Urlv6Domains and the selections is queued through
        /// _dispatcher, so the collection is changed on the dispatcher's thread.
        /// </summary>
        private void OnEndGetHosts(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;
            try
            {
                client = asyncResult.AsyncState as OxygenDomainServiceClient;
                AsyncWcfResult<List<OxygenCharonDomain>> result = client.EndGetHosts(asyncResult);
                // A service-side error arrives in result.Error rather than as an exception; it is
                // wrapped and thrown here so it reaches the catch below.
                if (result.Error != null)
                {
                    throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
                }

                // A null Result leaves the current list and selections untouched.
                if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        Urlv6Domains.Clear();

                        // Ordered by each domain's ToString text.
                        foreach (var domain in result.Result.OrderBy(domain => domain.ToString()))
                        {
                            Urlv6Domains.Add(domain);
                        }

                        // The entity's domain may be a different instance from the list items, so
                        // it is replaced by the item with the same Id. For example, a prod domain
                        // with Id 7 becomes the list item with Id 7. With no match the selection
                        // becomes null, and the setter also writes that null into the entity's
                        // DomainProd.
                        if (SelectedUrlv6DomainProd != null)
                        {
                            SelectedUrlv6DomainProd = Urlv6Domains.FirstOrDefault(d => d.Id == SelectedUrlv6DomainProd.Id);
                        }

                        if (SelectedUrlv6DomainPreprod != null)
                        {
                            SelectedUrlv6DomainPreprod = Urlv6Domains.FirstOrDefault(d => d.Id == SelectedUrlv6DomainPreprod.Id);
                        }
                    }));
                }
            }
            catch (Exception e)
            {
                // The exception is rethrown inside the dispatcher action, so it surfaces on the UI
                // thread as a GuiException rather than on the callback thread.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) => { throw new GuiException(error); }), e);
            }
            finally
            {
                Log.Info("DomainViewModel - End GetBusinessDomains");
                // Runs on every path, success or failure, so the client is closed once the call
                // has ended.
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Same pattern as OnEndGetHosts, applied to the category list and SelectedCategory.
        /// </summary>
        private void OnEndGetDomainCategories(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;
            try
            {
                client = asyncResult.AsyncState as OxygenDomainServiceClient;
                AsyncWcfResult<List<OxygenDomainCategory>> result = client.EndGetListCategories(asyncResult);
                if (result.Error != null)
                {
                    throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
                }

                if (result.Result != null)
                {

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        CategoryList.Clear();

                        foreach (var category in result.Result.OrderBy(category => category.ToString()))
                        {
                            CategoryList.Add(category);
                        }

                        // Swaps the entity's category for the list item with the same Id. With no
                        // match, the entity's Category is set to null, which BeforeSaveEntity then
                        // reports.
                        if (SelectedCategory != null)
                        {
                            SelectedCategory = CategoryList.FirstOrDefault(c => c.Id == SelectedCategory.Id);
                        }
                    }));
                }
            }
            catch (Exception e)
            {
                OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) => { throw new GuiException(error); }), e);
            }
            finally
            {
                Log.Info("DomainViewModel - End GetDomainCategories");
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Hook run when the entity is replaced. It syncs the selections, rebuilds the child view
        /// models for a saved entity, and re-raises notifications for properties read straight from
        /// the entity.
        /// </summary>
        protected override void OnOxygenEntityChanged()
        {
            try
            {

                Log.Info("DomainViewModel - Begin OnOxygenEntityChanged");
                base.OnOxygenEntityChanged();
                // Assigning the entity's own domains back through the setters stores them in the
                // backing fields; the setters write the same objects back into the entity.
                SelectedUrlv6DomainProd = OxygenEntity.DomainProd;
                SelectedUrlv6DomainPreprod = OxygenEntity.DomainPreprod;
                // For an unsaved entity (Id -1) the existing tree and property-definition view
                // models are kept as they are.
                if (OxygenEntity.Id != -1)
                {
                    DomainTreeVM = new DomainTreeViewModel(this.OxygenEntity, this.DomainTreeVM);
                    PropertiesDefinitionInDomainVM = new PropertiesDefinitionInDomainViewModel(OxygenEntity.PropertyDefinitions);
                }

                // These properties have no backing fields, so a new entity changes their values
                // without any setter running; notifications are raised by hand.
                RaisePropertyChanged("Description");
                RaisePropertyChanged("Name");
                RaisePropertyChanged("SelectedCategory");
                RaisePropertyChanged("SelectedType");
                RaisePropertyChanged("Favicon");
                RaisePropertyChanged("XsltHtml");
                RaisePropertyChanged("XsltRss");
                RaisePropertyChanged("XsltXml");
                RaisePropertyChanged("XsltJson");

                // With no DefaultTemplates dictionary, the four template selections keep their
                // previous values.
                if (OxygenEntity.DefaultTemplates != null)
                {
                    OxygenAdminTemplate templateHtml;
                    // If the entity's HTML template has Id 12 and HtmlTemplates is already loaded,
                    // the selection becomes the item with Id 12, or null if there is none. If the
                    // list is still empty, the entity's own object is kept, and
                    // OnOxygenTemplateListInitialized later swaps it by Id.
                    if (OxygenEntity.DefaultTemplates.TryGetValue(MimeType.Html, out templateHtml))
                    {
                        if (HtmlTemplates.Count > 0)
                            SelectedHtmlDefaultTemplate = HtmlTemplates.FirstOrDefault(t => t.Id == templateHtml.Id);
                        else
                            SelectedHtmlDefaultTemplate = templateHtml;
                    }
                    else
                    {
                        SelectedHtmlDefaultTemplate = null;
                    }

                    OxygenAdminTemplate templateRss;
                    if (OxygenEntity.DefaultTemplates.TryGetValue(MimeType.Rss, out templateRss))
                    {
                        if (RssTemplates.Count > 0)
                            SelectedRssDefaultTemplate = RssTemplates.FirstOrDefault(t => t.Id == templateRss.Id);
                        else
                            SelectedRssDefaultTemplate = templateRss;
                    }
                    else
                    {
                        SelectedRssDefaultTemplate = null;
                    }

                    OxygenAdminTemplate templateXml;
                    if (OxygenEntity.DefaultTemplates.TryGetValue(MimeType.Xml, out templateXml))
                    {
                        if (XmlTemplates.Count > 0)
                            SelectedXmlDefaultTemplate = XmlTemplates.FirstOrDefault(t => t.Id == templateXml.Id);
                        else
                            SelectedXmlDefaultTemplate = templateXml;
                    }
                    else
                    {
                        SelectedXmlDefaultTemplate = null;
                    }

                    OxygenAdminTemplate templateJson;
                    if (OxygenEntity.DefaultTemplates.TryGetValue(MimeType.Json, out templateJson))
                    {
                        if (JsonTemplates.Count > 0)
                            SelectedJsonDefaultTemplate = JsonTemplates.FirstOrDefault(t => t.Id == templateJson.Id);
                        else
                            SelectedJsonDefaultTemplate = templateJson;
                    }
                    else
                    {
                        SelectedJsonDefaultTemplate = null;
                    }
                }
                // Loading an entity counts as no edit, so the flag is cleared after all the
                // setters above have run.
                IsDirty = false;
                Log.Info("DomainViewModel - End OnOxygenEntityChanged");
            }
            catch (Exception e)
            {
                // Any failure during the sync is shown as a message box on the dispatcher; IsDirty
                // is then left as it was.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(e.Message); }));
            }
        }

        protected override void NewEntity()
        {
            // Opens a separate window for a new domain with Id -1 instead of resetting this view
            // model.
            WindowManager.OpenNewEntityWindow(OxygenDataType.Domain, -1);
        }

        protected override void AfterDeleteEntity()
        {
            base.AfterDeleteEntity();
        }

        protected override bool BeforeDeleteEntity()
        {
            // The && short-circuits, so the confirmation dialog appears only when the base check
            // passes; deletion needs both.
            return base.BeforeDeleteEntity()
                   && MsgBoxService.AskYesNo("Delete this domain", "Do you want to delete this domain ?", "Are you sure ?");
        }

        /// <summary>
        /// Returns true only when the base check passes and every field check succeeds. The
        /// entity's DefaultTemplates and PropertyDefinitions are replaced before validation, so
        /// they stay replaced even when the save is refused.
        /// </summary>
        protected override bool BeforeSaveEntity()
        {
            try
            {
                Log.Info("DomainViewModel - Begin BeforeSaveEntity");
                // Recorded before the base check, so AfterSaveEntity can tell a first save (-1)
                // from an update.
                _IdPageBeforeSave = this.OxygenEntity.Id;
                if (base.BeforeSaveEntity())
                {
                    // A fresh dictionary always holds all four keys, even with null values, so the
                    // indexer reads in the validation below cannot throw for a missing key.
                    OxygenEntity.DefaultTemplates = new Dictionary<MimeType, OxygenAdminTemplate>();
                    OxygenEntity.DefaultTemplates.Add(MimeType.Html, SelectedHtmlDefaultTemplate);
                    OxygenEntity.DefaultTemplates.Add(MimeType.Rss, SelectedRssDefaultTemplate);
                    OxygenEntity.DefaultTemplates.Add(MimeType.Xml, SelectedXmlDefaultTemplate);
                    OxygenEntity.DefaultTemplates.Add(MimeType.Json, SelectedJsonDefaultTemplate);

                    // Rebuilt from the PropDef of each item the properties view model holds, so
                    // edits made there reach the entity.
                    OxygenEntity.PropertyDefinitions = new ObservableCollection<OxygenAdminPropertyDefinition>();
                    foreach (var x in this._propertiesDefinitionInDomainVM.PropertiesCollection)
                    {
                        OxygenEntity.PropertyDefinitions.Add(x.PropDef);
                    }

                    // Each failed check adds one line, and an empty result means every check
                    // passed. The Urlv6 check fails if either prod or preprod is missing, and the
                    // category check fails on null or Id -1. For example, an empty Name plus a
                    // null JSON template gives two lines.
                    string InCompletMessage = (string.IsNullOrEmpty(Name) ? "- Le nom de domaine est vide\n" : "")
                                        + ((OxygenEntity.DomainPreprod == null || OxygenEntity.DomainProd == null) ? "- Le domaine Urlv6 est vide \n" : "")
                                        + ((OxygenEntity.Category == null || OxygenEntity.Category.Id == -1) ? "- La catégorie n'a pas été définie\n" : "")
                                        + ((OxygenEntity.Type == DomainType.NotSet) ? "- Le type n'a pas été défini\n" : "")
                                        + ((OxygenEntity.DefaultTemplates[MimeType.Html] == null) ? "- le template HTML est vide\n" : "")
                                        + ((OxygenEntity.DefaultTemplates[MimeType.Xml] == null) ? "- le template XML est vide\n" : "")
                                        + ((OxygenEntity.DefaultTemplates[MimeType.Rss] == null) ? "- le template RSS est vide\n" : "")
                                        + ((OxygenEntity.DefaultTemplates[MimeType.Json] == null) ? "- le template JSON est vide\n" : "");

                    if (string.IsNullOrEmpty(InCompletMessage))
                        return true;

                    // The save is refused with every problem listed in a single message; control
                    // then falls through to return false.
                    MsgBoxService.ShowError("Sauvegarde impossible :\n" + InCompletMessage);
                    Log.Info("DomainViewModel - End BeforeSaveEntity");
                }
            }
            catch (Exception e)
            {
                // An exception also ends in return false, with its message shown on the
                // dispatcher.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(e.Message); }));
            }
            return false;
        }

        protected override void AfterSaveEntity()
        {


            // The base runs first; then the Id captured before the save decides which message is
            // sent.
            base.AfterSaveEntity();
            // -1 means the entity was new before this save, so listeners are told a domain was
            // added rather than modified.
            if ((_IdPageBeforeSave == -1))
            {
                // MVVM Light's Send with a target type delivers only to registered recipients of
                // that type, so each call reaches one kind of view model.
                Messenger.Default.Send<AddDomainEvent, DomainListViewModel>(new AddDomainEvent(OxygenEntity));
                Messenger.Default.Send<AddDomainEvent, publication.PublicationViewModel>(new AddDomainEvent(OxygenEntity));
            }
            else
            {
                // Updates go to the domain list, the bookmark tool and the publication view
                // models; additions do not go to the bookmark tool.
                Messenger.Default.Send<ModifyDomainEvent, DomainListViewModel>(new ModifyDomainEvent(OxygenEntity));
                Messenger.Default.Send<ModifyDomainEvent, BookmarkToolViewModel>(new ModifyDomainEvent(OxygenEntity));
                Messenger.Default.Send<ModifyDomainEvent, publication.PublicationViewModel>(new ModifyDomainEvent(OxygenEntity));
            }

        }

        private void InitializeTemplatesList()
        {
            Log.Info("DomainViewModel - Begin GetOxygenListEntity");
            try
            {
                // A new task id is generated here and passed to the template call.
                _currentTaskId = Guid.NewGuid();

                OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                client.BeginGetOxygenListEntity(this._currentTaskId, OnOxygenTemplateListInitialized, client);
            }
            catch (Exception e)
            {
                // The exception is wrapped as a fault and raised on the UI thread.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(e));
            }
        }

        /// <summary>
        /// Callback for the template list. Templates are appended to the four lists on the
        /// dispatcher, and each existing selection is then replaced by the list item with the same
        /// Id, or null when none matches.
        /// </summary>
        private void OnOxygenTemplateListInitialized(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = null;
            try
            {
                client = asyncResult.AsyncState as OxygenTemplateServiceClient;
                AsyncWcfResult<List<OxygenAdminTemplate>> result = client.EndGetOxygenListEntity(asyncResult);
                // A service error is rethrown on the dispatcher and the method returns early; the
                // finally block still logs and closes the client.
                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                    return;
                }

                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (OxygenAdminTemplate templateEntity in result.Result)
                        {
                            // A PageType outside these four cases is not added to any list.
                            switch (templateEntity.PageType)
                            {
                                case MimeType.Html:
                                    HtmlTemplates.Add(templateEntity);
                                    break;
                                case MimeType.Json:
                                    JsonTemplates.Add(templateEntity);
                                    break;
                                case MimeType.Rss:
                                    RssTemplates.Add(templateEntity);
                                    break;
                                case MimeType.Xml:
                                    XmlTemplates.Add(templateEntity);
                                    break;
                            }
                        }

                        // Covers the case where OnOxygenEntityChanged ran before this list existed
                        // and kept the entity's own template object.
                        if (SelectedHtmlDefaultTemplate != null)
                        {
                            SelectedHtmlDefaultTemplate = HtmlTemplates.FirstOrDefault(t => t.Id == SelectedHtmlDefaultTemplate.Id);
                        }

                        if (SelectedRssDefaultTemplate != null)
                        {
                            SelectedRssDefaultTemplate = RssTemplates.FirstOrDefault(t => t.Id == SelectedRssDefaultTemplate.Id);
                        }

                        if (SelectedJsonDefaultTemplate != null)
                        {
                            SelectedJsonDefaultTemplate = JsonTemplates.FirstOrDefault(t => t.Id == SelectedJsonDefaultTemplate.Id);
                        }

                        if (SelectedXmlDefaultTemplate != null)
                        {
                            SelectedXmlDefaultTemplate = XmlTemplates.FirstOrDefault(t => t.Id == SelectedXmlDefaultTemplate.Id);
                        }
                    }));
            }
            catch (Exception e)
            {
                // Other failures surface on the UI thread as GuiException.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) => { throw new GuiException(error); }), e);
            }
            finally
            {
                Log.Info("DomainViewModel - End GetOxygenListEntity");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);
            }
        }

        #region Command controlls

        /// <summary>
        /// The base runs first; IsDirty is cleared afterwards, so fetching an entity leaves the
        /// screen unmodified.
        /// </summary>
        protected override void AfterGetEntity()
        {
            base.AfterGetEntity();
			this.IsDirty = false;
        }

        private void BookmarkEntity()
        {
        }

        private bool CanBookmarkEntity()
        {
            return true;
        }
        #endregion

        #region Exposed Methods
		/// <summary>
		/// Starts at -1 and is overwritten by BeforeSaveEntity on each save attempt;
		/// AfterSaveEntity reads it.
		/// </summary>
		internal int _IdPageBeforeSave=-1;
        public void OnClosing()
        {
            bool isdirty = IsDirty;
        }
        #endregion
		/// <summary>
		/// True only while the constructor runs.
		/// </summary>
		internal bool _Init;
        #endregion

        #endregion
    }
}
