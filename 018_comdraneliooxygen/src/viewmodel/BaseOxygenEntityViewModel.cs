/*
 * Base view model for an entity tab that subscribes to the main window's Closing event unless its
 * type is GadgetLayoutWindow. On close it asks whether to discard unsaved changes and cancels the
 * close if the user declines. When the close goes ahead for a template entity with a real id, it
 * releases the template lock for the current user. It also keeps a production flag whose changes
 * swap the label of a prod/dev button, and RemoveEventHandler detaches the Closing handler, which
 * otherwise keeps the view model referenced by the main window.
 */
using System.ComponentModel;
using System.Windows;
using com.dranelio.logging;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel
{
    public abstract class BaseOxygenEntityViewModel : BaseOxygenViewModel
    {
        // Représente l'entity non typé pour y accéder ex : IEvent, IProject, ICompetition
        public IOxygenEntity _weakTypedEntity;

        /// <summary>
        /// Holds the type passed to the constructor; the parameterless constructor leaves it
        /// NotSet.
        /// </summary>
        public OxygenDataType _type;

        #region Constructeur

        #region Public

        public BaseOxygenEntityViewModel()
            : this(OxygenDataType.NotSet)
        {

        }

        #endregion

        public bool AllowEditing = true;

        /// <summary>
        /// Application.Current.MainWindow must already exist here, since the subscription
        /// dereferences it.
        /// </summary>
        public BaseOxygenEntityViewModel(OxygenDataType type)
        {
            // Le GadgetLayoutWindow étant la vue permettant d'editer les "Properties" on ne l'ecoute pas.
            if (type != OxygenDataType.GadgetLayoutWindow)
            {
                Application.Current.MainWindow.Closing += MainWindow_Closing;
            }

            _type = type;
        }

        #endregion

        public bool IsPastingEntity;

        #region Commands

        public RelayCommand ShowProdDevCommand { get; protected set; }

        #endregion

        #region Methods

        #region Public

        public abstract void GetEntity(int id);

        public virtual void RemoveEventHandler()
        {
            Application.Current.MainWindow.Closing -= MainWindow_Closing;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// All subscribed view models share one CancelEventArgs, so once an earlier handler has
        /// cancelled, this one neither prompts nor unlocks.
        /// </summary>
        public virtual void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Empty strings are used when no entity is loaded, so the prompt and log still format.
            string name = _weakTypedEntity == null ? string.Empty : _weakTypedEntity.Name;
            string type = _weakTypedEntity == null ? string.Empty : _weakTypedEntity.DataType.ToString();

            if (IsDirty && !e.Cancel)
            {
                // The pane is brought forward so the user sees which tab the prompt is about.
                WindowManager.ActivatePane(this);
                
                // Yes lets the close continue; No sets Cancel, which keeps the window open and
                // stops later handlers from prompting.
                if (MsgBoxService.AskYesNo("Warning", $"Unsaved: {name}, data will be lost!", "Do you want to continue ?"))
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }

            if (e.Cancel == false)
            {
                Log.Info("MainWindow_Closing - Fermeture de l'application => onglet qui a pour nom {0} et type {1}", name, type);

                // si le template est locké et qu'on peut l'unlocker => on le fait détenir
                if (_weakTypedEntity != null && _weakTypedEntity.DataType == OxygenDataType.Template
                    && _weakTypedEntity.Id != -1 && ((TemplateViewModel)(object)this).IsEnabled)
                {
                    // The cast through object lets this base class read IsEnabled from the
                    // TemplateViewModel subclass before unlocking.
                    WindowManager.UnlockTemplate(_weakTypedEntity.Id, OxygenApplication.Current.AppClient.CurrentUserContactable);
                }
            }
        }

        #endregion

        #endregion

        #region Properties
        public const string IsProductionPropertyName = "IsProduction";

        private bool _isProduction;

        public bool IsProduction
        {
            get
            {
                return _isProduction;
            }

            set
            {
                // Setting the same value returns early, so neither the label nor the notification
                // fires.
                if (_isProduction == value)
                {
                    return;
                }

                _isProduction = value;
                OnIsProductionChanged();
            }
        }

        /// <summary>
        /// Updates the button label before raising IsProduction, e.g. true gives " Prod =&gt; Dev
        /// "; an override replaces both unless it calls the base.
        /// </summary>
        protected virtual void OnIsProductionChanged()
        {
            if (_isProduction)
            {
                ButtonProddevContent = " Prod => Dev ";
            }
            else
            {
                ButtonProddevContent = " Dev => Prod ";
            }

            RaisePropertyChanged(IsProductionPropertyName);
        }

        public const string ButtonProddevContentPropertyName = "ButtonProddevContent";

        /// <summary>
        /// Starts with the Dev label because _isProduction starts false, keeping the two in step.
        /// </summary>
        private string _buttonProddevContent = " Dev => Prod ";

        public string ButtonProddevContent
        {
            get
            {
                return _buttonProddevContent;
            }

            set
            {
                if (_buttonProddevContent == value)
                {
                    return;
                }

                _buttonProddevContent = value;
                RaisePropertyChanged(ButtonProddevContentPropertyName);
            }
        }
        #endregion
    }
}
