/*
 * Backs the editor for one page metadata entity. Its text fields (name, description, title, H1,
 * meta keywords) write straight through to OxygenEntity, and child view models for contexts and
 * domains mark it dirty and rebuild the per-domain fragment lists when they change. A page uses
 * either a technical fragment picked from a fetched list or a free fragment with a default name
 * plus per-domain overrides. BeforeSaveEntity copies contexts, domains and the chosen fragment
 * into the entity, checks rules and collisions, then defers to the base save, while loads refresh
 * the child view models on the dispatcher and a paste turns the loaded entity into a new copy. The
 * _Init flag keeps dirty marking off while the constructor or a load runs, and messenger events
 * sync dirtiness and reloads between open instances.
 */
namespace com.dranelio.oxygen.viewmodel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Threading;
	using com.dranelio.asynchronous.wcf;
	using GalaSoft.MvvmLight.Command;
	using GalaSoft.MvvmLight.Messaging;
	using helper;
	using com.dranelio.wcf.oxygen.admin;
	using com.dranelio.wcf.oxygen.admin.clients;
	using com.dranelio.url.v6;
	using com.dranelio.toolkit.wpf;
	using com.dranelio.oxygen.admin;
	using com.dranelio.oxygen.admin.exceptions;
	using com.dranelio.oxygen.viewmodel.tools;
	using com.dranelio.oxygen.message;
	using com.dranelio.oxygen.windows;
	using com.dranelio.oxygen.view.tools;
	using com.dranelio.logging;

	/// <summary>
	/// see <see cref="OxygenAdminPageMetadata"/>
	/// </summary>
	public class PageMetadataViewModel : BaseOxygenEntityViewModel<OxygenAdminPageMetadata, OxygenPageMetadataServiceClient>, IDisposable
	{
		#region Constants

		/// <summary>
		/// A new value is generated once per application run when the type is initialized, so it
		/// can only serve as an in-process token.
		/// </summary>
		public static readonly Guid OpenViewToken = Guid.NewGuid();

		#endregion Constants

		#region Fields

		/// <summary>
		/// Read only by AfterGetEntity when IsPastingEntity is set: the context replaces the loaded
		/// one and the domain is added if absent, so both must be assigned before the pasting load
		/// starts.
		/// </summary>
		public Context ContextAfterPaste;
		public OxygenAdminDomain DomainAfterPaste;

		/// <summary>
		/// Captured by BeforeDeleteEntity before the delete runs, so AfterDeleteEntity can still
		/// send the deleted id to the bookmark tool; stays -1 until a delete is started.
		/// </summary>
		internal int _IdPageMetadataBeforeSave = -1;

		#endregion

		#region Properties

		public ContextViewModel ContextVM { get; private set; }

		#region Entity Domains

		public const string EntityDomainsVMPropertyName = "EntityDomainsVM";

		private EntityDomainsViewModel _entityDomainsVM = null;

		/// <summary>
		/// Sets and gets the EntityDomainsVM property.
		/// Changes to that property's value raise the PropertyChanged event
		/// </summary>
		public EntityDomainsViewModel EntityDomainsVM
		{
			get
			{
				return _entityDomainsVM;
			}
			set
			{
				if (_entityDomainsVM == value)
					return;

				_entityDomainsVM = value;

				RaisePropertyChanged(EntityDomainsVMPropertyName);
			}
		}

		#endregion

		#region Name

		/// <summary>
		/// Like Description, Title, MetaKeywords and HOne below, there is no backing field: the
		/// setter writes the entity directly and raises PropertyChanged only when the value
		/// actually differs.
		/// </summary>
		public string Name
		{
			get { return OxygenEntity.Name; }
			set
			{
				if (value != OxygenEntity.Name)
				{
					OxygenEntity.Name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		#endregion

		#region Description

		public string Description
		{
			get { return OxygenEntity.Description; }
			set
			{
				if (value != OxygenEntity.Description)
				{
					OxygenEntity.Description = value;
					RaisePropertyChanged("Description");
				}
			}
		}

		#endregion

		#region Title

		/// <summary>
		/// Raising "Title" reaches PageMetadataViewModel_PropertyChanged, which copies the new
		/// title into HOne unless H1 is in edit mode or _Init is set.
		/// </summary>
		public string Title
		{
			get { return OxygenEntity.Title; }
			set
			{
				if (value != OxygenEntity.Title)
				{
					OxygenEntity.Title = value;
					RaisePropertyChanged("Title");
				}
			}
		}

		#endregion

		#region MetaKeywords

		public string MetaKeywords
		{
			get { return OxygenEntity.MetaKeywords; }
			set
			{
				if (value != OxygenEntity.MetaKeywords)
				{
					OxygenEntity.MetaKeywords = value;
					RaisePropertyChanged("MetaKeywords");
				}
			}
		}

		#endregion

		#region HOne

		/// <summary>
		/// Reset to Title by ReinitHOne and edited in place by InsertPattern when the H1 text box
		/// was the last one focused.
		/// </summary>
		public string HOne
		{
			get { return OxygenEntity.HOne; }
			set
			{
				if (value != OxygenEntity.HOne)
				{
					OxygenEntity.HOne = value;
					RaisePropertyChanged("HOne");
				}
			}
		}

		#endregion

		#region Patterns

		/// <summary>
		/// Filled through the FetchPatterns callback; it is both the source for the pattern combo
		/// box and the list of allowed placeholders for CheckPageMetadatasPattern.
		/// </summary>
		public RangeObservableCollection<PageMetadataPattern> PageMetadataPatternCollection { get; private set; }

		public RelayCommand<KeyboardFocusChangedEventArgs> CbPatternsGotFocusCommand { get; private set; }

		public RelayCommand<RoutedEventArgs> TbLostFocusCommand { get; private set; }

		public RelayCommand EditHOneCommand { get; private set; }

		public RelayCommand ReinitHOneCommand { get; private set; }

		public RelayCommand<SelectionChangedEventArgs> CbPatternsSelectionChanged { get; private set; }

		/// <summary>
		/// Captured by KeepTextBoxFocus when focus moves from a text box to the pattern combo box:
		/// the text box name picks the target property, and the start and length mark the span
		/// InsertPattern replaces.
		/// </summary>
		private string txtboxSelectionPattern;
		private int indTxtSelection;
		private int lengthTxtSelection;

		#endregion

		#region SelectedContextElement

		public const string SelectedContextElementPropertyName = "SelectedContextElement";

		private IOxygenAdminContextElement _selectedContextElement = null;

		/// <summary>
		/// Sets and gets the SelectedContextElement property.
		/// Changes to that property's value raise the PropertyChanged event
		/// </summary>
		public IOxygenAdminContextElement SelectedContextElement
		{
			get
			{
				return _selectedContextElement;
			}
			set
			{
				if (_selectedContextElement == value)
					return;

				_selectedContextElement = value;

				RaisePropertyChanged(SelectedContextElementPropertyName);
			}
		}

		#endregion

		#region IsInFreeFragmentMode

		/// <summary>
		/// Chooses which fragment BeforeSaveEntity writes into the entity and which checks
		/// CheckIfFragmentsNotEmpty and CheckCustomFragmentValue run.
		/// </summary>
		private bool _isInFreeFragmentMode;
		public bool IsInFreeFragmentMode
		{
			get { return _isInFreeFragmentMode; }
			set
			{
				if (value != _isInFreeFragmentMode)
				{
					_isInFreeFragmentMode = value;
					RaisePropertyChanged("IsInFreeFragmentMode");
				}
			}
		}

		#endregion

		#region FragmentCollection

		/// <summary>
		/// One row per domain in EntityDomainsVM.DomainsVMCollection, kept in step by
		/// UpdateCustomFragments; checked rows hold a per-domain override, unchecked rows follow
		/// FragmentPage.
		/// </summary>
		public ObservableCollection<Fragment> FragmentCollection { get; private set; }

		#endregion

		#region TechnicalFragmentsTranslationCollection

		/// <summary>
		/// Preview of the selected technical fragment's name in each domain, rebuilt on selection
		/// and patched by UpdateTechnicalFragments when domains change.
		/// </summary>
		public ObservableCollection<Fragment> TechnicalFragmentsTranslationCollection { get; private set; }

		#endregion

		#region TechnicalFragmentCollection

		public ObservableCollection<OxygenPageTechnicalFragment> TechnicalFragmentsCollection { get; private set; }

		#endregion

		#region SelectedTechnicalFragment

		private OxygenPageTechnicalFragment _selectedTechnicalFragment;
		public OxygenPageTechnicalFragment SelectedTechnicalFragment
		{
			get { return _selectedTechnicalFragment; }
			set
			{
				if (value != _selectedTechnicalFragment)
				{
					_selectedTechnicalFragment = value;
					if (_selectedTechnicalFragment != null)
					{
						TechnicalFragmentsTranslationCollection.Clear();
						// Rebuilt only for a non-null selection, one row per current domain named
						// by GetName(domain.Id); setting null leaves the previous rows in place.
						foreach (var domain in EntityDomainsVM.DomainsCollection)
						{
							TechnicalFragmentsTranslationCollection.Add(new Fragment(domain.Id, domain.Name, domain.Type.ToString(), _selectedTechnicalFragment.GetName(domain.Id), false, false));
						}
					}
					RaisePropertyChanged("SelectedTechnicalFragment");
				}
			}
		}

		#endregion

		#region ChangeLogs

		/// <summary>
		/// Rebuilt from the entity's change logs in OnOxygenEntityChanged and cleared on paste,
		/// because the pasted copy is a new entity.
		/// </summary>
		public ObservableCollection<ChangeLogVM> ChangeLogs { get; set; }

		#endregion

		#region FragmentPage

		public const string FragmentPagePropertyName = "FragmentPage";

        private string _fragmentpage = string.Empty;
        public string FragmentPage
        {
            get { return _fragmentpage; }
            set
            {
                if (_fragmentpage == value)
                {
                    return;
                }

                _fragmentpage = value;
                // set if no overwrite
                foreach (Fragment fragment in FragmentCollection)
                {
                    if (!fragment.IsChecked)
                    {
                        fragment.FragmentName = value;
                    }
                }

                RaisePropertyChanged(FragmentPagePropertyName);
            }
        }

		#endregion FragmentPage

		#region IsEditingPageMetadata

		public bool IsEditingPageMetadata
		{
			get
			{
				// Id -1 marks an entity that is not saved yet; a paste resets the Id to -1 so the
				// copy is saved as new.
				return OxygenEntity.Id != -1;
			}
		}

		#endregion

		#region IsEditingHOne

		/// <summary>
		/// While false, H1 mirrors Title; AfterGetEntity sets it true when the loaded H1 differs
		/// from the title, so a custom H1 is not overwritten.
		/// </summary>
		private bool _isEditingHOne = false;
		public bool IsEditingHOne
		{
			get { return _isEditingHOne; }
			set
			{
				if (value != IsEditingHOne)
				{
					_isEditingHOne = value;
					RaisePropertyChanged("IsEditingHOne");
				}
			}
		}

		#endregion

		/// <summary>
		/// True during the constructor and from BeforeGetEntity until AfterGetEntity, so that
		/// filling collections during setup or a load neither sets IsDirty nor copies Title into
		/// HOne.
		/// </summary>
		private bool _Init = true;

		/// <summary>
		/// Used to uniquely identify the Changeset of a complex task that spawns Calls to GetEntity / SaveEntity...
		/// </summary>
		public Guid IdTask { get; set; }

		#region PageMetadataVM

		public const string PageMetadataVMPropertyName = "PageMetadataVM";

		private PageMetadataViewModel _PageMetadataViewModel = null;

		/// <summary>
		/// Sets and gets the PageMetadataVM property.
		/// Changes to that property's value raise the PropertyChanged event
		/// </summary>
		public PageMetadataViewModel PageMetadataVM
		{
			get
			{
				return _PageMetadataViewModel;
			}
			set
			{
				if (_PageMetadataViewModel == value)
					return;

				_PageMetadataViewModel = value;

				RaisePropertyChanged(PageMetadataVMPropertyName);
			}
		}

		#endregion

		/// <summary>
		/// Collapses a burst of domain collection changes into one dirty-mark and fragment update.
		/// </summary>
		private DebounceDispatcher _DebounceTimer = new DebounceDispatcher();

		#endregion

		#region Constructors

		public PageMetadataViewModel()
			: base()
		{
			// The children are created and their handlers attached before the entity exists; _Init
			// stays true until the end, and IsDirty is cleared last so setup leaves the editor
			// clean. Any exception is shown in a message box queued on the dispatcher rather than
			// rethrown.
			_Init = true;
			try
			{
				ContextVM = new ContextViewModel();
				ContextVM.ContextCollection.CollectionChanged += OnContextCollectionChanged;
				ContextVM.PropertyChanged += ItemList_PropertyChanged;

				EntityDomainsVM = new EntityDomainsViewModel();
				EntityDomainsVM.DomainsVMCollection.CollectionChanged += OnDomainCollectionChanged;

				TechnicalFragmentsTranslationCollection = new ObservableCollection<Fragment>();
				FragmentCollection = new ObservableCollection<Fragment>();
				FragmentCollection.CollectionChanged += OnCollectionFragmentChanged;
				TechnicalFragmentsCollection = new ObservableCollection<OxygenPageTechnicalFragment>();
				FetchFragments();

				PageMetadataPatternCollection = new RangeObservableCollection<PageMetadataPattern>();
				FetchPatterns();

				ChangeLogs = new ObservableCollection<ChangeLogVM>();

				IdTask = Guid.NewGuid();

				// A fresh unsaved entity stamped with the current user's date from the application
				// client, so the view model is usable before any load.
				OxygenEntity = new OxygenAdminPageMetadata(OxygenApplication.Current.AppClient.CurrentUserDate);

				InitializeCommands();

				PropertyChanged += PageMetadataViewModel_PropertyChanged;

				RegisterMessages();

				IsDirty = false;

				_Init = false;
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
			}
		}

		private void FetchFragments()
		{
			// Appends the fetched fragments, then, if a fragment was selected before the list
			// arrived, swaps in the list's instance with the same FragmentId so the combo box
			// selection matches a list item; it becomes null when none matches.
			Action<List<OxygenPageTechnicalFragment>> fetchDelegate =
			fragments =>
			{
				foreach (OxygenPageTechnicalFragment fragment in fragments)
				{
					TechnicalFragmentsCollection.Add(fragment);
				}

				if (SelectedTechnicalFragment != null)
				{
					SelectedTechnicalFragment = TechnicalFragmentsCollection.FirstOrDefault(frag => frag.FragmentId == SelectedTechnicalFragment.FragmentId);
				}
			};

			FetchFragments(fetchDelegate);
		}

		private void FetchPatterns()
		{
			// Replaces the whole pattern list in one AddRange rather than adding item by item.
			Action<ObservableCollection<PageMetadataPattern>> fetchDelegate =
			patterns =>
			{
				PageMetadataPatternCollection.Clear();
				PageMetadataPatternCollection.AddRange(patterns);
			};

			FetchPatterns(fetchDelegate);
		}

		#endregion

		#region Commands

		public RelayCommand BookmarkCommand { get; private set; }

		#endregion

		#region Init & Misc

		protected override void InitializeCommands()
		{
			base.InitializeCommands();
			// Bookmarking is enabled only for saved entities outside production.
			BookmarkCommand = new RelayCommand(BookmarkEntity, CanBookmarkEntity);
			EditHOneCommand = new RelayCommand(EditHOne);
			ReinitHOneCommand = new RelayCommand(ReinitHOne);
			CbPatternsGotFocusCommand = new RelayCommand<KeyboardFocusChangedEventArgs>(KeepTextBoxFocus);
			CbPatternsSelectionChanged = new RelayCommand<SelectionChangedEventArgs>(InsertPattern);
		}

		private void EditHOne()
		{
			IsEditingHOne = true;
		}

		/// <summary>
		/// Leaves H1 edit mode and copies the title, so later title edits flow into H1 again.
		/// </summary>
		private void ReinitHOne()
		{
			IsEditingHOne = false;
			HOne = Title;
		}

		/// <summary>
		/// Replaces the text span saved by KeepTextBoxFocus in the field named by
		/// txtboxSelectionPattern with the chosen pattern value. Example: Title "Buy  now", start
		/// 4, length 0, value "{City}" gives "Buy {City} now". Resetting SelectedIndex to -1 lets
		/// the same pattern be picked again, and the SelectionChanged it raises is ignored by the
		/// -1 guard.
		/// </summary>
		private void InsertPattern(SelectionChangedEventArgs e)
		{
			ComboBox cb = e.Source as ComboBox;

			if (cb.SelectedIndex != -1)
			{
				switch (txtboxSelectionPattern)
				{
					case "tbTitle":
						StringBuilder SblTitle = new StringBuilder(Title);
						SblTitle = SblTitle.Remove(indTxtSelection, lengthTxtSelection);
						SblTitle = SblTitle.Insert(indTxtSelection, ((PageMetadataPattern)e.AddedItems[0]).Value);
						Title = SblTitle.ToString();
						break;
					case "tbHOne":
						StringBuilder SblH1 = new StringBuilder(HOne);
						SblH1 = SblH1.Remove(indTxtSelection, lengthTxtSelection);
						SblH1 = SblH1.Insert(indTxtSelection, ((PageMetadataPattern)e.AddedItems[0]).Value);
						HOne = SblH1.ToString();
						break;
					case "tbDescription":
						StringBuilder SblDesc = new StringBuilder(Description);
						SblDesc = SblDesc.Remove(indTxtSelection, lengthTxtSelection);
						SblDesc = SblDesc.Insert(indTxtSelection, ((PageMetadataPattern)e.AddedItems[0]).Value);
						Description = SblDesc.ToString();
						break;
					case "tbMetaKwds":
						StringBuilder SblMK = new StringBuilder(MetaKeywords);
						SblMK = SblMK.Remove(indTxtSelection, lengthTxtSelection);
						SblMK = SblMK.Insert(indTxtSelection, ((PageMetadataPattern)e.AddedItems[0]).Value);
						MetaKeywords = SblMK.ToString();
						break;
				}
				cb.SelectedIndex = -1;
			}
		}

		private void KeepTextBoxFocus(KeyboardFocusChangedEventArgs e)
		{
			// Uses exact GetType comparisons, so subclasses of TextBox or ComboBox do not match;
			// the saved selection belongs to the text box being left.
			if (e.NewFocus != null && e.OldFocus != null && e.NewFocus.GetType() == typeof(ComboBox) && e.OldFocus.GetType() == typeof(TextBox))
			{
				TextBox oldTextBox = e.OldFocus as TextBox;
				txtboxSelectionPattern = oldTextBox.Name;
				indTxtSelection = oldTextBox.SelectionStart;
				lengthTxtSelection = oldTextBox.SelectionLength;
			}
		}
		private void LostTextBoxFocus(RoutedEventArgs e)
		{
		}

		private void BookmarkEntity()
		{
		}

		private bool CanBookmarkEntity()
		{
			return OxygenEntity.Id != -1 && !IsProduction;
		}

		private void RegisterMessages()
		{
			// Marks this instance dirty only when the event carries its own IdTask; the check is
			// deferred to ApplicationIdle on the dispatcher.
			Messenger.Default.Register<SetDirtyPageMetadataEvent>(this, evt =>
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
				{
					if (IdTask == evt.IdTask)
					{
						IsDirty = true;
					}
					return;
				}));
			});

			// AfterSaveEntity sends this to every PageMetadataViewModel, so an instance showing
			// the same entity reloads it, but only while it has no unsaved edits.
			Messenger.Default.Register<ModifyPageMetadataEvent>(this, evt =>
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
				{
					if (!IsDirty && evt.PageMetadata.Id == OxygenEntity.Id)
					{
						ReloadEntity();
					}
					return;
				}));
			});
		}

		private void PageMetadataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Enabling or disabling this editor is passed on to the context and domain children.
			if (e.PropertyName == IsEnabledPropertyName)
			{
				ContextVM.IsEnabled = IsEnabled;
				EntityDomainsVM.IsEnabled = IsEnabled;
			}
			if (e.PropertyName == "Title" && !IsEditingHOne && !_Init)
			{
				HOne = Title;
			}
		}

		/// <summary>
		/// Context changes mark dirty outside initialization, but fragments are updated in every
		/// case.
		/// </summary>
		private void OnContextCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (!_Init)
			{
				IsDirty = true;
			}
			UpdateFragments();
		}

		private void OnCollectionFragmentChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (!_Init)
			{
				IsDirty = true;
			}

			// Remove detaches the handler from the removed items and Add attaches it to the added items.
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (Fragment fragment in e.OldItems)
				{
					fragment.PropertyChanged -= FragmentPropertyChanged;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (Fragment fragment in e.NewItems)
				{
					fragment.PropertyChanged += FragmentPropertyChanged;
				}
			}
		}

		public void FragmentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!_Init)
			{
				IsDirty = true;
			}
		}

		/// <summary>
		/// Only a child turning dirty propagates; a child becoming clean does not clear this view
		/// model's IsDirty.
		/// </summary>
		public void ItemList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!_Init && e.PropertyName == "IsDirty" && ((BaseOxygenViewModel)sender).IsDirty) // because ContextCollection can be a child object
			{
				IsDirty = true;
			}
		}

		private void OnDomainCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (!_Init)
			{
				// Changes during _Init are ignored entirely; otherwise each change restarts the
				// 100 ms wait, so a burst of adds and removes yields a single call.
				_DebounceTimer.Debounce(100, // Debounce for 100 ms.
						 param => // Debounced method: OnDomainCollectionChanged.
						 {
							 IsDirty = true;
							 UpdateFragments();
						 },
						 null,
						 DispatcherPriority.ApplicationIdle,
						 null);
			}
		}

		protected override void NewEntity()
		{
			WindowManager.OpenNewEntityWindow(OxygenDataType.PageMetadata, -1);
		}

		#endregion

		#region Actions

		protected override bool BeforeDeleteEntity()
		{
			if (base.BeforeDeleteEntity())
			{
				// The id is stored before asking, and the user's answer decides whether the delete
				// goes ahead.
				_IdPageMetadataBeforeSave = OxygenEntity.Id;

				bool delete = MsgBoxService.AskYesNo("Delete This Page Metadata", "Do you want to delete this Page Metadata ?", "Are you sure?");

				return delete;
			}
			return false;
		}

		protected override void AfterDeleteEntity()
		{
			base.AfterDeleteEntity();

			// Domain view models receive an event without an id, while the bookmark tool gets the
			// id saved in BeforeDeleteEntity.
			Messenger.Default.Send<DeletePageEvent, DomainViewModel>(new DeletePageEvent());
			Messenger.Default.Send<DeletePageEvent, BookmarkToolViewModel>(new DeletePageEvent(_IdPageMetadataBeforeSave));
		}

		/// <summary>
		/// Requires a non-empty name, at least one domain and filled fragments for the current
		/// mode.
		/// </summary>
		private bool PageMetadataRulesCheckable()
		{
			if (!(string.IsNullOrEmpty(OxygenEntity.Name))
				&& EntityDomainsVM.DomainsVMCollection.Count > 0
				&& CheckIfFragmentsNotEmpty())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Brace counts must match, and each distinct text between braces must exist as a pattern
		/// value once wrapped in braces. Example: "{City} in {Region}" with only "{City}" defined
		/// returns false.
		/// </summary>
		private bool CheckPageMetadatasPattern(string strToCheck)
		{
			int nbOpenBrackets = strToCheck.Count(c => c == '{');
			if (strToCheck.Count(c => c == '}') != nbOpenBrackets)
				return false;
			Regex patternText = new Regex(@"(?<=\{)[^}]*(?=\})", RegexOptions.IgnoreCase);
			List<string> patterns = patternText.Matches(strToCheck).Cast<Match>().Select(m => m.Value).Distinct().ToList();
			if (patterns.Count > 0)
			{
				foreach (string pattern in patterns)
				{
					if (PageMetadataPatternCollection.FirstOrDefault(s => s.Value == ("{" + pattern + "}")) == null)
						return false;
				}
			}
			return true;
		}

		protected override bool BeforeSaveEntity()
		{
			// The entity is filled from the editor before any check, so the rules and collision
			// checks see current values; every path that does not reach the final saveEntity
			// result returns false.
			try
			{
				Log.Info("PageMetadataViewModel - Begin BeforeSaveEntity");
				bool saveEntity = true;

				///Paste
				IsPastingEntity = false;

				///Contexts
				if (OxygenEntity.Context != null)
				{
					// The existing context object is reused and refilled when present, and a new
					// one is created when it is null.
					OxygenEntity.Context.Clear();
				}
				else
				{
					OxygenEntity.Context = new Context();
				}

				OxygenEntity.Context.AddRange(ContextVM.ContextCollection);

				///Domains
				OxygenEntity.Domains.Clear();

				foreach (OxygenAdminDomain domain in EntityDomainsVM.DomainsCollection)
				{
					OxygenEntity.Domains.Add(domain);
				}
				if (IsInFreeFragmentMode)
				{
					// Only checked rows become localized names; unchecked domains rely on the
					// default name taken from FragmentPage.
					OxygenEntity.Fragment = new OxygenPageSpecificFragment(FragmentPage);

					foreach (Fragment fragment in FragmentCollection)
					{
						if (fragment.IsChecked)
						{
							OxygenEntity.Fragment.LocalizedNames.Add(fragment.DomainId, fragment.FragmentName);
						}
					}
				}
				else
				{
					OxygenEntity.Fragment = SelectedTechnicalFragment;
				}

				if (PageMetadataRulesCheckable())
				{
					string warningMsg;
					// Short-circuit: the confirmation dialog appears only when collisions were
					// found, showing the collected collision lines.
					if (CheckCustomFragmentValue(out warningMsg) || MsgBoxService.AskForConfirmation("Fragment Collisions Info", warningMsg, "Continue?"))
					{
						if (base.BeforeSaveEntity())
						{
							///Log + task
							if (OxygenEntity.Id != -1)
							{
								LogSaveViewModel LogSaveVM = new LogSaveViewModel();
								LogSaveView LogSaveWindow = new LogSaveView() { DataContext = LogSaveVM };
								LogSaveWindow.ShowDialog();
								saveEntity = (bool)LogSaveWindow.DialogResult;
								OxygenEntity.ChangeLogMessage = LogSaveVM.LogTxt;
							}

							return saveEntity;
						}
					}
				}
				else
				{
					// Each failing rule adds one line, and the patterns reminder is appended every
					// time.
					string warningMsg = (string.IsNullOrEmpty(OxygenEntity.Name) ? "- Le nom de la PageMetadata est vide\n" : "")
						+ (EntityDomainsVM.DomainsVMCollection.Count == 0 ? "- La liste des domaines est vide\n" : "")
						+ (!CheckIfFragmentsNotEmpty() ? "- Un des fragments / le fragment par défaut est vide\n" : "")
						+ "- Vérifiez les patterns";
					MsgBoxService.ShowError("Sauvegarde impossible :\n" + warningMsg);
				}
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
			}
			finally
			{
				Log.Info("PageMetadataViewModel - End BeforeSaveEntity");
			}

			//else return false
			return false;
		}

		protected override bool HandleErrorsOnSave(ExceptionFault error)
		{
			// The base handler runs first; the three fault types are then matched by full type
			// name, and each one shows its UI through the dispatcher, so the method returns
			// handled at once.
			bool handled = base.HandleErrorsOnSave(error);

			if (!handled)
			{
				if (error.Type == typeof(OxygenFragmentNameConflictException).FullName)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<string>(message =>
						{
							MessageWindow client = new MessageWindow("Save operation was aborted", message);
							client.ShowDialog();
						}), error.Message);

					handled = true;
				}
				else if (error.Type == typeof(OxygenPageMetadataNameConflictException).FullName)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<string>(message =>
						{
							MessageWindow client = new MessageWindow("Save operation was aborted", message);
							client.ShowDialog();
						}), error.Message);

					handled = true;
				}
				else if (error.Type == typeof(OxygenPageMetadataConflictException).FullName)
				{
					// The conflicting entities are shown in a results tree, and if the user
					// accepts the dialog, SaveEntity(true, true) is issued again.
					OxygenPageMetadataConflictExceptionFault conflictExceptionFault = error as OxygenPageMetadataConflictExceptionFault;

					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
						new Action<OxygenPageMetadataConflictExceptionFault>(currenterror =>
						{
							List<BaseOxygenContextualEntity> entities = new List<BaseOxygenContextualEntity>();

							foreach (var metadata in currenterror.PageMetadatasInConflict)
							{
								entities.Add(metadata);
							}

							PagesConflictExceptionViewModel PagesConflictVM = new PagesConflictExceptionViewModel();
							var metadataroots = new ResultsTree(entities, PagesConflictVM.FilterSettings);
							PagesConflictVM.RootsCollection.Add(metadataroots);

							PagesConflictExceptionView PagesConflictV = new PagesConflictExceptionView() { DataContext = PagesConflictVM };
							PagesConflictV.ShowDialog();

							if (PagesConflictV.DialogResult.Value)
								SaveEntity(true, true);
						}), conflictExceptionFault);

					handled = true;
				}

			}

			return handled;
		}

		protected override void AfterSaveEntity()
		{
			base.AfterSaveEntity();
			// Every open PageMetadataViewModel and the bookmark tool are told about the saved
			// entity; see the ModifyPageMetadataEvent handler in RegisterMessages.
			Messenger.Default.Send<ModifyPageMetadataEvent, PageMetadataViewModel>(new ModifyPageMetadataEvent(OxygenEntity));
			Messenger.Default.Send<ModifyPageMetadataEvent, BookmarkToolViewModel>(new ModifyPageMetadataEvent(OxygenEntity));
		}

		protected override bool BeforeGetEntity(int id)
		{
			// Setting _Init before the load keeps the collection and property changes during
			// loading from marking the editor dirty.
			_Init = true;
			return base.BeforeGetEntity(id);
		}

		protected override void AfterGetEntity()
		{
			//title = h1
			if (OxygenEntity.Title == OxygenEntity.HOne)
			{
				IsEditingHOne = false;
			}
			else
			{
				IsEditingHOne = true;
			}
			_Init = false;
			base.AfterGetEntity();

			// Pasting turns the loaded source into a new copy. Example: source domains {3, 5} with
			// DomainAfterPaste 7 gives {3, 5, 7}, while DomainAfterPaste 5 leaves the list
			// unchanged.
			if (IsPastingEntity && OxygenEntity.Id != -1)
			{
				try
				{
					Log.Info("PageMetadataViewModel - begin AfterGetEntity (paste)");

					OxygenEntity.Id = -1;
					OxygenEntity.Context = ContextAfterPaste;
					ContextVM.Reset(OxygenEntity.Context);
					if (OxygenEntity.Domains.All(d => d.Id != DomainAfterPaste.Id))
					{
						OxygenEntity.Domains.Add(DomainAfterPaste);
					}
					EntityDomainsVM.Reset(OxygenEntity.Domains);
					ChangeLogs.Clear();
				}
				catch (Exception ex)
				{
					_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
				}
				finally
				{
					Log.Info("PageMetadataViewModel - end AfterGetEntity (paste)");
				}
			}
			else
			{
				// The normal branch resets IsDirty later on the dispatcher at ContextIdle priority
				// instead of at once.
				_dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
					new Action(() =>
					{
						try
						{
							IsDirty = IsPastingEntity;
						}
						catch (Exception ex)
						{
							_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
						}
						finally
						{
							Log.Info("PageMetadataViewModel - end AfterGetEntity (std)");
						}
					}));
			}
		}

		protected override void OnOxygenEntityChanged()
		{
			Log.Info("PageMetadataViewModel - Begin OnOxygenEntityChanged");
			try
			{
				// Each bound property is raised so the view rereads it from the new entity; the
				// child resets are queued at ApplicationIdle.
				base.OnOxygenEntityChanged();

				RaisePropertyChanged("IsEditingPageMetadata");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Version");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("MetaKeywords");
				RaisePropertyChanged("HOne");
				RaisePropertyChanged("Title");

				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
				{
					if (OxygenEntity.Context != null)
					{
						ContextVM.Reset(OxygenEntity.Context);
					}

					EntityDomainsVM.Reset(OxygenEntity.Domains);

					// The fragment's runtime type picks the mode. The instance with the same
					// FragmentId from the fetched list is preferred so the combo box can show it,
					// falling back to the entity's own instance.
					OxygenPageTechnicalFragment techFrag = OxygenEntity.Fragment as OxygenPageTechnicalFragment;

					if (techFrag != null)
					{
						IsInFreeFragmentMode = false;
						OxygenPageTechnicalFragment competitor = TechnicalFragmentsCollection.FirstOrDefault(frag => frag.FragmentId == techFrag.FragmentId);

						if (competitor != null)
						{
							SelectedTechnicalFragment = competitor;
						}
						else
						{
							SelectedTechnicalFragment = techFrag;
						}
					}
					else if (OxygenEntity.Fragment != null)
					{
						IsInFreeFragmentMode = true;

						// Localized names for domains not in the entity's domain list are dropped;
						// matching rows are updated or added as checked. FragmentPage is set
						// afterwards so it only touches unchecked rows, and UpdateFragments then
						// adds rows for the remaining domains and removes stale ones.
						foreach (KeyValuePair<int, string> localizedFragment in OxygenEntity.Fragment.LocalizedNames)
						{
							OxygenAdminDomain domain = EntityDomainsVM.DomainsCollection.FirstOrDefault(d => d.Id == localizedFragment.Key);

							if (domain != null)
							{
								Fragment fragment = FragmentCollection.FirstOrDefault(frg => frg.DomainId == domain.Id);
								if (fragment == null)
								{
									FragmentCollection.Add(new Fragment(localizedFragment.Key,
																		domain.Name,
																		domain.Type.ToString(),
																		localizedFragment.Value,
																		true,
																		!IsProduction));
								}
								else
								{
									fragment.FragmentName = localizedFragment.Value;
									fragment.IsChecked = true;
								}
							}

						}
						FragmentPage = OxygenEntity.Fragment.DefaultName;
						UpdateFragments();
					}

					ChangeLogs.Clear();
					if (OxygenEntity.ChangeLogs != null)
					{
						foreach (ChangeLog changeLog in OxygenEntity.ChangeLogs)
						{
							ChangeLogs.Add(new ChangeLogVM(changeLog));
						}
					}
					ReloadCommand.RaiseCanExecuteChanged();
					// A pasted copy starts dirty because it is not saved yet, while a normal load
					// ends clean.
					IsDirty = IsPastingEntity;
				}));
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
			}
			finally
			{
				Log.Info("PageMetadataViewModel - End OnOxygenEntityChanged");
			}
		}

		/// <summary>
		/// Returns true when all fragments are filled. In free mode every localized name and the
		/// default must be non-blank after Trim (example: default "shoes" with one name "  " gives
		/// false), and in technical mode a fragment must be selected.
		/// </summary>
		private bool CheckIfFragmentsNotEmpty()
		{
			bool isNull = true;

			if (IsInFreeFragmentMode)
			{
				var fragments = OxygenEntity.Fragment.LocalizedNames;
				bool isEmpty = false;
				foreach (var keyValuePair in fragments)
				{
					if (string.IsNullOrEmpty(keyValuePair.Value.Trim()))
						isEmpty = true;
				}

				bool isFragmentDefaultEmpty = string.IsNullOrEmpty(OxygenEntity.Fragment.DefaultName.Trim());

				isNull = !(isEmpty || isFragmentDefaultEmpty);
			}
			else
			{
				isNull = SelectedTechnicalFragment != null;
			}

			return isNull;
		}

		/// <summary>
		/// Only free mode is checked. For every technical fragment and domain, the custom name is
		/// compared with the technical name case-insensitively, and each collision adds a line.
		/// Example: custom "Shoes" against technical "shoes" in the same domain gives a line and a
		/// false result, while technical mode returns true with a null message.
		/// </summary>
		private bool CheckCustomFragmentValue(out string message)
		{
			bool result = true;
			message = null;

			if (IsInFreeFragmentMode)
			{
				string msg = "The custom fragment {0} for domain {1} collides with the technical fragment {2}" + Environment.NewLine;
				StringBuilder mySB = new StringBuilder();

				foreach (OxygenPageTechnicalFragment fragment in TechnicalFragmentsCollection)
				{
					foreach (OxygenAdminDomain domain in EntityDomainsVM.DomainsCollection)
					{
						string valueCustomFragment = OxygenEntity.Fragment.GetName(domain.Id);
						string valueTechnicalFragment = fragment.GetName(domain.Id);
						if (string.Equals(valueCustomFragment, valueTechnicalFragment, StringComparison.OrdinalIgnoreCase))
						{
							mySB.AppendFormat(msg, valueCustomFragment, domain.Name, fragment.DefaultName);
							result = false;
						}
					}
				}
				message = mySB.ToString();
			}
			return result;
		}

		/// <summary>
		/// Custom rows are updated before technical ones, and exceptions are shown in a message box
		/// instead of propagating to the collection handlers.
		/// </summary>
		private void UpdateFragments()
		{
			Log.Info("PageMetadataViewModel - Begin UpdateFragments");
			try
			{
				UpdateCustomFragments();
				UpdateTechnicalFragments();
			}
			catch (Exception ex)
			{
				_dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
			}
			finally
			{
				Log.Info("PageMetadataViewModel - End UpdateFragments");
			}
		}

		/// <summary>
		/// Remove Fragment not present canonical datamodel (= removed from head)
		/// Add Fragment present in canonical datamodel 
		/// </summary>
		private void UpdateCustomFragments()
		{
			// Stale rows are collected first because the collection cannot be modified while it is
			// enumerated. Each Remove or Add raises OnCollectionFragmentChanged, which marks the
			// editor dirty and detaches or attaches the row handler, and new rows start unchecked
			// with FragmentPage as their name.
			List<Fragment> fragmentsToRemove = new List<Fragment>();

			foreach (Fragment fragment in FragmentCollection)
			{
				if (EntityDomainsVM.DomainsVMCollection.FirstOrDefault(d => d.Id == fragment.DomainId) == null)
				{
					fragmentsToRemove.Add(fragment);
				}
			}

			foreach (Fragment fragment in fragmentsToRemove)
			{
				FragmentCollection.Remove(fragment);
			}

			foreach (DomainItemViewModel domain in EntityDomainsVM.DomainsVMCollection)
			{
				if (FragmentCollection.FirstOrDefault(f => f.DomainId == domain.Id) == null)
				{
					FragmentCollection.Add(new Fragment(domain.Id,
														domain.Name,
														domain.Type.ToString(),
														FragmentPage,
														false,
														!IsProduction));
				}
			}
		}

		/// <summary>
		/// Remove Fragment not present canonical datamodel (= removed from head)
		/// Add Fragment present in canonical datamodel 
		/// </summary>
		private void UpdateTechnicalFragments()
		{
			// Matched against DomainsCollection rather than DomainsVMCollection; rows for new
			// domains are added only while a technical fragment is selected.
			List<Fragment> fragmentsToRemove = new List<Fragment>();

			foreach (Fragment frag in TechnicalFragmentsTranslationCollection)
			{
				if (!EntityDomainsVM.DomainsCollection.Any(d => d.Id == frag.DomainId))
				{
					fragmentsToRemove.Add(frag);
				}
			}

			foreach (Fragment frag in fragmentsToRemove)
			{
				TechnicalFragmentsTranslationCollection.Remove(frag);
			}
			foreach (OxygenAdminDomain domain in EntityDomainsVM.DomainsCollection)
			{
				if (_selectedTechnicalFragment != null && !TechnicalFragmentsTranslationCollection.Any(f => f.DomainId == domain.Id))
				{
					TechnicalFragmentsTranslationCollection.Add(new Fragment(domain.Id, domain.Name, domain.Type.ToString(), _selectedTechnicalFragment.GetName(domain.Id), false, false));
				}
			}
		}

		#endregion

		#region INotifyPropertyChanged

		public override void RemoveEventHandler()
		{
			// Detaching handlers here also disposes this view model, so both steps happen
			// together.
			base.RemoveEventHandler();
			Dispose();
		}

		public void Dispose()
		{
			// Removes the handlers the constructor attached, so the child view models and
			// collections stop calling into this instance.
			PropertyChanged -= PageMetadataViewModel_PropertyChanged;
			ContextVM.ContextCollection.CollectionChanged -= OnContextCollectionChanged;
			ContextVM.PropertyChanged -= ItemList_PropertyChanged;
			EntityDomainsVM.DomainsVMCollection.CollectionChanged -= OnDomainCollectionChanged;
			FragmentCollection.CollectionChanged -= OnCollectionFragmentChanged;
			GC.SuppressFinalize(this);
		}

		#endregion INotifyPropertyChanged
	}
}
