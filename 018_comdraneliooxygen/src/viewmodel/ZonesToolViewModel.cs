/*
 * Backs a WPF zone-layout editor. It keeps per-page-type lists of templates and page models loaded
 * from the Oxygen admin WCF services, the header zones and region tree of the chosen template, and
 * commands to copy, paste, remove and clear zones. Service calls start with a Begin method on a
 * newly obtained client that is passed as async state, finish on a callback thread, and hand
 * results and errors back to the UI thread through _dispatcher. Choosing a template runs
 * GetRegions and ResetRegions, which rebuild Regions and HeadZones and may carry over zones from
 * the previous layout; choosing a page model runs GetPageModel and MatchRegions, which copy its
 * zones into the current layout. The Init flag is shared state that stops collection changes made
 * while loading from marking the view model dirty, and GetTemplateFull rebuilds a template object
 * from the on-screen layout whenever one is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.windows;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel
{
    /// <summary>
    /// Created per task with its Id and enabled state. Construction starts both list loads, and
    /// later layout changes go through SelectedTemplate, SelectedPageModel, Reset or the zone
    /// commands.
    /// </summary>
    public class ZonesToolViewModel : BaseOxygenViewModel
    {
        /// <summary>
        /// Set while the view model loads data; while it is true, OnCollectionChanged and
        /// OnZonesCollectionChanged leave IsDirty alone. The constructor sets it around its setup,
        /// the SelectedTemplate setter sets it on the first selection, and ResetRegions clears it
        /// after filling the layout, so loading the first layout does not count as an edit.
        /// </summary>
        internal bool Init;
        /// <summary>
        /// Raised with null event args after the user confirms a switch from one template to
        /// another; it is not raised on the first selection.
        /// </summary>
        public EventHandler OnSelectedTemplateChanged;
        /// <summary>
        /// Template whose layout is being displayed, and whose metadata GetTemplateFull copies. The
        /// setter stores the object it was given here, while _selectedTemplate holds the matching
        /// entry from the Templates list.
        /// </summary>
        private OxygenAdminTemplate _selectedTemplateFull;
        private OxygenAdminTemplate _selectedTemplate;
        /// <summary>
        /// Snapshot of the layout built by GetTemplateFull just before a confirmed template switch;
        /// ResetRegions copies its header and region zones into the new template.
        /// </summary>
        private OxygenAdminTemplate _oldSelectedTemplate;
        private OxygenAdminPageModel _selectedPageModel;
        #region properties
        /// <summary>
        /// Names passed to RaisePropertyChanged; Templates and PageModels derive from
        /// SelectedPageType, so its setter raises them as well.
        /// </summary>
        public const string TemplatesPropertyName = "Templates";
        public const string PageModelsPropertyName = "PageModels";
        public const string IsEnabledPropertyName = "IsEnabled";
        public const string SelectedPageTypePropertyName = "SelectedPageType";
        private bool _isEnabled = true;
        private MimeType _selectedPageType;
        #endregion properties


        /// <summary>
        /// Each start-up step runs with Init set, so filling collections here marks nothing dirty.
        /// The two Initialize*List calls only start service requests, and their lists fill later
        /// through the dispatcher.
        /// </summary>
        public ZonesToolViewModel(Guid idTask, bool isEnabled)
        {
            Init = true;
            IdTask = idTask;
            IsEnabled = isEnabled;
            JsonTemplates = new ObservableCollection<OxygenAdminTemplate>();
            HtmlTemplates = new ObservableCollection<OxygenAdminTemplate>();
            RssTemplates = new ObservableCollection<OxygenAdminTemplate>();
            XmlTemplates = new ObservableCollection<OxygenAdminTemplate>();
            AllTemplates = new ObservableCollection<OxygenAdminTemplate>();
            JsonPageModels = new ObservableCollection<OxygenAdminPageModel>();
            HtmlPageModels = new ObservableCollection<OxygenAdminPageModel>();
            RssPageModels = new ObservableCollection<OxygenAdminPageModel>();
            XmlPageModels = new ObservableCollection<OxygenAdminPageModel>();
            AllPageModels = new ObservableCollection<OxygenAdminPageModel>();
            SelectedZones = new ObservableCollection<OxygenAdminZone>();
            InitializeRegions();
            HeadZones = new ObservableCollection<OxygenAdminZone>();
            // Only HeadZones is watched here; the zone lists inside regions get their handlers
            // from InitCollectionChanged when a layout is loaded.
            HeadZones.CollectionChanged += OnCollectionChanged;
            DeletedZonesCollection = new RangeObservableCollection<OxygenAdminZone>();
            InitializeCommands();
            InitializeTemplatesList();
            InitializePageModelsList();
            Init = false;
        }

        private void InitializeRegions()
        {
            Regions = new ObservableCollection<TemplateMetaRegion>();
        }

        public ObservableCollection<TemplateMetaRegion> Regions { get; private set; }

        /// <summary>
        /// Layout captured just before the last confirmed template switch, or null if no switch has
        /// happened yet.
        /// </summary>
        public OxygenAdminTemplate OldSelectedTemplate
        {
            get
            {
                return _oldSelectedTemplate;
            }
        }

        /// <summary>
        /// Sets and gets the SelectedTemplate property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public OxygenAdminTemplate SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }

            // The switch works by Id against the list for the current page type, so a value whose
            // Id is not in Templates is ignored. The first selection applies at once and loads
            // regions. Later selections ask the user first, then either apply the change through
            // the dispatcher or restore the previous selection.
            set
            {
                if (_selectedTemplate == value)
                {
                    return;
                }
                // Resolves value to the instance held in Templates, so the selector sees an item
                // from its own list. For example, with SelectedPageType set to Json, only
                // JsonTemplates is searched.
                var newTemplate = Templates.FirstOrDefault(t => t.Id == value.Id);
                if (newTemplate != null && newTemplate != _selectedTemplate)
                {
                    var origValue = _selectedTemplate;
                    // On the first selection, Init is raised so that the region and header loads
                    // that follow do not mark the page dirty; ResetRegions clears it once the
                    // layout is in place.
                    if (origValue == null)
                    {
                        Init = true;
                    }
                    _selectedTemplate = newTemplate;
                    if (origValue != null)
                    {
                        if (MsgBoxService.AskYesNo("Template Changing", "You are changing the page's template, all zones that can't be inserted in the new template will be moved to Workspace zone.", "Do you want to continue?"))
                        {
                            // This runs after the setter returns. The current layout is captured
                            // into _oldSelectedTemplate before GetRegions, so that when the new
                            // template must be fetched, ResetRegions can copy the existing zones
                            // into it.
                            _dispatcher.BeginInvoke((Action)(() =>
                            {
                                _oldSelectedTemplate = GetTemplateFull();
                                _selectedTemplateFull = value;
                                GetRegions(value);
                                RaisePropertyChanged("SelectedTemplate");
                                RaisePropertyChanged("ArePageModelsEnabled", true);
                                ClearAllZonesCommand.RaiseCanExecuteChanged();
                                if (OnSelectedTemplateChanged != null)
                                {
                                    OnSelectedTemplateChanged(this, null);
                                }
                            }));
                        }
                        else
                        {
                            // If the user declines, the field is set back to the previous template
                            // on the dispatcher and SelectedTemplate is raised, so the bound
                            // selector shows the previous choice again.
                            _dispatcher.BeginInvoke((Action)(() =>
                            {
                                _selectedTemplate = origValue;
                                RaisePropertyChanged("SelectedTemplate", true);
                            }));
                        }
                    }
                    else
                    {
                        RaisePropertyChanged("SelectedTemplate");
                        RaisePropertyChanged("ArePageModelsEnabled", true);
                        // Only the first selection takes the page type from the template. Setting
                        // it also raises Templates and PageModels, which switches both lists to
                        // that type.
                        SelectedPageType = value.PageType;
                        ClearAllZonesCommand.RaiseCanExecuteChanged();
                        _selectedTemplateFull = value;
                        GetRegions(value);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the displayed layout with newFullTemplate without asking and without changing
        /// SelectedTemplate. If newFullTemplate already has a MainRegion, GetRegions shows it as it
        /// is, with no zones copied from the old layout.
        /// </summary>
        public void Reset(OxygenAdminTemplate newFullTemplate)
        {
            _selectedTemplateFull = newFullTemplate;
            SelectedPageType = newFullTemplate.PageType;
            GetRegions(newFullTemplate);
        }

        /// <summary>
        /// Sets and gets the SelectedPageModel property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public OxygenAdminPageModel SelectedPageModel
        {
            get
            {
                return _selectedPageModel;
            }
            // Every change, including a change to null, refreshes ArePageModelsEnabled and the
            // clear command. Only a non-null page model starts a fetch, whose zones MatchRegions
            // then merges into the current layout.
            set
            {
                if (_selectedPageModel == value)
                {
                    return;
                }
                _selectedPageModel = value;
                RaisePropertyChanged("SelectedPageModel");
                RaisePropertyChanged("ArePageModelsEnabled", true);
                ClearAllZonesCommand.RaiseCanExecuteChanged();
                if (value != null)
                {
                    GetPageModel(value);
                }
            }
        }

        public ObservableCollection<OxygenAdminTemplate> AllTemplates { get; private set; }
        public ObservableCollection<OxygenAdminTemplate> HtmlTemplates { get; private set; }
        public ObservableCollection<OxygenAdminTemplate> RssTemplates { get; private set; }
        public ObservableCollection<OxygenAdminTemplate> XmlTemplates { get; private set; }
        public ObservableCollection<OxygenAdminTemplate> JsonTemplates { get; private set; }

        /// <summary>
        /// Returns the list for the current SelectedPageType; any value other than Html, Json, Rss
        /// or Xml falls back to AllTemplates. A template refresh replaces these collection
        /// instances, so bindings should go through this property, which is raised afterwards.
        /// </summary>
        public ObservableCollection<OxygenAdminTemplate> Templates
        {
            get
            {
                switch (SelectedPageType)
                {
                    case MimeType.Html:
                        return HtmlTemplates;
                    case MimeType.Json:
                        return JsonTemplates;
                    case MimeType.Rss:
                        return RssTemplates;
                    case MimeType.Xml:
                        return XmlTemplates;
                    default:
                    {
                        return AllTemplates;
                    }
                }
            }
        }

        public ObservableCollection<OxygenAdminPageModel> AllPageModels { get; private set; }
        public ObservableCollection<OxygenAdminPageModel> HtmlPageModels { get; private set; }
        public ObservableCollection<OxygenAdminPageModel> RssPageModels { get; private set; }
        public ObservableCollection<OxygenAdminPageModel> XmlPageModels { get; private set; }
        public ObservableCollection<OxygenAdminPageModel> JsonPageModels { get; private set; }
        
        /// <summary>
        /// Makes the same choice as Templates, but over page models grouped by the page type of
        /// their own template.
        /// </summary>
        public ObservableCollection<OxygenAdminPageModel> PageModels
        {
            get
            {
                switch (SelectedPageType)
                {
                    case MimeType.Html:
                        return HtmlPageModels;
                    case MimeType.Json:
                        return JsonPageModels;
                    case MimeType.Rss:
                        return RssPageModels;
                    case MimeType.Xml:
                        return XmlPageModels;
                    default:
                        {
                            return AllPageModels;
                        }
                }
            }
        }


        /// <summary>
        /// Header zones of the current layout; HeadVisibility shows them only for Html pages.
        /// Changes made after loading mark the view model dirty.
        /// </summary>
        public ObservableCollection<OxygenAdminZone> HeadZones { get; private set; }

        /// <summary>
        /// Zones picked in lists by OnZoneSelected; CopyZone puts these on the clipboard.
        /// </summary>
        public ObservableCollection<OxygenAdminZone> SelectedZones { get; private set; }

        /// <summary>
        /// Holds the zones that GetDeletedZones reported on the last carried-over template switch
        /// or page-model match; ClearAllZones empties it.
        /// </summary>
        public RangeObservableCollection<OxygenAdminZone> DeletedZonesCollection { get; private set; }

        /// <summary>
        /// True while DeletedZonesCollection holds any zone; ResetRegions, MatchRegions and
        /// ClearAllZones raise it after changing that collection.
        /// </summary>
        public bool IsZoneRegionChanged
        {
            get
            {
                return DeletedZonesCollection.Count > 0;
            }
        }

        /// <summary>
        /// A change also refreshes ArePageModelsEnabled and the clear command, because both depend
        /// on this value.
        /// </summary>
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

                RaisePropertyChanged(IsEnabledPropertyName, true);
                RaisePropertyChanged("ArePageModelsEnabled", true);
                ClearAllZonesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A page model can be picked only on an empty layout: the view model must be enabled, a
        /// template selected, HeadZones empty, and GetZonesList must return an empty list for the
        /// current layout. For example, one header zone makes this false, which in turn enables
        /// ClearAllZones. GetTemplateFull builds a new template on every read, so each evaluation
        /// repeats that work.
        /// </summary>
        public bool ArePageModelsEnabled
        {
            get
            {
                var fullTemplate = GetTemplateFull();
                List<OxygenAdminZone> zones = null;
                if (fullTemplate != null)
                {
                    zones = fullTemplate.GetZonesList();
                }
                return IsEnabled && SelectedTemplate != null &&
                    HeadZones != null && HeadZones.Count == 0 &&
                    zones != null && zones.Count == 0;
            }
        }

        /// <summary>
        /// Templates, PageModels and HeadVisibility all derive from this value, so each is raised
        /// when it changes.
        /// </summary>
        public MimeType SelectedPageType
        {
            get
            {
                return _selectedPageType;
            }
            set
            {
                if (_selectedPageType == value)
                {
                    return;
                }
                _selectedPageType = value;
                RaisePropertyChanged(SelectedPageTypePropertyName);
                RaisePropertyChanged(TemplatesPropertyName);
                RaisePropertyChanged(PageModelsPropertyName);
                RaisePropertyChanged("HeadVisibility");
            }
        }

        /// <summary>
        /// Header zones apply only to Html pages; every other page type collapses the header area.
        /// </summary>
        public Visibility HeadVisibility
        {
            get
            {
                if (SelectedPageType != MimeType.Html)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Guid IdTask { get; private set; }

        #region event management
        /// <summary>
        /// Handles changes to HeadZones. Once loading is over (Init is false), any add, remove or
        /// clear marks the page dirty and re-evaluates whether page models and Clear All are
        /// available, since both depend on the number of header zones.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Init)
            {
                IsDirty = true;
                RaisePropertyChanged("ArePageModelsEnabled", true);
                ClearAllZonesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reacts the same way as OnCollectionChanged; InitCollectionChanged attaches it to the
        /// zone list of each terminal region.
        /// </summary>
        private void OnZonesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Init)
            {
                IsDirty = true;
                RaisePropertyChanged("ArePageModelsEnabled", true);
                ClearAllZonesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Walks the region tree depth first: terminal regions hold zones and get the handler,
        /// while other regions only pass on to their SubRegions. For example, two top-level
        /// columns, one terminal and one split into two terminal cells, put handlers on three zone
        /// lists.
        /// </summary>
        private void InitCollectionChanged(ObservableCollection<BaseTemplateRegion> regions)
        {
            foreach (var reg in regions)
            {
                if (reg.IsTerminalRegion)
                {
                    ((TemplateRegion)reg).Zones.CollectionChanged += OnZonesCollectionChanged;
                }
                else
                {
                    InitCollectionChanged(reg.SubRegions);
                }
            }
        }

        /// <summary>
        /// Public handler for item property changes; any change marks the page dirty, without
        /// checking Init.
        /// </summary>
        public void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }
        #endregion event management


        /// <summary>
        /// Each instance holds its own commands, so a bound view acts on its own view model.
        /// </summary>
        public ICommand RemoveZoneCommand { get; private set; }
        public ICommand RemoveZoneHeadCommand { get; private set; }
        public ICommand CopyZoneCommand { get; private set; }
        public ICommand CopyZoneHeadCommand { get; private set; }
        public ICommand PasteZoneCommand { get; private set; }
        public ICommand PasteZoneHeadCommand { get; private set; }
        public ICommand SelectZoneCommand { get; private set; }
        public RelayCommand ClearAllZonesCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            // Each command takes the ListView as its parameter. Remove, copy and paste are enabled
            // whenever IsEnabled is true.
            RemoveZoneCommand = new RelayCommand<object>((z) => RemoveZone(z), (z) => CanRemoveZone);
            CopyZoneCommand = new RelayCommand<object>(z => CopyZone(z), z => CanCopyZone);
            // The header copy command uses the same CopyZone, which ignores its argument and
            // copies SelectedZones.
            CopyZoneHeadCommand = new RelayCommand<object>(z => CopyZone(z), z => CanCopyZone);
            // The two paste commands differ only in the flag that decides whether header zones or
            // region zones are taken from the clipboard.
            PasteZoneCommand = new RelayCommand<object>(z => PasteZone(z, false), z => CanPasteZone);
            PasteZoneHeadCommand = new RelayCommand<object>(z => PasteZone(z, true), z => CanPasteZone);
            // Parameterless command. Its enabled state is refreshed explicitly through
            // RaiseCanExecuteChanged wherever the zones, the template, the page model or IsEnabled
            // change.
            ClearAllZonesCommand = new RelayCommand(ClearAllZones, CanClearAllZones);
            // Receives the raw SelectionChangedEventArgs from the view and has no can-execute
            // check.
            SelectZoneCommand = new RelayCommand<SelectionChangedEventArgs>(OnZoneSelected);
        }

        /// <summary>
        /// Asks for confirmation, then empties the header zones and region zones, drops the
        /// selected page model and forgets the deleted zones. Only an explicit true from the dialog
        /// proceeds; ShowDialog returns a nullable bool, so closing the dialog or answering no does
        /// nothing.
        /// </summary>
        private void ClearAllZones()
        {
            var msgw = new MessageWindow("Clear Zones", "This will remove all zones in the grid, are you sure?", true);
            var result = msgw.ShowDialog();

            if (result.HasValue && result.Value)
            {
                // Clearing HeadZones fires OnCollectionChanged, which marks the page dirty once
                // loading is over.
                HeadZones.Clear();
                if (Regions != null)
                {
                    // Region zones are cleared through the template that GetTemplateFull builds
                    // from Regions and the header list; with no template set up, this step is
                    // skipped.
                    var fullTemplate = GetTemplateFull();
                    if (fullTemplate != null)
                    {
                        fullTemplate.ClearZones();
                    }
                }
                // Setting null raises the property and refreshes the commands, but starts no
                // fetch.
                SelectedPageModel = null;
                DeletedZonesCollection.Clear();
                RaisePropertyChanged("IsZoneRegionChanged");
            }
        }

        /// <summary>
        /// The inverse of ArePageModelsEnabled while the view model is enabled. For example, with a
        /// template selected and no zones this is false; once a single region zone exists it
        /// becomes true. It is also true when no template is selected.
        /// </summary>
        private bool CanClearAllZones()
        {
            return IsEnabled && !ArePageModelsEnabled;
        }

        /// <summary>
        /// Expects the ListView itself and removes the first of its selected items from its
        /// ItemsSource, which must be an ObservableCollection of zones. With several zones
        /// selected, one call removes one zone, and the removal fires the dirty handlers attached
        /// to that collection.
        /// </summary>
        private void RemoveZone(object o)
        {
            ListView zoneList = o as ListView;
            if (zoneList.SelectedItems.Count > 0)
            {
                var list = (ObservableCollection<OxygenAdminZone>)zoneList.ItemsSource;
                list.Remove((OxygenAdminZone)zoneList.SelectedItems[0]);
            }
        }

        private bool CanRemoveZone
        {
            get
            {
                return IsEnabled;
            }
        }

        /// <summary>
        /// Requests the template list again. The callback adds only templates whose names are new
        /// and refreshes the FixedPropertiesValues of the selected template.
        /// </summary>
        public void RefreshTemplatesList()
        {
            InitializeTemplatesList();
        }
        /// <summary>
        /// Starts an asynchronous list request, passing the client as async state so
        /// OnOxygenTemplateListInitialized can finish the call and close the client. A failure
        /// while starting is wrapped in an ExceptionFault and rethrown as a BusinessException on
        /// the UI thread at ApplicationIdle, instead of propagating from here.
        /// </summary>
        private void InitializeTemplatesList()
        {
            Log.Info("ZonesToolViewModel - Begin OnOxygenTemplateListInitialized");
            try
            {
                // Each request gets a new task id, stored in the shared _currentTaskId field and
                // sent with the call.
                _currentTaskId = Guid.NewGuid();
                var client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                client.BeginGetOxygenListEntity(_currentTaskId, OnOxygenTemplateListInitialized, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                {
                    throw new BusinessException(new FaultException<ExceptionFault>(error));
                }), new ExceptionFault(ex));
            }
        }
        /// <summary>
        /// Runs on the callback thread of the async call, so it changes no bound collection
        /// directly: the service error, the list update and any exception are each queued to the
        /// dispatcher. The finally block logs and closes the client whatever the outcome.
        /// </summary>
        private void OnOxygenTemplateListInitialized(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = null;
            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;
                var result = client.EndGetOxygenListEntity(asyncResult);
                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // The selected template keeps its identity but takes the refreshed
                        // FixedPropertiesValues. If the refreshed list no longer holds its Id,
                        // it keeps the values it has.
                        if (SelectedTemplate != null)
                        {
                            var refreshed = result.Result.FirstOrDefault(t => t.Id == SelectedTemplate.Id);
                            if (refreshed != null) SelectedTemplate.FixedPropertiesValues = refreshed.FixedPropertiesValues;
                        }
                        // Adds each entity to the list for its type and to AllTemplates, skipping
                        // any entity whose Name is already present. For example, a result holding
                        // an existing "Home" template and a new "Search" one adds only "Search",
                        // and the old "Home" object stays. An entity with any other PageType goes
                        // only into AllTemplates.
                        foreach (var entity in result.Result)
                        {
                            switch (entity.PageType)
                            {
                                case MimeType.Html:
                                    if (!HtmlTemplates.Any(l => l.Name == entity.Name)) HtmlTemplates.Add(entity);
                                    break;

                                case MimeType.Json:
                                    if (!JsonTemplates.Any(l => l.Name == entity.Name)) JsonTemplates.Add(entity);
                                    break;

                                case MimeType.Rss:
                                    if (!RssTemplates.Any(l => l.Name == entity.Name)) RssTemplates.Add(entity);
                                    break;

                                case MimeType.Xml:
                                    if (!XmlTemplates.Any(l => l.Name == entity.Name)) XmlTemplates.Add(entity);
                                    break;

                                default:
                                    break;
                            }
                            if (!AllTemplates.Any(l => l.Name == entity.Name)) AllTemplates.Add(entity);
                        }
                        // Each list is rebuilt, sorted by Name, as a new collection, so references
                        // to the earlier collections no longer see updates; only the Templates
                        // property is raised for the new instances.
                        HtmlTemplates = new ObservableCollection<OxygenAdminTemplate>(HtmlTemplates.OrderBy(i => i.Name));
                        JsonTemplates = new ObservableCollection<OxygenAdminTemplate>(JsonTemplates.OrderBy(i => i.Name));
                        RssTemplates = new ObservableCollection<OxygenAdminTemplate>(RssTemplates.OrderBy(i => i.Name));
                        XmlTemplates = new ObservableCollection<OxygenAdminTemplate>(XmlTemplates.OrderBy(i => i.Name));
                        AllTemplates = new ObservableCollection<OxygenAdminTemplate>(AllTemplates.OrderBy(i => i.Name));
                        RaisePropertyChanged(TemplatesPropertyName, true);

                    }));
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while ending the call, including a failed cast of the async
                // state, is rethrown on the UI thread as a GuiException.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("ZonesToolViewModel - End OnOxygenTemplateListInitialized");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Uses the same start pattern as InitializeTemplatesList, here against the page model
        /// service.
        /// </summary>
        private void InitializePageModelsList()
        {
            Log.Info("ZonesToolViewModel - Begin InitializePageModelsList");
            try
            {
                _currentTaskId = Guid.NewGuid();
                var client = OxygenClientHelper<OxygenPageModelServiceClient>.GetClient();
                client.BeginGetOxygenListEntity(_currentTaskId, OnOxygenPageModelsListInitialized, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                {
                    throw new BusinessException(new FaultException<ExceptionFault>(error));
                }), new ExceptionFault(ex));
            }
        }
        /// <summary>
        /// Works like the template callback, except that page models are added in Name order
        /// straight into the existing collections, grouped by their template's page type, with no
        /// name check; every entity also goes into AllPageModels.
        /// </summary>
        private void OnOxygenPageModelsListInitialized(IAsyncResult asyncResult)
        {
            OxygenPageModelServiceClient client = null;
            try
            {
                client = (OxygenPageModelServiceClient)asyncResult.AsyncState;
                var result = client.EndGetOxygenListEntity(asyncResult);
                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (var entity in result.Result.OrderBy(pm => pm.Name))
                        {
                            // Reads the page type from entity.Template, so each page model in the
                            // result needs its template filled in; otherwise the catch below
                            // reports the failure.
                            switch (entity.Template.PageType)
                            {
                                case MimeType.Html:
                                    HtmlPageModels.Add(entity);
                                    break;
                                case MimeType.Json:
                                    JsonPageModels.Add(entity);
                                    break;
                                case MimeType.Rss:
                                    RssPageModels.Add(entity);
                                    break;
                                case MimeType.Xml:
                                    XmlPageModels.Add(entity);
                                    break;
                                default:
                                    break;
                            }
                            AllPageModels.Add(entity);
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("ZonesToolViewModel - End InitializePageModelsList");
                OxygenClientHelper<OxygenPageModelServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// The argument is ignored; the copy always comes from SelectedZones.
        /// </summary>
        private void CopyZone(object o)
        {
            CopieZone(SelectedZones);
        }

        /// <summary>
        /// Copies the zone references into a new collection before putting it on OxygenClipboard,
        /// so later changes to SelectedZones do not alter what was copied. PasteZone reads back
        /// exactly this collection type.
        /// </summary>
        private void CopieZone(IList items)
        {
            var zones = new ObservableCollection<OxygenAdminZone>();
            foreach (OxygenAdminZone zone in items)
            {
                zones.Add(zone);
            }
            OxygenClipboard.SetData(zones);
        }

        private bool CanCopyZone
        {
            get
            {
                return IsEnabled;
            }
        }

        /// <summary>
        /// Appends the clipboard zones to the list shown by the given ListView. Each pasted zone is
        /// a new object built with the copy constructor for its type, placed after the existing
        /// items, and given the cell name of the region bound to that list.
        /// </summary>
        private void PasteZone(object lview, bool pasteInHeader)
        {
            OxygenAdminZone zone;
            ListView zoneList = lview as ListView;
            var list = (ObservableCollection<OxygenAdminZone>)zoneList.ItemsSource;
            // Positions continue from the current item count. For example, with 3 zones shown and
            // 2 zones pasted, the new zones get positions 3 and 4.
            var position = zoneList.Items.Count;
            try
            {
                // Anything on the clipboard that is not an ObservableCollection of zones,
                // including nothing at all, becomes an empty sequence, and the paste does nothing.
                foreach (var zoneTo in OxygenClipboard.GetData() as ObservableCollection<OxygenAdminZone> ?? Enumerable.Empty<OxygenAdminZone>())
                {
                    // A header paste takes only zones whose ExternalZone is a head zone, and a
                    // region paste takes only the others. If a mix of both kinds was copied,
                    // pasting into the header keeps only the head zones.
                    var pasteZone = pasteInHeader && zoneTo.ExternalZone.IsHead || !pasteInHeader && !zoneTo.ExternalZone.IsHead;
                    if (zoneTo != null && pasteZone)
                    {
                        // Dual zones are tested first so that the copy keeps their derived type.
                        if (zoneTo is OxygenAdminDualZone)
                        {
                            zone = new OxygenAdminDualZone((OxygenAdminDualZone)zoneTo);
                        }
                        else
                        {
                            zone = new OxygenAdminZone(zoneTo);
                        }

                        zone.Position = position;
                        // Region lists are bound to a TemplateRegion, whose Name becomes the
                        // zone's cell; any other data context leaves CellName as the copy
                        // constructor set it.
                        var tr = zoneList.DataContext as TemplateRegion;
                        if (tr != null)
                        {
                            zone.CellName = tr.Name;
                        }
                        list.Add(zone);
                        IsDirty = true;
                        position++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows it, so it still reaches the caller of the command.
                Log.Error("Cannot paste zone : ", ex);
                throw;
            }
        }

        private bool CanPasteZone
        {
            get
            {
                return IsEnabled;
            }
        }

        /// <summary>
        /// Keeps SelectedZones in step with selections in lists named AListView, and ignores events
        /// from other sources. When a click both adds and removes items, the added items replace
        /// the whole selection. When items are only added and Ctrl is not held, zones from other
        /// cells are dropped, which keeps the selection within one cell. For example, with zones
        /// from cells A and B selected, adding a zone in A without Ctrl leaves only the A zones.
        /// </summary>
        private void OnZoneSelected(SelectionChangedEventArgs e)
        {
            try
            {
                var list = e.OriginalSource as ListView;

                if (list != null && list.Name == "AListView")
                {
                    if (e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
                    {
                        SelectedZones.Clear();
                        foreach (OxygenAdminZone zone in e.AddedItems)
                        {
                            SelectedZones.Add(zone);
                        }
                    }
                    else if (e.AddedItems.Count > 0 && (Keyboard.Modifiers & ModifierKeys.Control) == 0)
                    {
                        var cell = ((OxygenAdminZone)e.AddedItems[0]).CellName;
                        foreach (var zn in SelectedZones.Where(z => z.CellName != cell).ToList())
                        {
                            SelectedZones.Remove(zn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box from the UI thread instead of being rethrown.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowError(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Fetches the full page model by Id and, on success, passes it to MatchRegions at Normal
        /// priority, which runs ahead of ApplicationIdle work. Errors follow the same dispatcher
        /// rethrow pattern as the list loads.
        /// </summary>
        private void GetPageModel(OxygenAdminPageModel pageModel)
        {
            Log.Info("ZonesToolViewModel - begin Get PageModel {0}", pageModel.Id);

            var client = OxygenClientHelper<OxygenPageModelServiceClient>.GetClient();
            _currentTaskId = Guid.NewGuid();
            var parameters = new GetEntityParameters(pageModel.Id, false);
            client.BeginGetOxygenEntity(parameters, _currentTaskId, ar =>
            {
                OxygenPageModelServiceClient cli = null;
                try
                {
                    cli = (OxygenPageModelServiceClient)ar.AsyncState;
                    var result = cli.EndGetOxygenEntity(ar);
                    if (result.Error != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                        {
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }), result.Error);
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            MatchRegions(result.Result);
                        }));
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }), ex);
                }
                finally
                {
                    Log.Info("ZonesToolViewModel - end Get PageModel");
                    OxygenClientHelper<OxygenPageModelServiceClient>.CloseClient(cli);
                }
            }, client);
        }

        /// <summary>
        /// A template that already carries its MainRegion is shown directly, with no zones copied
        /// from the previous layout. Otherwise the full template is fetched by Id, and ResetRegions
        /// is told to copy zones from _oldSelectedTemplate.
        /// </summary>
        private void GetRegions(OxygenAdminTemplate value)
        {
            if (value.MainRegion != null)
            {
                ResetRegions(value, false);
                return;
            }

            Log.Info("ZonesToolViewModel - begin GetOxygenEntity for template {0}", value.Id);

            var client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
            _currentTaskId = Guid.NewGuid();
            var parameters = new GetEntityParameters(value.Id, false);
            client.BeginGetOxygenEntity(parameters, _currentTaskId, ar =>
            {
                OxygenTemplateServiceClient cli = null;
                try
                {
                    cli = (OxygenTemplateServiceClient)ar.AsyncState;
                    var result = cli.EndGetOxygenEntity(ar);
                    if (result.Error != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                        {
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }), result.Error);
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            ResetRegions(result.Result, true);
                        }));
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }), ex);
                }
                finally
                {
                    Log.Info("ZonesToolViewModel - end GetOxygenEntity");
                    OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(cli);
                }
            }, client);
        }

        /// <summary>
        /// Replaces Regions and HeadZones with the layout of the given template. When copying is
        /// requested and an old layout exists, its header and region zones are first copied into
        /// the new template, and the zones reported by GetDeletedZones are stored. It does nothing
        /// when the template's MainRegion is null, and it ends by clearing Init, so changes after
        /// the first load count as edits.
        /// </summary>
        private void ResetRegions(OxygenAdminTemplate NewTemplateWithRegion, bool copyZoneFromOldTemplate)
        {
            Log.Info("ZonesToolViewModel - begin ResetRegions for template {0}", NewTemplateWithRegion.Id);

            try
            {
                if (NewTemplateWithRegion != null && NewTemplateWithRegion.MainRegion != null)
                {
                    // The old region tree is dropped before the widths of the new tree are
                    // computed.
                    Regions.Clear();

                    //
                    // calculate the width in the new template
                    //
                    NewTemplateWithRegion.MainRegion.ComputeGUIWidth();

                    // Relies on _oldSelectedTemplate.MainRegion, which GetTemplateFull took from
                    // Regions before the switch. The deleted-zone list is rebuilt from scratch
                    // rather than appended to.
                    if (copyZoneFromOldTemplate && _oldSelectedTemplate != null)
                    {
                        NewTemplateWithRegion.CopyZones(_oldSelectedTemplate.HeaderZones, _oldSelectedTemplate.MainRegion.SubRegions);
                        DeletedZonesCollection.Clear();
                        DeletedZonesCollection.AddRange(NewTemplateWithRegion.GetDeletedZones(_oldSelectedTemplate));
                        RaisePropertyChanged("IsZoneRegionChanged");
                    }
                    // Regions holds a single entry, the main region; GetTemplateFull reads it back
                    // with FirstOrDefault.
                    Regions.Add(NewTemplateWithRegion.MainRegion);

                    // Refilling HeadZones fires OnCollectionChanged for each change. While Init is
                    // still true, as on the first selection, none of these changes marks the page
                    // dirty. On a later switch Init is already false, so the carried-over header
                    // zones do mark it dirty.
                    HeadZones.Clear();

                    foreach (var zone in NewTemplateWithRegion.HeaderZones)
                    {
                        HeadZones.Add(zone);
                    }
                    // Handlers are attached to the terminal zone lists of the new tree only after
                    // that tree is in Regions.
                    InitCollectionChanged(Regions[0].SubRegions);

                    RaisePropertyChanged("ArePageModelsEnabled", true);
                    ClearAllZonesCommand.RaiseCanExecuteChanged();
                    Init = false;
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("ZonesToolViewModel - end ResetRegions");
            }
        }

        /// <summary>
        /// Merges a page model's layout into the current one. The current template is rebuilt from
        /// the screen, the page model template's header and region zones are copied into it, and
        /// the deleted zones are recorded against that template; ResetRegions then shows the result
        /// without copying a second time.
        /// </summary>
        private void MatchRegions(OxygenAdminPageModel PageModel)
        {
            Log.Info("ZonesToolViewModel - begin MatchRegions for PageModel {0}", PageModel.Id);

            try
            {
                // This is null when no template has been set up; the next call then throws, and
                // the catch rethrows the error on the UI thread as a GuiException.
                var NewTemplateWithRegion = GetTemplateFull();
                // Copy zones
                NewTemplateWithRegion.CopyZones(PageModel.Template.HeaderZones, PageModel.Template.MainRegion.SubRegions);
                DeletedZonesCollection.Clear();
                DeletedZonesCollection.AddRange(NewTemplateWithRegion.GetDeletedZones(PageModel.Template));
                RaisePropertyChanged("IsZoneRegionChanged");

                ResetRegions(NewTemplateWithRegion, false);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("ZonesToolViewModel - end MatchRegions");
            }
        }

        /// <summary>
        /// Builds a new template from the metadata of _selectedTemplateFull plus the current
        /// layout: a new list of the zones in HeadZones, and the first entry of Regions as its
        /// MainRegion. It returns null until a template has been set through the SelectedTemplate
        /// setter or Reset. Because ToList makes a new list, _oldSelectedTemplate keeps the header
        /// list as it was at the moment of the switch.
        /// </summary>
        public OxygenAdminTemplate GetTemplateFull()//from regions
        {
            if (_selectedTemplateFull != null)
            {
                var fullTemplate = new OxygenAdminTemplate(_selectedTemplateFull.ModificationInfo)
                {
                    ChangeLog = _selectedTemplateFull.ChangeLog,
                    Description = _selectedTemplateFull.Description,
                    Id = _selectedTemplateFull.Id,
                    HeaderZones = HeadZones.ToList(),
                    MainRegion = Regions.FirstOrDefault(),
                    Name = _selectedTemplateFull.Name,
                    PageType = _selectedTemplateFull.PageType,
                    Version = _selectedTemplateFull.Version
                };
                return fullTemplate;
            }
            return null;
        }
    }
}
