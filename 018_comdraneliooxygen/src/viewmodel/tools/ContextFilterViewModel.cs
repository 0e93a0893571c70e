/*
 * Lets the user choose a data type, fetches the matching context elements from the admin entity
 * service, and lets them copy a chosen value into a sorted context list. Setting SelectedDataType
 * to anything but None calls FillValues, which tags the request with a new Guid. The callback runs
 * off the UI thread and ignores any reply whose task id no longer matches, so only the latest
 * request refills ValuesCollection. Results and errors are posted to the dispatcher at
 * ApplicationIdle priority, and errors are rethrown there. AddFilter and RemoveFilter only toggle
 * IsEnabled.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.ServiceModel;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using com.dranelio.business.admin;
using com.dranelio.enums;
using com.dranelio.toolkit;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.asynchronous.wcf;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// </summary>
    public class ContextFilterViewModel : BaseOxygenViewModel
    {
        #region Properties

        public ObservableCollection<IOxygenAdminContextElement> ContextCollection
        {
            get;
            set;
        }
        public ObservableCollection<IOxygenAdminContextElement> ValuesCollection
        {
            get;
            set;
        }

        public const string IsEnabledPropertyName = "IsEnabled";
        private bool _isEnabled;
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

        public const string SelectedDataTypePropertyName = "SelectedDataType";
        /// <summary>
        /// Starts at INVALID, so assigning INVALID returns early and starts no fetch.
        /// </summary>
        private TypeNu _SelectedDataType = TypeNu.INVALID;
        public TypeNu SelectedDataType
        {
            get
            {
                return _SelectedDataType;
            }
            set
            {
                if (_SelectedDataType == value)
                {
                    return;
                }
                _SelectedDataType = value;
                RaisePropertyChanged(SelectedDataTypePropertyName);
                // Choosing None leaves ValuesCollection as it was; every other new value starts a
                // fetch.
                if (_SelectedDataType != TypeNu.None)
                {
                    FillValues();
                }
            }
        }

        public const string SelectedValuePropertyName = "SelectedValue";
        private IOxygenAdminContextElement _SelectedValue;
        public IOxygenAdminContextElement SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                if (_SelectedValue == value)
                {
                    return;
                }

                _SelectedValue = value;
                RaisePropertyChanged(SelectedValuePropertyName);
            }
        }
        #endregion

        public ICommand AddFilterCommand
        {
            get;
            private set;
        }

        public ICommand RemoveFilterCommand
        {
            get;
            private set;
        }

        public ICommand AddAxeToContextCommand
        {
            get;
            private set;
        }

        #region Constructors
        public ContextFilterViewModel()
        {
            // The collection is created as the sorted subtype, so values added by AddAxeToContext
            // go through SortedObservableCollection.
            ContextCollection = new SortedObservableCollection<IOxygenAdminContextElement>();
            ValuesCollection = new ObservableCollection<IOxygenAdminContextElement>();
            InitializeCommands();
        }

        #endregion

        #region Methodes

        protected override void InitializeCommands()
        {
            base.InitializeCommands();

            // Each command is created once here, and the constructor calls this method after both
            // collections exist.
            this.AddFilterCommand = new RelayCommand(AddFilter);
            this.RemoveFilterCommand = new RelayCommand(RemoveFilter);
            this.AddAxeToContextCommand = new RelayCommand(AddAxeToContext);
        }

        private void AddFilter()
        {
            IsEnabled = true;
        }


        private void RemoveFilter()
        {
            IsEnabled = false;
        }


        private void AddAxeToContext()
        {
            // A null selection does nothing, and a value the collection already Contains is not
            // added again, so the list never holds duplicates by that equality.
            if (this.SelectedValue != null && !ContextCollection.Contains(this.SelectedValue))
            {
                this.ContextCollection.Add(SelectedValue);
            }
        }

        /// <summary>
        /// Holds the id of the most recent FindEntity request and is overwritten on every
        /// FillValues call, so replies to earlier requests fail the check in the callback.
        /// </summary>
        private Guid _currentSearchTask;

        private void FillValues()
        {
            _currentSearchTask = Guid.NewGuid();
            // Only the data type is sent; the search string is empty, so no text narrows the
            // query.
            FindEntityParameters parameters = new FindEntityParameters() { DataTypeFilter = SelectedDataType, SearchString = string.Empty };
            try
            {
                AdminBusinessEntityServiceClient client = OxygenClientHelper<AdminBusinessEntityServiceClient>.GetClient();
                // The client is passed as the async state so the callback can end the call on it
                // and then close it.
                client.BeginFindEntity(parameters, _currentSearchTask, OnAdminServiceClientEndFindEntity, client);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void OnAdminServiceClientEndFindEntity(IAsyncResult asyncResult)
        {
            AdminBusinessEntityServiceClient client = asyncResult.AsyncState as AdminBusinessEntityServiceClient;
            try
            {
                var result = client.EndFindEntity(asyncResult);
                // Example: the user picks type A and then type B before A's reply arrives; the id
                // is now B's, so A's late reply is dropped and the list is not overwritten.
                // Cancelled replies are dropped too.
                if (result.TaskId.Equals(_currentSearchTask) && !result.Cancelled)
                {
                    if (result.Error != null)
                    {
                        // The fault is thrown inside a dispatcher action, so it is raised on the
                        // UI thread and not on the callback's thread.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                        {
                            // The clear and refill run on the dispatcher because ValuesCollection
                            // is bound to the view; the old values are replaced, not merged.
                            ValuesCollection.Clear();
                            foreach (var i in result.Result)
                                ValuesCollection.Add(i);
                        }));
                    }
                }
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((Exception error) => { throw new GuiException(error); }), exception);
            }
            finally
            {
                // Runs on success, on a stale reply and on failure alike, so each request's client
                // is closed exactly once here.
                OxygenClientHelper<AdminBusinessEntityServiceClient>.CloseClient(client);
            }
        }

        #endregion
    }
}
