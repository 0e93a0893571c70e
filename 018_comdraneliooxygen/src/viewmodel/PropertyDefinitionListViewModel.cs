/*
 * Loads property definitions from a service without blocking the constructor, then shows them as a
 * bindable list with a current selection and an open command. The constructor wires the command
 * and starts the load. InitializeList begins the service call and passes the client along as the
 * async state. The callback ends the call, queues either the results or the error onto the
 * dispatcher at idle priority, and closes the client. Failures anywhere on this path are rethrown
 * inside dispatcher actions, so they surface as GuiException or BusinessException on the
 * dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.viewmodel
{
    public class PropertyDefinitionListViewModel : BaseOxygenViewModel
    {

        #region PropertyDefinitions
        
        public const string PropertyDefinitionListPropertyName = "PropertyDefinitionList";
        /// <summary>
        /// Initialized inline so the collection exists before the callback fills it; items are only
        /// added inside dispatcher actions.
        /// </summary>
        public ObservableCollection<OxygenAdminPropertyDefinition> PropertyDefinitionList { get; set; } = 
            new ObservableCollection<OxygenAdminPropertyDefinition>();

        public const string SelectedPropertyDefinitionPropertyName = "SelectedPropertyDefinition";
        private OxygenAdminPropertyDefinition _selectedPropertyDefinition;

        #endregion

        #region Constructors

        public PropertyDefinitionListViewModel()
        {
            // Commands are created before the load starts; the load only begins the call and
            // returns at once, so the list is still empty when construction finishes.
            InitializeCommands();
            InitializeList();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Sets and gets the SelectedPropertyDefinition property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public OxygenAdminPropertyDefinition SelectedPropertyDefinition
        {
            get
            {
                return _selectedPropertyDefinition;
            }

            set
            {
                // Assigning a value equal to the current one by == returns early, so no
                // PropertyChanged is raised for it.
                if (_selectedPropertyDefinition == value)
                {
                    return;
                }

                _selectedPropertyDefinition = value;

                RaisePropertyChanged(SelectedPropertyDefinitionPropertyName);
            }
        }

        #endregion

        #region commands

        public RelayCommand<OxygenAdminPropertyDefinition> OpenCommand
        {
            get; private set;
        }

        #endregion

        #region Initialisation

        protected override void InitializeCommands()
        {
            this.OpenCommand = new RelayCommand<OxygenAdminPropertyDefinition>(OpenPropertyDefinition);
        }

        /// <summary>
        /// Charge la liste des définitions de propriétés.
        /// </summary>
        private void InitializeList()
        {
            Log.Info("PropertyDefinitionListViewModel - Begin InitializeList");
            try
            {
                // A fresh Guid is created for every load and handed to the service with the
                // request.
                this._currentTaskId = Guid.NewGuid();
                OxygenPropertyDefinitionServiceClient service = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
                // The client is passed as the async state so the callback can end the call on, and
                // close, the same instance.
                service.BeginGetOxygenListEntity(this._currentTaskId, OnOxygenPropertyDefinitionListInitialized, service);
            }
            catch (Exception ex)
            {
                // The exception is rethrown inside a dispatcher action, so it is raised on the
                // dispatcher thread and not on the thread that caught it.
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
        }

        void OnOxygenPropertyDefinitionListInitialized(IAsyncResult asyncResult)
        {
            OxygenPropertyDefinitionServiceClient serviceClient = null;
            try
            {
                serviceClient = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<List<OxygenAdminPropertyDefinition>> result = serviceClient.EndGetOxygenListEntity(asyncResult);

                // Service failures come back in result.Error rather than as a thrown exception;
                // they are wrapped in a FaultException and rethrown on the dispatcher as a
                // BusinessException.
                if (result.Error != null)
                {
                    this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);

                }
                else
                {
                    // Adding items is queued onto the dispatcher, so the bound collection is
                    // changed on the dispatcher thread.
                    this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (var propertyDefinition in result.Result)
                        {
                            PropertyDefinitionList.Add(propertyDefinition);
                        }

                    }));

                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("PropertyDefinitionListViewModel - End OnOxygenPropertyDefinitionListInitialized");
                // Runs whether the call succeeded or failed, so the client is closed after every
                // completed callback.
                OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(serviceClient);
            }
        }

        private void OpenPropertyDefinition(OxygenAdminPropertyDefinition propertyDefinition)
        {
            // An explicit command parameter wins; with a null parameter the current selection is
            // opened, and if both are null nothing happens.
            OxygenAdminPropertyDefinition definition = propertyDefinition ?? this.SelectedPropertyDefinition;
            if (definition != null)
            {
                WindowManager.OpenEntityWindow(definition, false, false);
            }
        }

        #endregion

    }
}
