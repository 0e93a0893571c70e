/*
 * Edits one admin zone for a page task. It builds row view models for the zone's visible
 * properties, context editors for the zone and, for a dual zone, for its dynamic part, plus a
 * partner-code (domain) selection. The constructor sets _Init while it loads, so setters that
 * would write back to the zone or mark the page dirty only update view state. After construction,
 * user edits write through to ZoneEntity and call sendMessage, which tells PageViewModel
 * recipients that the page with this task id is dirty. A command toggles between the static and
 * dynamic property lists.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace com.dranelio.oxygen.viewmodel.tools
{
	public class PropertiesZoneViewModel : BaseOxygenViewModel
	{
		#region Private

		/// <summary>
		/// Identifies the page in dirty messages and is handed to every property row, whose
		/// auto-value messages are matched against it.
		/// </summary>
		private Guid _idTask;

		/// <summary>
		/// True only while the constructor runs; the domain and name setters read it to skip
		/// writing back to ZoneEntity and sending dirty messages.
		/// </summary>
		internal bool _Init;

		#region Properties Mode

		public const string ShowStaticPropertiesPropertyName = "ShowStaticProperties";
		/// <summary>
		/// Exactly one list is shown at a time: the two flags start opposite and
		/// ShowPropertiesStaticOrDynamic flips both together.
		/// </summary>
		private bool _showStaticProperties = true;

		public const string ShowDynamicPropertiesPropertyName = "ShowDynamicProperties";
		private bool _showDynamicProperties = false;

		private const string _switchButtonContentStaticMode = "Switch to dynamic";
		private const string _switchButtonContentDynamicMode = "Switch to static";

		public const string SwitchButtonContentPropertyName = "SwitchButtonContent";
		/// <summary>
		/// The button text names the mode the button switches to, so it starts on the static-mode
		/// text.
		/// </summary>
		private string _switchButtonContent = _switchButtonContentStaticMode;

		#endregion

		#region IsEnabled

		public const string IsEnabledPropertyName = "IsEnabled";
		private bool _isEnabled;

		#endregion

		#region Domain

		/// <summary>
		/// Domain flags and selections live here rather than on the zone, so the view can show a
		/// selection while _Init blocks the write-back.
		/// </summary>
		bool isDomainOverriden;
		bool isDomainDualOverriden;
		string selectedDomainOverriden;
		string selectedDomainDualOverriden;

	    #endregion

	    #endregion

	    #region Public

	    public OxygenAdminZone ZoneEntity { get; set; }

		/// <summary>
		/// Collection of zone-properties
		/// </summary>
		public ObservableCollection<PropertyZoneVM> StaticPropertiesZoneCollection { get; private set; }

		/// <summary>
		/// collection of zone dynamic-properties
		/// </summary>
		public ObservableCollection<PropertyZoneVM> DynamicPropertiesZoneCollection { get; private set; }

		public bool IsContextOverriden
		{
			get
			{

				// A missing zone reads as not overridden instead of throwing.
				if (ZoneEntity == null)
				{
					return false;
				}

				return ZoneEntity.IsContextOverriden;
			}
			set
			{
				if (ZoneEntity != null && ZoneEntity.IsContextOverriden != value)
				{
					ZoneEntity.IsContextOverriden = value;
					if (ZoneEntity.IsContextOverriden == false)
					{
						// Turning the override off empties both the editor list and the entity's
						// context; the entity is cleared explicitly because the collection
						// handlers in InitializeContext only mirror Add and Remove actions.
						ContextVM.ContextCollection.Clear();
						ZoneEntity.Context.Clear();

					}
					RaisePropertyChanged("IsContextOverriden");
					// This setter does not check _Init, so it sends the dirty message even during
					// construction.
					sendMessage();
				}
			}

		}

		public bool IsContextDualOverriden
		{
			get
			{
				// Only a dual zone with a dynamic part reports or accepts a dual context override;
				// for any other zone the setter does nothing.
				if (ZoneEntity is OxygenAdminDualZone && ((OxygenAdminDualZone)ZoneEntity).DynamicZone != null)
				{
					return ((OxygenAdminDualZone)ZoneEntity).DynamicZone.IsContextOverriden;
				}
				return false;
			}
			set
			{
				if (ZoneEntity is OxygenAdminDualZone && ((OxygenAdminDualZone)ZoneEntity).DynamicZone != null)
				{
					if (((OxygenAdminDualZone)ZoneEntity).DynamicZone.IsContextOverriden != value)
					{
						((OxygenAdminDualZone)ZoneEntity).DynamicZone.IsContextOverriden = value;
						if (((OxygenAdminDualZone)ZoneEntity).DynamicZone.IsContextOverriden == false)
						{
							ContextDualVM.ContextCollection.Clear();
							((OxygenAdminDualZone)ZoneEntity).DynamicZone.Context.Clear();
						}
						RaisePropertyChanged("IsContextDualOverriden");
						sendMessage();
					}
				}
			}

		}

		public bool IsDualZone
		{
			get
			{
				return ZoneEntity is OxygenAdminDualZone ? true : false;
			}
		}

		#region Properties

		public bool ShowStaticProperties
		{
			get
			{
				return _showStaticProperties;
			}

			set
			{
				if (_showStaticProperties == value)
				{
					return;
				}

				_showStaticProperties = value;
				RaisePropertyChanged(ShowStaticPropertiesPropertyName);
			}
		}

		public bool ShowDynamicProperties
		{
			get
			{
				return _showDynamicProperties;
			}

			set
			{
				if (_showDynamicProperties == value)
				{
					return;
				}
				_showDynamicProperties = value;
				RaisePropertyChanged(ShowDynamicPropertiesPropertyName);
			}
		}

		#endregion

		#region Context

		public ContextViewModel ContextVM { get; set; }

		public ContextViewModel ContextDualVM { get; set; }

		#endregion

		#region Switch Button

		public string SwitchButtonContent
		{
			get
			{
				return _switchButtonContent;
			}

			set
			{
				if (_switchButtonContent == value)
				{
					return;
				}

				_switchButtonContent = value;
				RaisePropertyChanged(SwitchButtonContentPropertyName);
			}
		}

		#endregion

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

		#region Domain

		/// <summary>
		/// access to Zone Custom Name
		/// </summary>
		public string CustomName
		{
			get
			{
				return ZoneEntity.CustomName;
			}
			set
			{
				// While _Init is set the new name is ignored entirely; it is not only kept away
				// from the zone.
				if (ZoneEntity.CustomName != value && !_Init)
				{
					ZoneEntity.CustomName = value;
					sendMessage();
					RaisePropertyChanged("CustomName");
				}

			}
		}

		/// <summary>
		/// flag indicating if pardcode has a value
		/// </summary>
		public bool IsDomainOverriden
		{
			get
			{
				return isDomainOverriden;
			}
			set
			{
				if (value != isDomainOverriden)
				{
					this.isDomainOverriden = value;
					RaisePropertyChanged("IsDomainOverriden");

					// Setting the selection to null already clears PartnerCode and sends one
					// message when a code was selected. The check below therefore only fires when
					// the zone still holds a code with no selection, such as a code that was not
					// found in ParCodeCollection at load.
					if (value == false && !_Init)
					{
						this.SelectedDomainOverriden = null;
						if (ZoneEntity.PartnerCode != null)
						{
							ZoneEntity.PartnerCode = null;
							sendMessage();
						}
					}
				}
			}
		}

		/// <summary>
		/// flag indicating if pardcode has a value
		/// </summary>
		public bool IsDomainDualOverriden
		{
			get
			{
				return isDomainDualOverriden;
			}
			set
			{
				if (value != isDomainDualOverriden)
				{
					this.isDomainDualOverriden = value;
					RaisePropertyChanged("IsDomainDualOverriden");

					if (value == false && !_Init)
					{
						this.SelectedDomainDualOverriden = null;
						OxygenAdminDualZone zone = ZoneEntity as OxygenAdminDualZone;
						if (zone != null && zone.DynamicZone != null && zone.DynamicZone.PartnerCode != null)
						{
							zone.DynamicZone.PartnerCode = null;
							sendMessage();
						}
					}
				}
			}
		}

		/// <summary>
		/// The partnerCode of Zone
		/// </summary>
		public string SelectedDomainOverriden
		{
			get
			{
				return selectedDomainOverriden;
			}
			set
			{
				if (this.selectedDomainOverriden != value)
				{
					this.selectedDomainOverriden = value;
					RaisePropertyChanged("SelectedDomainOverriden");
					if (!_Init)
					{
						// The selection is written straight to PartnerCode, null included.
						ZoneEntity.PartnerCode = (value);
						sendMessage();
					}
				}
			}
		}

		/// <summary>
		/// The partnerCode of Zone Dual
		/// </summary>
		public string SelectedDomainDualOverriden
		{
			get
			{
				return selectedDomainDualOverriden;
			}
			set
			{
				if (this.selectedDomainDualOverriden != value)
				{
					this.selectedDomainDualOverriden = value;
					RaisePropertyChanged("SelectedDomainDualOverriden");
					if (!_Init)
					{
						// For a non-dual zone the selection is kept only in the view model.
						if (ZoneEntity is OxygenAdminDualZone)
						{
							OxygenAdminDualZone zone = ZoneEntity as OxygenAdminDualZone;
							zone.DynamicZone.PartnerCode = (value);
							sendMessage();
						}
					}
				}
			}
		}

		/// <summary>
		/// Get the collection of domain from cache
		/// </summary>
		public ObservableCollection<String> ParCodeCollection
		{
			get
			{
				// Read from the PartnerCodes cache on every access.
				return PartnerCodes.Collection;
			}
		}

        #endregion

        #region Commands

        /// <summary>
        /// Command to show Zone Properties
        /// </summary>
        public ICommand ShowPropertiesCommand { get; private set; }

        #endregion

        #endregion

        public PropertiesZoneViewModel(OxygenAdminZone zone, bool isEnabled, Guid idtask)
		{
			// _Init is raised first so the setters called by the Initialize steps below leave the
			// zone untouched and send no dirty message.
			_Init = true;
			_idTask = idtask;
			// Must be set before the Initialize calls, which copy it into the context editors and
			// into each property row's enabled state.
			this.IsEnabled = isEnabled;
			ZoneEntity = zone;
			this.InitializeContext();
			this.InitializeZonePropertiesCollection();
			this.InitializeCommands();
			this.InitializeDomain();
			// From here on, the setters write to the zone and mark the page dirty.
			_Init = false;
		}

		private void InitializeDomain()
		{
			if (ZoneEntity.PartnerCode != null)
			{
				// Matching ignores case and keeps the cache's spelling. If no entry matches, the
				// selection stays null while the flag is true, and PartnerCode keeps its value.
				IsDomainOverriden = (ZoneEntity.PartnerCode != null);
				SelectedDomainOverriden = (ParCodeCollection.FirstOrDefault(parcode => parcode.Equals(ZoneEntity.PartnerCode, StringComparison.OrdinalIgnoreCase)));
			}

			OxygenAdminDualZone dzone = (ZoneEntity as OxygenAdminDualZone);

			// DynamicZone is checked for null here, as in the context initialization.
			if (dzone != null && dzone.DynamicZone != null && dzone.DynamicZone.PartnerCode != null)
			{
				IsDomainDualOverriden = (dzone.DynamicZone.PartnerCode != null);
				SelectedDomainDualOverriden = (ParCodeCollection.FirstOrDefault(parcode => parcode.Equals(dzone.DynamicZone.PartnerCode, StringComparison.OrdinalIgnoreCase)));
			}

		}

		/// <summary>
		/// return List of PropertyZoneVM from a zone
		/// </summary>
		/// <param name="zone"></param>
		/// <returns></returns>
		private ObservableCollection<PropertyZoneVM> GetZonePropertyVMCollection(OxygenAdminZone zone)
		{

			#region Step 1 : update static zone properties

			// Row order is shared visible properties in definition order, then one separator row,
			// then non-shared visible properties sorted by NameInZone. The separator is added even
			// when either group is empty.
			ObservableCollection<PropertyZoneVM> result = new ObservableCollection<PropertyZoneVM>();

			// We get properties that are shared with page AND not dynamic
			foreach (ExternalZonePropertyDefinition propDef in zone.ExternalZone.Properties.Where(p => p.IsShared && (p.DisplayOption & PropertyDisplayOption.Invisible) == 0))
			{
				// A row is editable only if its definition lacks the NotEditable flag and this
				// view model is enabled. For example, an enabled zone with NotEditable set gives
				// false.
				bool _isEnabled = (((propDef.DisplayOption & PropertyDisplayOption.NotEditable) != PropertyDisplayOption.NotEditable) && IsEnabled);
				// Each row receives the collection returned by zone.FixedPropertiesValues and adds
				// or removes its fixed property there when its value is forced or cleared.
				result.Add(new PropertyZoneVM(propDef, zone.FixedPropertiesValues, _idTask, zone.ExternalZone.Key, _isEnabled));
			}

			result.Add(new PropertyZoneVM());

			// We get properties that are not shared with page  AND  not dynamic
			List<ExternalZonePropertyDefinition> childPropDefs = zone.ExternalZone.Properties.Where(p => p.IsShared == false && (p.DisplayOption & PropertyDisplayOption.Invisible) == 0).ToList();

			if (childPropDefs != null && childPropDefs.Count > 0)
			{
				foreach (ExternalZonePropertyDefinition propDef in childPropDefs.OrderBy(p => p.NameInZone))
				{
					bool _isEnabled = (((propDef.DisplayOption & PropertyDisplayOption.NotEditable) != PropertyDisplayOption.NotEditable) && IsEnabled);
					result.Add(new PropertyZoneVM(propDef, zone.FixedPropertiesValues, _idTask, zone.ExternalZone.Key, _isEnabled));
				}
			}

			#endregion

			foreach (var item in result)
			{
				// A row whose IsDirty turns true marks the whole page dirty; a row turning clean
				// sends nothing.
				item.PropertyChanged += (s, e) =>
				{
					if (e.PropertyName.Equals("IsDirty", StringComparison.OrdinalIgnoreCase) == true && ((BaseOxygenViewModel)s).IsDirty == true)
					{
						sendMessage();
					}
				};
			}

			return result;

		}

		private void InitializeZonePropertiesCollection()
		{
			try
			{
				this.StaticPropertiesZoneCollection = GetZonePropertyVMCollection(ZoneEntity);

				OxygenAdminDualZone dzone = (ZoneEntity as OxygenAdminDualZone);

				if (dzone != null)
				{
					// For a plain zone DynamicPropertiesZoneCollection stays unset.
					this.DynamicPropertiesZoneCollection = GetZonePropertyVMCollection(dzone.DynamicZone);
				}
			}
			catch (Exception ex)
			{
				// The error box is queued on the dispatcher at ApplicationIdle priority, so
				// construction goes on and the box shows once current work finishes; a collection
				// not yet assigned when the exception occurred stays unset.
				_dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate ()
				{
					MsgBoxService.ShowError(ex.Message);
				}));
			}
		}

		public void sendMessage()
		{
			// Send with PageViewModel as the target type delivers only to registered recipients of
			// that type, and the task id tells them which page is dirty.
			Messenger.Default.Send<SetDirtyPageEvent, PageViewModel>(new SetDirtyPageEvent(_idTask));
		}

		private void InitializeContext()
		{
			try
			{

				//If Zone Context
				if (IsContextOverriden && ZoneEntity.Context != null)
				{
					// The editor is loaded from the entity's context only when the override flag
					// is set and a context exists; otherwise it starts empty.
					this.ContextVM = new ContextViewModel(ZoneEntity.Context);
					RaisePropertyChanged("IsContextOverriden", true);
				}
				else
				{
					ContextVM = new ContextViewModel();
				}

				ContextVM.IsEnabled = IsEnabled;

				// Add and Remove actions are copied into ZoneEntity.Context so the entity follows
				// the editor; Reset, Replace and Move only set IsDirty.
				ContextVM.ContextCollection.CollectionChanged += (s, e) =>
				{
					IsDirty = true;

					switch (e.Action)
					{
						case NotifyCollectionChangedAction.Add:
							foreach (var item in e.NewItems)
							{
								ZoneEntity.Context.Add((com.dranelio.url.v6.IContextReference)item);
							}
							break;
						case NotifyCollectionChangedAction.Remove:
							foreach (var item in e.OldItems)
							{
								ZoneEntity.Context.Remove((com.dranelio.url.v6.IContextReference)item);
							}

							break;
						default:
							break;
					}
				};

				ContextVM.ContextCollection.CollectionChanged += (s, e) =>
				{
					IsDirty = true;
				};

				//If DynamicZone is Dual get context and availablecontext
				if (ZoneEntity is OxygenAdminDualZone && ((OxygenAdminDualZone)ZoneEntity).DynamicZone != null)
				{

					// The handler below captures DZoneEntity and writes into its
					// DynamicZone.Context.
					var DZoneEntity = (OxygenAdminDualZone)ZoneEntity;
					//If DynamicZone Context
					if (IsContextDualOverriden && ((OxygenAdminDualZone)ZoneEntity).DynamicZone.Context != null)
					{
						this.ContextDualVM = new ContextViewModel(DZoneEntity.DynamicZone.Context);
						RaisePropertyChanged("IsContextDualOverriden", true);
					}
					else
					{
						ContextDualVM = new ContextViewModel();
					}

					ContextDualVM.IsEnabled = IsEnabled;

					ContextDualVM.ContextCollection.CollectionChanged += (s, e) =>
					{
						IsDirty = true;

						switch (e.Action)
						{
							case NotifyCollectionChangedAction.Add:
								foreach (var item in e.NewItems)
								{
									DZoneEntity.DynamicZone.Context.Add((com.dranelio.url.v6.IContextReference)item);
								}
								break;
							case NotifyCollectionChangedAction.Remove:
								foreach (var item in e.OldItems)
								{
									DZoneEntity.DynamicZone.Context.Remove((com.dranelio.url.v6.IContextReference)item);
								}
								break;
							default:
								break;
						}
					};

					ContextDualVM.ContextCollection.CollectionChanged += (s, e) =>
					{
						IsDirty = true;
					};

					//Get AvailableEntity
					if (DZoneEntity.DynamicZone.ExternalZone.AvailableContexts != null)
					{
						// AllowedContextTypes is replaced only when at least one available context
						// is listed; a null or empty list leaves the editor's own value.
						if (DZoneEntity.DynamicZone.ExternalZone.AvailableContexts.Count > 0)
						{
							ContextDualVM.AllowedContextTypes = new List<com.dranelio.enums.TypeNu>();
							ContextDualVM.AllowedContextTypes.AddRange(DZoneEntity.DynamicZone.ExternalZone.AvailableContexts);
						}

					}
				}

				//Get AvailableEntity
				if (ZoneEntity.ExternalZone.AvailableContexts != null)
				{
					if (ZoneEntity.ExternalZone.AvailableContexts.Count > 0)
					{
						ContextVM.AllowedContextTypes = new List<com.dranelio.enums.TypeNu>();
						ContextVM.AllowedContextTypes.AddRange(ZoneEntity.ExternalZone.AvailableContexts);
					}

				}

			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate ()
				{
					MsgBoxService.ShowError(ex.Message);
				}));
			}
		}

		protected override void InitializeCommands()
		{
			base.InitializeCommands();
			ShowPropertiesCommand = new RelayCommand(ShowPropertiesStaticOrDynamic);
		}

		/// <summary>
		/// Alternatively show static or dynamic properties
		/// </summary>
		private void ShowPropertiesStaticOrDynamic()
		{
			// The flags start opposite, so flipping both keeps one list visible. For example,
			// static true and dynamic false become false and true, and the button then reads
			// "Switch to static".
			ShowDynamicProperties = !ShowDynamicProperties;
			ShowStaticProperties = !ShowStaticProperties;

			if (ShowDynamicProperties)
			{
				SwitchButtonContent = _switchButtonContentDynamicMode;
			}
			else
			{
				SwitchButtonContent = _switchButtonContentStaticMode;
			}
		}
	}
}
