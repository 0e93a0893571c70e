/*
 * Backs the editing window for one property entity, which is either a domain property tied to a
 * property definition or a zone property tied to an external zone's property definition. Loading
 * an entity runs through OnOxygenEntityChanged on the dispatcher with _IsInit raised: it fills the
 * domain and context sub-view-models, selects the stored definition, and requests the definitions
 * available for the entity's domains. Later edits to domains or context mark the entity dirty, and
 * in edit mode they reload that definition list after a debounce. Saving copies the on-screen
 * choices into OxygenEntity in BeforeSaveEntity. Publishing either saves first and then publishes
 * from AfterSaveEntity through _IsPublishing, or publishes directly. Each WCF callback here takes
 * its client from the async state, closes it in a finally block, and rethrows errors on the
 * dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.viewmodel.publication;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.oxygen.windows;
using System.ServiceModel;
using com.dranelio.url.v6;
using com.dranelio.toolkit.wpf.exception;

namespace com.dranelio.oxygen.viewmodel
{
	public class PropertyViewModel : BaseOxygenEntityViewModel<OxygenAdminProperty, OxygenPropertyServiceClient>
	{
		#region Fields

		/// <summary>
		/// Context given to a pasted entity in OnOxygenEntityChanged while IsPastingEntity is true.
		/// </summary>
		public Context ContextAfterPaste;

		/// <summary>
		/// Domain added to a pasted entity in OnOxygenEntityChanged, unless a domain with the same
		/// Id is already in its list.
		/// </summary>
		public OxygenAdminDomain DomainAfterPaste;

		/// <summary>
		/// True while a loaded entity is being applied. While it is set, SelectedProperty does not
		/// write into OxygenEntity and collection changes do not set IsDirty.
		/// </summary>
		private bool _IsInit;

		/// <summary>
		/// Set by PublishProperty when a save must come before publishing. BeforeSaveEntity clears
		/// it and restores it only if validation passes, and AfterSaveEntity then publishes.
		/// </summary>
		internal bool _IsPublishing;

		/// <summary>
		/// Dual zone remembered by GoDualCommand while its DynamicZone is shown, so the command can
		/// switch back to it.
		/// </summary>
		private ExternalDualZone dualZonebackup;

		#endregion Fields

		#region Constructor
		public PropertyViewModel()
		{
			Log.Info("PropertyViewModel - Begin Constructor");
			try
			{
				// Every collection and sub-view-model is created before anything can raise change
				// events, because the handlers attached below read them.
				ChangeLogs = new ObservableCollection<ChangeLogVM>();
				EntityDomainsVM = new EntityDomainsViewModel();
				// Domain edits go to OnDomainCollectionChanged, which can also reload definitions.
				// Context edits only mark the entity dirty.
				EntityDomainsVM.DomainsVMCollection.CollectionChanged += OnDomainCollectionChanged;
				ContextVM = new ContextViewModel();
				ContextVM.ContextCollection.CollectionChanged += OnCollectionChanged;
				// Assigning through the setter creates cvs. PropertiesCollectionView reads
				// cvs.View, so it needs this assignment first.
				PropertiesCollection = new ObservableCollection<CountablePropertyDefinitionVM>();
				ZoneProperties = new ObservableCollection<ExternalZonePropertyDefinition>();
				FillExternalSharedZoneProperties();
				OxygenEntity = new OxygenAdminProperty(OxygenApplication.Current.AppClient.CurrentUserDate);
				OxygenEntity.PropertyDefinition = new OxygenAdminPropertyDefinition(OxygenApplication.Current.AppClient.CurrentUserDate);
				InitializeCommands();
				// A new entity starts as a domain property; IsDomainProperty starts true, and the
				// two are set again together when an entity loads.
				IsZoneProperty = false;
				// Setup above does not count as a user change.
				IsDirty = false;
			}
			catch (Exception ex)
			{
				// The error box is queued at ApplicationIdle, so it shows once the window has
				// finished loading and does not interrupt construction.
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(ex.Message); }));
			}
			finally
			{
				Log.Info("PropertyViewModel - End Constructor");
			}
		}
		
		#endregion

		#region Publics

		#region IsEditingProperty

		public bool IsEditingProperty
		{
			// An Id of -1 marks an entity not yet saved; new and pasted entities carry it.
			get { return OxygenEntity.Id != -1; }
		}
		#endregion IsEditingProperty
		
		#region ContextVM

		public ContextViewModel ContextVM { get; private set; }
		
		#endregion ContextVM

		#region EntityDomainsVM

		public const string EntityDomainsVMPropertyName = "EntityDomainsVM";

		private EntityDomainsViewModel _entityDomainsVM;

		public EntityDomainsViewModel EntityDomainsVM
		{
			get
			{
				return _entityDomainsVM;
			}

			set
			{
				if (_entityDomainsVM == value)
				{
					return;
				}

				_entityDomainsVM = value;
				RaisePropertyChanged(EntityDomainsVMPropertyName);
			}
		}

		#endregion EntityDomainsVM

		#region CreateMode

		/// <summary>
		/// The <see cref="EditDomainAndProperty" /> property's name.
		/// </summary>
		public const string CreateModePropertyName = "EditDomainAndProperty";

		private EditMode _editDomainAndProperty;

		public EditMode EditDomainAndProperty
		{
			get
			{
				return _editDomainAndProperty;
			}

			set
			{
				if (_editDomainAndProperty == value)
				{
					return;
				}

				_editDomainAndProperty = value;
				// CreateModePropertyName holds "EditDomainAndProperty". The two derived properties
				// that depend on the mode are raised with it.
				RaisePropertyChanged(CreateModePropertyName, true);
				RaisePropertyChanged(IsInCreationModePropertyName, true);
				RaisePropertyChanged("CanChangeZonePropertyScope", true);
			}
		}

		#endregion
		
		#region IsInCreationMode

		public const string IsInCreationModePropertyName = "IsInCreationMode";

		public bool IsInCreationMode
		{
			get
			{
				return EditDomainAndProperty == EditMode.DomainAndProperty;
			}
		}

		#endregion IsInCreationMode

		#region IsZoneProperty

		public const string IsZonePropertyPropertyName = "IsZoneProperty";

		private bool _isZoneProperty;

		public bool IsZoneProperty
		{
			get
			{
				return _isZoneProperty;
			}

			set
			{
				_isZoneProperty = value;
				RaisePropertyChanged(IsZonePropertyPropertyName);
			}
		}

		#endregion

		#region IsDomainProperty

		public const string IsDomainPropertyPropertyName = "IsDomainProperty";

		/// <summary>
		/// Starts true, so a new entity is treated as a domain property until a loaded entity says
		/// otherwise.
		/// </summary>
		private bool _isDomainProperty = true;

		public bool IsDomainProperty
		{
			get
			{
				return _isDomainProperty;
			}

			set
			{
				_isDomainProperty = value;
				RaisePropertyChanged(IsDomainPropertyPropertyName);
			}
		}

		#endregion

		#region PropertyType

		public const string PropertyTypePropertyName = "PropertyType";

		public string PropertyType
		{
			get
			{
				if (SelectedProperty != null)
				{
					return SelectedProperty.PropertyType;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion PropertyType

		#region PropertyName

		public const string PropertyNamePropertyName = "PropertyName";

		public string PropertyName
		{
			get
			{
				if (SelectedProperty != null)
				{
					return SelectedProperty.Name;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion PropertyName

		#region PropertyValue

		public const string PropertyValuePropertyName = "PropertyValue";

		/// <summary>
		/// Reads and writes OxygenEntity.Value directly. BeforeSaveEntity turns a null value into
		/// an empty string.
		/// </summary>
		public string PropertyValue
		{
			get
			{
				return OxygenEntity.Value;
			}

			set
			{
				if (OxygenEntity.Value == value)
				{
					return;
				}

				OxygenEntity.Value = value;
				RaisePropertyChanged(PropertyValuePropertyName);
			}
		}

		#endregion //PropertyValue

		#region PropertyDescription

		public string PropertyDescription
		{
			get
			{
				if (SelectedProperty != null)
				{
					return SelectedProperty.Description;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion PropertyDescription

		#region SelectedProperty

		public const string SelectedPropertyPropertyName = "SelectedProperty";

		private CountablePropertyDefinitionVM _selectedProperty;

		public CountablePropertyDefinitionVM SelectedProperty
		{
			get
			{
				return _selectedProperty;
			}

			set
			{
				if (_selectedProperty == value)
				{
					return;
				}

				_selectedProperty = value;

				// During load the entity already holds its definition and value, so the selection
				// only updates the UI.
				if (!_IsInit)
				{
					if (_selectedProperty != null)
					{
						OxygenEntity.PropertyDefinition = _selectedProperty.PropDef;

						// A definition's default value fills the field only while it is empty. A
						// value the user typed survives a change of definition.
						if (string.IsNullOrEmpty(PropertyValue))
						{
							PropertyValue = _selectedProperty.Value;
						}
					}
					else
					{
						// Clearing the selection outside load also clears the entity's definition.
						// BeforeSaveEntity then rejects the save for a domain property.
						OxygenEntity.PropertyDefinition = null;
					}
				}

				RaisePropertyChanged(SelectedPropertyPropertyName);
				RaisePropertyChanged(PropertyNamePropertyName, true);
				RaisePropertyChanged(PropertyTypePropertyName, true);
				RaisePropertyChanged("PropertyDescription", true);
			}
		}

		#endregion //SelectedProperty

		#region PropertiesCollection

		public const string PropertiesCollectionPropertyName = "PropertiesCollection";

		private ObservableCollection<CountablePropertyDefinitionVM> _propertiesCollection;

		/// <summary>
		/// Private because the UI binds to PropertiesCollectionView. Items are replaced in place by
		/// Clear/Add, so this setter normally runs only once, from the constructor.
		/// </summary>
		private ObservableCollection<CountablePropertyDefinitionVM> PropertiesCollection
		{
			get
			{
				return _propertiesCollection;
			}

			set
			{
				if (_propertiesCollection == value)
				{
					return;
				}

				// The CollectionViewSource is created lazily here, the only place cvs is assigned.
				if (cvs == null)
				{
					cvs = new CollectionViewSource();
				}
				
				_propertiesCollection = value;
				cvs.Source = _propertiesCollection;

				PropertiesCollectionView.Refresh();
				RaisePropertyChanged(PropertiesCollectionPropertyName);
			}
		}

		#endregion PropertiesCollection

		#region PropertiesCollectionView

		private CollectionViewSource cvs;

		public ICollectionView PropertiesCollectionView
		{
			get
			{
				// Throws if read before PropertiesCollection has been assigned once, because cvs
				// is still null then.
				return cvs.View;
			}
		}

		#endregion PropertiesCollectionView
		
		#endregion

		#region Internal
			#region ExternalZone

		private ExternalZone _externalZone;

		private ExternalDualZone _externalDualZone;

		/// <summary>
		/// False only during a GoDualCommand switch, so that the switch keeps dualZonebackup
		/// instead of clearing it.
		/// </summary>
		private bool _cleanDualZoneBackup = true;

		public ExternalZone ExternalZone
		{

			get
			{
				return _externalZone;
			}

			set
			{
				if (_externalZone != value)
				{
					_externalZone = value;
					// Null when the zone is not a dual zone; GoDualCommand tests this to decide
					// which way to switch.
					_externalDualZone = value as ExternalDualZone;

					// Any zone change made outside GoDualCommand drops the remembered dual zone.
					// The flag is set back to true at once, so only one assignment is exempted.
					if (_cleanDualZoneBackup)
					{
						dualZonebackup = null;
					}
					_cleanDualZoneBackup = true;

					// Without a zone, a property cannot be limited to one zone.
					if (value == null)
					{
						OnlyForThisZone = false;
					}

					RaisePropertyChanged("ExternalZone");
					RaisePropertyChanged("CanChangeZonePropertyScope", true);
					ClearZoneCommand.RaiseCanExecuteChanged();
					GoDualCommand.RaiseCanExecuteChanged();

					// The list depends on the zone, so it is rebuilt after every change.
					ResetZonePropertyCollection();
				}
			} 
		}
					#endregion

		#region ZoneProperties

		/// <summary>
		/// Shared zone property definitions returned by OnExternalSharedZonePropertiesInitialized.
		/// They are listed only while no zone is chosen.
		/// </summary>
		private ExternalZonePropertyDefinition[] _sharedZoneProperties;

		public ObservableCollection<ExternalZonePropertyDefinition> ZoneProperties { get; private set; }

		/// <summary>
		/// Rebuilds ZoneProperties in place, keeping only definitions whose DisplayOption is None.
		/// With no zone it lists the cached shared definitions. With a zone it lists that zone's
		/// shared definitions first, then its own.
		/// </summary>
		private void ResetZonePropertyCollection()
		{
			Log.Info("PropertyViewModel - Begin ResetZonePropertyCollection");

			if (ZoneProperties == null)
			{
				ZoneProperties = new ObservableCollection<ExternalZonePropertyDefinition>();
			}

			ZoneProperties.Clear();

			if (ExternalZone == null)
			{
				if (_sharedZoneProperties != null)
				{
					foreach (var sharedprop in _sharedZoneProperties)
					{
						if (sharedprop.DisplayOption == PropertyDisplayOption.None)
						{
							ZoneProperties.Add(sharedprop);
						}
					}
				}
			}
			else
			{
				// Two passes over the same list put shared entries ahead of zone-specific ones.
				// Example: [A own, B shared] becomes [B, A].
				foreach (var shared in ExternalZone.Properties)
				{
					if (shared.IsShared && shared.DisplayOption == PropertyDisplayOption.None)
					{
						ZoneProperties.Add(shared);
					}
				}

				foreach (var normal in ExternalZone.Properties)
				{
					if (!normal.IsShared && normal.DisplayOption == PropertyDisplayOption.None)
					{
						ZoneProperties.Add(normal);
					}
				}
			}

			// Points the selection at the same-Id object in the rebuilt list, or at null if it is
			// gone. Null also turns OnlyForThisZone off through the SelectedZoneProperty setter.
			if (SelectedZoneProperty != null)
			{
				SelectedZoneProperty = ZoneProperties.FirstOrDefault(d => d.Id == SelectedZoneProperty.Id);
			}

			Log.Info("PropertyViewModel - End ResetZonePropertyCollection");
		}

		#endregion
		#region Shared properties
		#region SelectedZoneProperty

		private ExternalZonePropertyDefinition _selectedZoneProperty;

		public ExternalZonePropertyDefinition SelectedZoneProperty
		{
			get
			{
				return _selectedZoneProperty;
			}

			set
			{
				if (_selectedZoneProperty != value)
				{
					_selectedZoneProperty = value;

					RaisePropertyChanged("SelectedZoneProperty");
					RaisePropertyChanged("SelectedZonePropertyName");
					RaisePropertyChanged("SelectedZonePropertyType");

					// A zone-specific definition always belongs to one zone. A shared definition
					// leaves the current OnlyForThisZone choice as it is.
					if (value != null && !value.IsShared)
					{
						OnlyForThisZone = true;
					}

					if (value == null)
					{
						OnlyForThisZone = false;
					}

					RaisePropertyChanged("CanChangeZonePropertyScope", true);
				}
			}
		}
		#endregion SelectedZoneProperty

		#region SelectedZonePropertyName

		public string SelectedZonePropertyName
		{
			get
			{
				if (SelectedZoneProperty == null)
				{
					return string.Empty;
				}

				return SelectedZoneProperty.Name;
			}
		}

		#endregion SelectedZonePropertyName

		#region SelectedZonePropertyType

		public string SelectedZonePropertyType
		{
			get
			{
				if (SelectedZoneProperty == null)
				{
					return string.Empty;
				}

				return SelectedZoneProperty.PropertyType;
			}
		}
		#endregion SelectedZonePropertyType
		#endregion IsShared properties

		#region ZonePropertyValue

		private string _zonePropertyValue;
		
		public string ZonePropertyValue
		{
			get
			{
				return _zonePropertyValue;
			}

			set
			{
				if (_zonePropertyValue == value)
				{
					return;
				}

				_zonePropertyValue = value;
				RaisePropertyChanged("ZonePropertyValue");
			}
		}

		#endregion ZonePropertyValue
		#region OnlyForThisZone
		
		private bool _onlyForThisZone;
		
		public bool OnlyForThisZone
		{
			get
			{
				return _onlyForThisZone;
			}

			set
			{
				if (_onlyForThisZone != value)
				{
					_onlyForThisZone = value;
					RaisePropertyChanged("OnlyForThisZone");
				}
			}
		}
		#endregion OnlyForThisZone
		
		#region CanChangeZonePropertyScope

		public bool CanChangeZonePropertyScope
		{
			get
			{
				// Only a shared definition, seen through a chosen zone while editing, can be
				// switched between all zones and this zone alone.
				return ExternalZone != null && SelectedZoneProperty != null && SelectedZoneProperty.IsShared && EditDomainAndProperty != EditMode.None  ;
			}
		}

		#endregion CanChangeZonePropertyScope

		#region ChangeLogs

		public ObservableCollection<ChangeLogVM> ChangeLogs { get; private set; }


		#endregion ChangeLog
		
		#region Version
		public string Version
		{
			get
			{
				if (OxygenEntity.Version != null)
				{
					// Version is nullable; an unsaved or pasted entity has none and shows an empty
					// string.
					return OxygenEntity.Version.Value.ToString();
				}
				else
				{
					return string.Empty;
				}
			}
		}

		#endregion Version

		#endregion

		#region Privates
		#region Predicates
		#endregion
		#region Commands

		#region ClearZoneCommand

		/// <summary>
		/// Gets the ClearZoneCommand.
		/// </summary>
		public RelayCommand ClearZoneCommand { get; set; }

		#endregion ClearZoneCommand

		#region GoDualCommand

		/// <summary>
		/// Gets the GoDualCommand.
		/// </summary>
		public RelayCommand GoDualCommand { get; set; }

		#endregion GoDualCommand 

		protected override void InitializeCommands()
		{
			base.InitializeCommands();

			// Clearing the zone also turns off OnlyForThisZone and rebuilds the list from the
			// shared definitions, through the ExternalZone setter.
			ClearZoneCommand = new RelayCommand(() =>
			{
				ExternalZone = null;
			}
				,  () => ExternalZone != null);

			// Toggles between a dual zone and its DynamicZone. From dual zone D it stores D in
			// dualZonebackup and shows D.DynamicZone, which is not a dual zone. The next run finds
			// no dual zone, restores D, and the setter then clears the backup.
			GoDualCommand = new RelayCommand(() =>
			{
				if (_externalDualZone != null)
				{
					_cleanDualZoneBackup = false;
					dualZonebackup = _externalDualZone;
					ExternalZone = dualZonebackup.DynamicZone;					
				}
				else
				{
					ExternalZone = dualZonebackup;
					_cleanDualZoneBackup = true;
				}

			}, () => _externalDualZone != null || dualZonebackup != null);

			
		}

		#endregion //Commands
		#region Publish
		
		protected override void PublishEntity()
		{
			PublishProperty(OxygenEntity);
		}

		/// <summary>
		/// Asks for confirmation. A dirty entity is saved first and published from AfterSaveEntity;
		/// a clean one is published at once.
		/// </summary>
		public void PublishProperty(OxygenAdminProperty property)
		{
			try
			{
				if (MsgBoxService.AskForConfirmation("Publish a property", "This property will be published.", "Do you want to continue ?"))
				{
					// Records whether a save must come before publishing. BeforeSaveEntity and
					// HandleErrorsOnSave can cancel it.
					_IsPublishing = IsDirty;

					if (IsDirty)
					{
						SaveEntity(true, false);
					}
					else
					{
						publishThisProperty(property);
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is thrown again on the dispatcher thread, so it surfaces through
				// the UI's exception handling instead of being lost here.
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
				{
					throw new BusinessException(new FaultException<ExceptionFault>(error));
				}), new ExceptionFault(ex));
			}
		}

		private void publishThisProperty(OxygenAdminProperty property)
		{
			Log.Info("PropertyViewModel - begin publishThisProperty id {0}", property.Id);

			try
			{
				var client = OxygenClientHelper<OxygenPropertyServiceClient>.GetClient();
				var parameter = new PublishPropertyParameters(property, OxygenApplication.Current.AppClient.CurrentUserDate);

				// The client goes in as async state so that OnPublishPropertyInitialized can end
				// the call and close it.
				client.BeginPublishProperty(parameter, _currentTaskId, OnPublishPropertyInitialized, client);
				
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
					new Action<Exception>((error) =>
					{
						throw new GuiException(error);
					}), ex);
			}
		}

		private void OnPublishPropertyInitialized(IAsyncResult asyncResult)
		{
			OxygenPropertyServiceClient closableClient = null;

			try
			{
				closableClient = (OxygenPropertyServiceClient)asyncResult.AsyncState;

				// The service reports a business failure through result.Error rather than by
				// throwing.
				AsyncWcfResult<AdminUserDate> result = closableClient.EndPublishProperty(asyncResult);

				if (result.Error != null)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<ExceptionFault>((error) =>
						{
							throw new BusinessException(new FaultException<ExceptionFault>(error));
						}), result.Error);
				}
				else
				{
					_dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action( () =>
					{
						MsgBoxService.ShowWarning("Your property has been published.");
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
				Log.Info("Propertyviewmodel - end PublishProperty");
				// Runs whether or not the call failed, so the client is closed on every path
				// through this callback.
				OxygenClientHelper<OxygenPropertyServiceClient>.CloseClient(closableClient);
			}
		}

		#endregion Publish

		protected override bool CanPublishEntity()
		{
			return base.CanPublishEntity();
		}

		protected override bool CanShowProdDevEntity()
		{
			// Production/development views need a saved entity that carries publication info.
			return OxygenEntity.Id != -1 && (OxygenEntity.PublicationInfo != null);
		}
		
		private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (!_IsInit)
			{
				IsDirty = true;
			}
		}

		private void SynchronizePropertiesCollectionSelectedItem(bool resetSelectedItemIfNotFound)
		{
			if (SelectedProperty == null)
			{
				return;
			}
			
			SelectThisItemInPropertiesCollection(SelectedProperty.PropDef, resetSelectedItemIfNotFound);
		}

		/// <summary>
		/// Selects the list item whose Id matches propDef. When none matches, it either clears the
		/// selection or wraps propDef in a new view-model, so a stored definition still shows when
		/// it is absent from the list.
		/// </summary>
		private void SelectThisItemInPropertiesCollection(OxygenAdminPropertyDefinition propDef, bool resetSelectedItemIfNotFound)
		{
			try
			{
				if (propDef == null)
				{
					return;
				}

				foreach (CountablePropertyDefinitionVM pvm in PropertiesCollection)
				{
					if (pvm.Id == propDef.Id)
					{
						SelectedProperty = pvm;
						return;
					}
				}

				// After a domain change the selection is dropped when its definition is no longer
				// offered. During load, the stored definition is kept by wrapping it instead.
				if (resetSelectedItemIfNotFound)
				{
					SelectedProperty = null;
				}
				else
				{
					SelectedProperty = new CountablePropertyDefinitionVM(propDef);
				}
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(ex.Message); }));
			}
		}

		protected override void OnOxygenEntityChanged()
		{
			base.OnOxygenEntityChanged();

			// The whole load is queued at ApplicationIdle, so it runs after pending UI work.
			// _IsInit brackets it inside that queued action.
			_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action( () =>
			{


			Log.Info("Propertyviewmodel - begin OnOxygenEntityChanged");
			// Suppresses dirty marking and entity writes while the view-models are refilled below.
			_IsInit = true;
			PropertiesCollection.Clear();
			ChangeLogs.Clear();

			if (OxygenEntity.ChangeLogs != null)
			{
				foreach (ChangeLog log in OxygenEntity.ChangeLogs)
				{
					ChangeLogs.Add(new ChangeLogVM(log));
				}
			}

			if (OxygenEntity != null)
			{
				if (IsPastingEntity)
				{
					// A pasted entity becomes a new unsaved entity in the target context, without
					// the source's version.
					OxygenEntity.Id = -1;
					OxygenEntity.Context = ContextAfterPaste;
					OxygenEntity.Version = null;

					// Adds the target domain only when no domain with its Id is present, so the
					// list never holds it twice.
					if (OxygenEntity.Domains.All(d => d.Id != DomainAfterPaste.Id)) // If the Domain doesn't exists yet
					{
						OxygenEntity.Domains.Add(DomainAfterPaste);
					}

					WindowManager.AfterPaste(this);
				}

				// New entities have nothing to load into the domain and context view-models; saved
				// and pasted entities do.
				if (OxygenEntity.Id != -1 || IsPastingEntity)
				{
					InitializeDatas(OxygenEntity);
				}

				if (OxygenEntity.Domains != null && OxygenEntity.Domains.Count > 0)
				{
					
					// Restores the editor only for an entity that has at least one domain and a
					// definition of either kind.
					if (OxygenEntity.PropertyDefinition != null || OxygenEntity.ZonePropertyDefinition != null)
					{
						IsDomainProperty = OxygenEntity.IsDomainProperty;
						IsZoneProperty = !OxygenEntity.IsDomainProperty;

						if (OxygenEntity.IsDomainProperty)
						{
							SelectThisItemInPropertiesCollection(OxygenEntity.PropertyDefinition, false);
						}
						else
						{
							// A shared definition is matched by Id in the loaded list, falling
							// back to the entity's own object. OnlyForThisZone is true when its
							// key names a specific zone.
							if (OxygenEntity.ZonePropertyDefinition.IsShared)
							{
								if (ZoneProperties != null && ZoneProperties.Count > 0 )
								{
									SelectedZoneProperty = ZoneProperties.FirstOrDefault(p => p.Id == OxygenEntity.ZonePropertyDefinition.Id);
								}
								else
								{
									SelectedZoneProperty = OxygenEntity.ZonePropertyDefinition;
								}
								OnlyForThisZone = !OxygenEntity.ZonePropertyDefinition.ZoneKey.IsShared;
							}

							// A zone-bound key also restores the zone. The ExternalZone setter
							// rebuilds ZoneProperties and points the selection at the same-Id item
							// there.
							if (!OxygenEntity.ZonePropertyDefinition.ZoneKey.IsShared)
							{
								SelectedZoneProperty = OxygenEntity.ZonePropertyDefinition;
								ExternalZone = new ViewModelLocator().ExternalZoneVM.GetZone(OxygenEntity.ZonePropertyDefinition.ZoneKey);
							}
							ZonePropertyValue = OxygenEntity.Value;
						}
					
						EditDomainAndProperty = EditMode.None;
					}
				}

				// A pasted entity is unsaved, so it starts dirty; a loaded one starts clean.
				IsDirty = IsPastingEntity;
			}

			RaisePropertyChanged(SelectedPropertyPropertyName);
			RaisePropertyChanged(PropertyTypePropertyName);
			RaisePropertyChanged(PropertyNamePropertyName);
			RaisePropertyChanged(PropertyValuePropertyName);
			RaisePropertyChanged("IsEditingProperty");
			RaisePropertyChanged("Version");

			ShowProdDevCommand.RaiseCanExecuteChanged();

			IsDirty = IsPastingEntity;
			
			// Runs while _IsInit is still true. UpdateProperties records that value, so its
			// callback treats the reply as part of the load.
			UpdateProperties();

			_IsInit = false;

				Log.Info("Propertyviewmodel - end OnOxygenEntityChanged");
			}));
		}

		protected override void NewEntity()
		{
			WindowManager.OpenNewEntityWindow(OxygenDataType.Property, -1);
		}
		/// <summary>
		/// Initialisation before a save
		/// </summary>
		/// <returns></returns>
		protected override bool BeforeSaveEntity()
		{
			Log.Info("Propertyviewmodel - begin BeforeSaveEntity");

			try
			{
				// The publish request is taken out of _IsPublishing at the start. Every early
				// return below leaves it false, so a rejected save cancels the publish.
				var retour = true;
				var publishing = _IsPublishing;
				_IsPublishing = false;
				this.IsPastingEntity = false;
				// Kept for AfterDeleteEntity, which sends it with the delete event; it stays -1
				// until a save runs.
				_IdPropertyBeforeSave = OxygenEntity.Id;

				if (base.BeforeSaveEntity())
				{
					// Saving an existing entity asks for a change-log message. Cancelling that
					// dialog makes retour false and stops the save.
					if (OxygenEntity.Id != -1)
					{
						var vm = new LogSaveViewModel();
						var view = new LogSaveView() { DataContext = vm };
						view.ShowDialog();
						retour = view.DialogResult.Value;

						OxygenEntity.ChangeLogMessage = vm.LogTxt;
					}

					if (retour)
					{
						// A domain property takes its name from the selected definition and needs
						// one to be selected.
						if (IsDomainProperty)
						{
							if (SelectedProperty == null)
							{
								_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowWarning("Erreur à la sauvegarde : Une définition de propriété doit être sélectionnée."); }));
								return false;
							}

							OxygenEntity.Name = SelectedProperty.Name;
							OxygenEntity.Value = PropertyValue ?? string.Empty;
						}
						else
						{
							// A zone property carries no domain property definition. Its name and
							// zone key come from the selected zone definition.
							OxygenEntity.PropertyDefinition = null;
							OxygenEntity.ZonePropertyDefinition = SelectedZoneProperty;

							if (OxygenEntity.ZonePropertyDefinition.IsShared)
							{
								// Shared for all zones gets the shared key with -1. Limited to one
								// zone gets that zone's key and a name prefixed with the zone
								// name. Example: zone "Home", property "Title" becomes
								// "Home.Title".
								if (!OnlyForThisZone)
								{
									OxygenEntity.ZonePropertyDefinition.ZoneKey = new ExternalZoneKey(ZoneProvider.Shared, -1);
								}
								else
								{
									OxygenEntity.ZonePropertyDefinition.PublicName = ExternalZone.Name + "." + SelectedZonePropertyName;
									OxygenEntity.ZonePropertyDefinition.ZoneKey = new ExternalZoneKey(ExternalZone.Key);
								}
							}
							else
							{
								OxygenEntity.ZonePropertyDefinition.ZoneKey = new ExternalZoneKey(ExternalZone.Key);
							}
							OxygenEntity.Name = SelectedZoneProperty.PublicName;

							OxygenEntity.Value = ZonePropertyValue ?? string.Empty;
						}
						
						// Domains and context are replaced wholesale from the sub-view-models, so
						// removals made in the UI reach the saved entity.
						OxygenEntity.Domains.Clear();
						foreach (OxygenAdminDomain d in EntityDomainsVM.DomainsCollection) {
							OxygenEntity.Domains.Add(d);
						}
						
						OxygenEntity.Context.Clear();
						OxygenEntity.Context.AddRange(ContextVM.ContextCollection);

						// A zone property needs a domain, a zone definition, and a zone unless the
						// definition is shared.
						if (IsZoneProperty)
						{
							if (OxygenEntity.Domains.Count == 0 || SelectedZoneProperty == null || (ExternalZone == null && !SelectedZoneProperty.IsShared))
							{
								_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowWarning("Erreur à la sauvegarde : il faut au moins un domaine, une propriété de zone et une valeur saisie."); }));
								return false;
							}
						}
						else if(OxygenEntity.Domains.Count == 0 || OxygenEntity.PropertyDefinition.Id == -1) // If it's not a shared property
						{
							// A domain property needs a domain and a definition that exists on the
							// server, meaning its Id is not -1.
							_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowWarning("Erreur à la sauvegarde : il faut au moins un domaine, une valeur, une définition de propriété et que le domaine sélectionné soit dans la liste."); }));
							return false;
						}

						// Only a save that passed every check keeps the publish request for
						// AfterSaveEntity.
						_IsPublishing = publishing;
						return true;
					}

					return false;
				}

				return false;
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { MsgBoxService.ShowError(ex.Message); }));
			}
			finally
			{
				Log.Info("Propertyviewmodel - end BeforeSaveEntity");
			}

			// Reached only after an exception, which has already been shown, so the save does not
			// go ahead.
			return false;
		}

		protected override void AfterSaveEntity()
		{
			base.AfterSaveEntity();
			
			
			// After a save the editor leaves edit mode. Later domain changes then check domains
			// against the definition instead of reloading the list.
			EditDomainAndProperty = EditMode.None;

			// Completes a publish that PublishProperty deferred until the save succeeded.
			if (_IsPublishing)
			{
				publishThisProperty(OxygenEntity);
				_IsPublishing = false;
			}

			// Tells the domain, publication and bookmark view-models that the property changed, so
			// they can refresh.
			Messenger.Default.Send<ModifyPropertyEvent, DomainViewModel>(new ModifyPropertyEvent(OxygenEntity));
			Messenger.Default.Send<ModifyPropertyEvent, PublicationViewModel>(new ModifyPropertyEvent(OxygenEntity));
			Messenger.Default.Send<ModifyPropertyEvent, BookmarkToolViewModel>(new ModifyPropertyEvent(OxygenEntity));
		}

		protected override bool HandleErrorsOnSave(ExceptionFault error)
		{
			// The base class handles errors first; this method acts only on what it leaves. Any
			// save error cancels a pending publish.
			bool handled = base.HandleErrorsOnSave(error);
			_IsPublishing = false;

			if (!handled)
			{
				// The fault's type is compared by full type name, because it arrives as an
				// ExceptionFault rather than as the exception itself.
				if (error.Type == typeof (OxygenPropertyNameConflictException).FullName)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<string>(message =>
					{
						// The property name has changed
						var msgboxview = new MessageWindow("Save operation was aborted", message);
						msgboxview.ShowDialog();
						
					}), error.Message);

					handled = true;
				}
				else if (error.Type == typeof(OxygenPropertyConflictException).FullName)
				{
					
					// The conflict list is read from the specialised fault, so that subtype must
					// be what arrives with this type name.
					var specializedError = error as OxygenPropertyConflictExceptionFault;

					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<OxygenPropertyConflictExceptionFault>((currenterror) =>
					{
						var entities = new List<BaseOxygenContextualEntity>();
						foreach (OxygenAdminPropertySearchable entity in currenterror.PropertiesInConflict)
						{
							entities.Add(entity);
						}	

						PagesConflictExceptionViewModel vm = new PagesConflictExceptionViewModel();
						ResultsTree root = new ResultsTree(entities, vm.FilterSettings);

						vm.RootsCollection.Add(root);

						PagesConflictExceptionView view = new PagesConflictExceptionView() { DataContext = vm };
						view.ShowDialog();

						// Confirming the conflict dialog saves again through SaveEntity(true,
						// true); cancelling leaves the save aborted.
						if (view.DialogResult.Value)
						{
							SaveEntity(true, true);
						}

						
					}), specializedError);

					handled = true;
				}

			}

			return handled;
		}

		protected override bool BeforeDeleteEntity()
		{
			// The question is asked only when the base class allows the delete.
			return base.BeforeDeleteEntity() && MsgBoxService.AskYesNo("Delete this property", "Do you want to delete this property ?", "Are you sure?");
		}

		protected override void AfterDeleteEntity()
		{
			base.AfterDeleteEntity();
			
			Messenger.Default.Send<DeletePropertyEvent, DomainViewModel>(new DeletePropertyEvent());
			// Only the bookmark event carries an Id, the one recorded by the last
			// BeforeSaveEntity.
			Messenger.Default.Send<DeletePropertyEvent, BookmarkToolViewModel>(new DeletePropertyEvent(_IdPropertyBeforeSave));
			Messenger.Default.Send<DeletePropertyEvent, PublicationViewModel>(new DeletePropertyEvent());
		}

		/// <summary>
		/// Refills the domain and context view-models from an entity. OnOxygenEntityChanged calls
		/// it with _IsInit set, so the collection events it raises do not mark the entity dirty.
		/// </summary>
		public void InitializeDatas(OxygenAdminProperty entity)
		{
			EntityDomainsVM.Reset(entity.Domains);
			ContextVM.Reset(entity.Context);
		}

		#region Shared properties


		/// <summary>
		/// Receives the shared zone property definitions and caches them on the dispatcher thread
		/// for use while no zone is chosen.
		/// </summary>
		protected override void OnExternalSharedZonePropertiesInitialized(IAsyncResult asyncResult)
		{
			Log.Info("PropertyViewModel - Begin OnExternalSharedZonePropertiesInitialized");

			ExternalZoneServiceClient closableClient = null;

			try
			{
				closableClient = (ExternalZoneServiceClient)asyncResult.AsyncState;

				AsyncWcfResult<ExternalZonePropertyDefinition[]> result = closableClient.EndGetSharedZoneProperties(asyncResult);

				if (result.Error != null)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<ExceptionFault>((error) =>
						{
							throw new BusinessException(new FaultException<ExceptionFault>(error));
						}), result.Error);
				}
				else
				{
					// The list is rebuilt only when no zone is chosen and it is still empty. After
					// that the selection is pointed at the same-Id object, or at null if it is
					// missing.
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
					{
						_sharedZoneProperties = result.Result;

						// Check if the ZonePropertyCollection need to be refreshed (some change may occurs since the last call), 
						// but only if the current global zone is not set (i.e. we are in the context of a shared zone
						if (ExternalZone == null && ZoneProperties != null && ZoneProperties.Count == 0)
							ResetZonePropertyCollection();

						// Udpate the selected zone property
						if (SelectedZoneProperty != null)
							SelectedZoneProperty = ZoneProperties.FirstOrDefault(d => d.Id == SelectedZoneProperty.Id);
					}));
				}
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) =>
				{
					throw new GuiException(error);
				}), ex);
			}
			finally
			{
				Log.Info("PropertyViewModel - End OnExternalSharedZonePropertiesInitialized");
				OxygenClientHelper<ExternalZoneServiceClient>.CloseClient(closableClient);
			}
		}

		#endregion Shared properties
		#endregion

		#region Publics
		/// <summary>
		/// Id captured at the start of BeforeSaveEntity; -1 until a save runs.
		/// </summary>
		internal int _IdPropertyBeforeSave = -1;
		#endregion  //Publics
		
		#region Debounce update functions

		/// <summary>
		/// Shared by both debounced actions in OnDomainCollectionChanged. Their conditions on
		/// EditDomainAndProperty exclude each other, so one event schedules at most one of them.
		/// </summary>
		private DebounceDispatcher _DebounceTimer = new DebounceDispatcher();

		/// <summary>
		/// Called when domain formset is updated.
		/// </summary>
		private void OnDomainCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Changes made by InitializeDatas during load are ignored here.
			if (!_IsInit)
			{
				Log.Info(@"ISDIRTY = TRUE, OnDomainCollectionChanged");
				IsDirty = true;
				// In edit mode a domain change reloads the definitions available for the new
				// domain set, after a pause of 100, so a burst of changes causes one request.
				if (EditDomainAndProperty != EditMode.None)
				{
					_DebounceTimer.Debounce(100, param =>
					{
						Log.Info(@"_DebounceTimer, OnDomainCollectionChanged, UpdateProperties");
						IsDirty = true;
						UpdateProperties();
					});
				}

				// Outside edit mode, adding a domain starts a check that the selected definition
				// allows it.
				if (EditDomainAndProperty == EditMode.None && e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && SelectedProperty != null)
				{
					_DebounceTimer.Debounce(100, param =>
					{
						Log.Info(@"_DebounceTimer, OnDomainCollectionChanged, CheckDomainsForProperty");
						IsDirty = true;
						CheckDomainsForProperty();
					});
				}
			}
		}

		private void CheckDomainsForProperty()
		{
			if (SelectedProperty == null) { return; }

			// Fetches the selected definition again to read the domains it is allowed in.
			var client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
			client.BeginGetPropertyDefinition(SelectedProperty.PropDef.Id, _currentTaskId, OnCheckDomainsForProperty, client);
		}

		private void OnCheckDomainsForProperty(IAsyncResult asyncResult)
		{
			OxygenPropertyDefinitionServiceClient closableClient = null;

			try
			{

				closableClient = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;

				var result = closableClient.EndGetPropertyDefinition(asyncResult);

				if (result.Error != null)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action<ExceptionFault>((error) =>
					{
						throw new BusinessException(new FaultException<ExceptionFault>(error));
					}), result.Error);
				}
				else
				{
					_dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
					{
						// Any entity domain missing from this list is removed. Example: entity
						// domains {1, 2, 3} and definition domains {1, 3} remove domain 2.
						var authorizedDomainIds = result.Result.Domains.Select(d => d.Id);

						// The Ids are copied into a list before removal starts, so the query does
						// not enumerate the collection that RemoveDomain changes.
						EntityDomainsVM.DomainsVMCollection.Select(d => d.Id)
							.Where(id => !authorizedDomainIds.Contains(id)).ToList().ForEach( id =>
							{
								EntityDomainsVM.RemoveDomain(id);
							});
					}));
				}
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action<Exception>((error) =>
				{
					throw new GuiException(error);
				}), ex);
			}
			finally
			{
				OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(closableClient);
			}
		}

		/// <summary>
		/// Fetches a contextual list of properties depending on the entity's domain.
		/// </summary>
		private void UpdateProperties()
		{
			// Uses the Ids of the domains currently shown, which may not yet be saved to the
			// entity.
			List<int> list = EntityDomainsVM.DomainsVMCollection.Select(d => d.Id).ToList();
			
			var client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
			// _IsInit is captured now because the reply arrives after OnOxygenEntityChanged has
			// set it back to false.
			client.BeginGetCommonListPropertiesDefinitionByDomains(list, _currentTaskId, OnGetCommonListPropertiesDefinitionInitialized, new object[] { client, _IsInit });
		}

		private void OnGetCommonListPropertiesDefinitionInitialized(IAsyncResult asyncResult)
		{
			OxygenPropertyDefinitionServiceClient closableClient = null;

			try
			{
				object[] states = (object[])asyncResult.AsyncState;

				closableClient = (OxygenPropertyDefinitionServiceClient)states[0];
				// Whether the request was sent during load, taken from the state passed to the
				// begin call.
				bool isInit = (bool)states[1];

				AsyncWcfResult<List<OxygenAdminPropertyDefinition>> result = closableClient.EndGetCommonListPropertiesDefinitionByDomains(asyncResult);

				if (result.Error != null)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<ExceptionFault>((error) =>
						{
							throw new BusinessException(new FaultException<ExceptionFault>(error));
						}), result.Error);
				}
				else
				{
					_dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
					{
						// Outside edit mode and outside load the reply is ignored, so a finished
						// entity keeps its current list.
						if (EditDomainAndProperty != EditMode.None || isInit)// When we change a domain, reset properties
						{
							CountablePropertyDefinitionVM defVM = SelectedProperty;

							PropertiesCollection.Clear();
							foreach (OxygenAdminPropertyDefinition def in result.Result)
							{
								CountablePropertyDefinitionVM propDefVM = new CountablePropertyDefinitionVM(def);
								PropertiesCollection.Add(propDefVM);
							}

							PropertiesCollectionView.Refresh();

							if (defVM != null)
							{
								// On load the previous selection object stays in place as it is,
								// and IsDirty goes back to IsPastingEntity.
								if (isInit)
								{
						
									SelectedProperty = defVM;
									IsDirty = IsPastingEntity;
								}
								else
								{
									// After a domain change the selection moves to the same-Id
									// item in the new list, or is cleared. Example: selected
									// definition 7 missing from the reply leaves SelectedProperty
									// null and clears the entity's definition.
									SelectThisItemInPropertiesCollection(defVM.PropDef, true);
								}
							}
						}
					}));
				}
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
					new Action<Exception>((error) =>
					{
						throw new GuiException(error);
					}), ex);
			}
			finally
			{
				// The client is closed even when ending the call threw.
				OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(closableClient);
			}
		}
		#endregion
	}
}
