/*
 * Runs an asynchronous entity search against a WCF admin service and shows the outcome in the main
 * window's find-results tool. Search puts the tool into its searching state and stamps the request
 * with a fresh task id. It takes the filter from the subclass and starts the call, passing the
 * client as its async state. The completion callback drops replies that are cancelled or no longer
 * the latest, and sends results or errors to the dispatcher. UpdateSearchResults then fills the
 * results view model, and ResetSearchingUI re-enables searching.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.asynchronous.wcf;
using GalaSoft.MvvmLight.Command;
using com.dranelio.toolkit.wpf.exception;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// T is the service client; the constraints let the helper create it and let Search begin and
    /// end the find call on it, so subclasses only supply CreateParameters.
    /// </summary>
    public abstract class BaseSearchToolViewModel<T> : BaseOxygenViewModel where T : class, ISecuredClient,IBaseOxygenEntityService,new()
    {
        /// <summary>
        /// Id of the latest search; a reply whose TaskId differs comes from an earlier request and
        /// is ignored.
        /// </summary>
        protected Guid _currentSearchTask;
        public const string SearchTextPropertyName = "SearchText";

        public string SearchText
        {
            get
            {
                return _SearchText;
            }
            set
            {
                if (_SearchText == value)
                {
                    return;
                }
                _SearchText = value;
                RaisePropertyChanged(SearchTextPropertyName);
            }
        }

        private Boolean canSearch = true;
        private String _SearchText = string.Empty;

        public BaseSearchToolViewModel()
        {

        }

        public RelayCommand SearchCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        protected override void InitializeCommands()
        {
            SearchCommand = new RelayCommand(Search, CanSearch);
            CancelCommand = new RelayCommand(Cancel, CanCancel);
        }

        protected virtual void Search()
        {
            try
            {
                // The searching state is queued on the dispatcher, so it takes effect after this
                // method returns.
                SetSearchingUI();
                _currentSearchTask = Guid.NewGuid();
                FindOxygenEntitiesParameters parameters = CreateParameters();
                currentSearchType = parameters.DataTypeFilter;
                T client = OxygenClientHelper<T>.GetClient();
                // The client travels as the async state so the callback can end the call and close
                // that same instance.
                client.BeginFindOxygenEntities(parameters, _currentSearchTask, OnAdminServiceClientEndFindEntity, client);
            }
            catch (Exception ex)
            {
                // Throwing inside the dispatcher action raises the error on the UI thread at idle
                // priority; the UI is reset here because no callback will follow.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error => { throw new GuiException(error); }), ex);
                ResetSearchingUI();
            }
        }

        private void OnAdminServiceClientEndFindEntity(IAsyncResult asyncResult)
        {
            T client = asyncResult.AsyncState as T;
            try
            {
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> result = client.EndFindOxygenEntities(asyncResult);
                // Example: searches A then B start; if A's reply arrives after B began, its id no
                // longer matches _currentSearchTask and nothing is shown.
                if (result.TaskId == _currentSearchTask && !result.Cancelled)
                {
                    if (result.Error != null)
                    {
                        // Service faults are wrapped in FaultException and raised as
                        // BusinessException on the UI thread, since this callback may run off it.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<IEnumerable<IOxygenSearchable>>(UpdateSearchResults), result.Result);
                    }
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error => { throw new GuiException(error); }), ex);
            }
            finally
            {
                // Runs whether the reply was shown, skipped or failed, so the adorner is hidden
                // and the client handed back to the helper each time.
                ResetSearchingUI();
                OxygenClientHelper<T>.CloseClient(client);
            }
        }

        protected void UpdateSearchResults(IEnumerable<IOxygenSearchable> entities)
        {
            OxygenApplication.Current.MainWindow.FindResultsTool.Visibility = System.Windows.Visibility.Visible;
            // A null result clears the results view model and selects the Equires tab; any
            // non-null sequence, even an empty one, is loaded and the O2res tab is selected.
            if (entities == null)
            {
                ViewModelLocator vml = new ViewModelLocator();
                vml.ResultsToolVM.ResetO2Searcheable();
                ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).Equires.IsSelected = true;
            }
            else
            {
                ViewModelLocator vml = new ViewModelLocator();
                vml.ResultsToolVM.LoadSearcheable(entities, true, currentSearchType);
                ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).O2res.IsSelected = true;
            }
            OxygenApplication.Current.MainWindow.FindResultsTool.Focus();
        }

        private bool CanSearch()
        {
            return canSearch;
        }

        private void Cancel()
        {
        }

        private bool CanCancel()
        {
            return true;
        }

        
        protected void SetSearchingUI()
        {
            _dispatcher.BeginInvoke(new Action(() =>
                {
                    OxygenApplication.Current.MainWindow.FindResultsTool.Visibility = System.Windows.Visibility.Visible;
                    OxygenApplication.Current.MainWindow.FindResultsTool.Activate();
                    canSearch = false;
                    ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).O2res.IsSelected = true;
                    ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).ShowSearchingAdorner();
                })
            );
        }

        protected void ResetSearchingUI()
        {
            _dispatcher.BeginInvoke(new Action(() =>
                {
                    canSearch = true;
                    ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).HideSearchingAdorner();
                })
            );
        }

        /// <summary>
        /// Written by Search and read by UpdateSearchResults, so it holds the data type filter of
        /// the most recent request.
        /// </summary>
        internal OxygenDataType currentSearchType;

        /// <summary>
        /// Called at the start of every Search, so the filter uses the property values at that
        /// moment.
        /// </summary>
        protected abstract FindOxygenEntitiesParameters CreateParameters();
    }
}
