/*
 * Runs a URL search against the page service. Search marks the UI busy, tags the request with a
 * fresh task id, normalises the URL and starts an asynchronous GetEntities call. The callback
 * hands either the results or the error to the dispatcher. Only the reply to the most recent
 * search is used, and the busy state is reset and the client closed whatever the outcome.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Threading;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class UrlSearchToolViewModel : BaseSearchToolViewModel<OxygenPageServiceClient>
    {
        public DomainType SelectedDomainType
        {
            get
            {
                return _DomainType;
            }
            set
            {
                if (_DomainType == value)
                {
                    return;
                }

                _DomainType = value;

                RaisePropertyChanged("SelectedDomainType");
            }
        }

        public ObservableCollection<DomainType> AvailableDomainTypes
        {
            get
            {
                return _AvailableDomainTypes;
            }
        }

        public UrlSearchToolViewModel()
        {
            currentSearchType = OxygenDataType.Domain;
            // Every DomainType value is offered, and SelectedDomainType holds the enum's default
            // until the user picks one.
            foreach (DomainType item in Enum.GetValues(typeof(DomainType)))
            {
                AvailableDomainTypes.Add(item);
            }
        }

        #region member variables

        private DomainType _DomainType;
        private ObservableCollection<DomainType> _AvailableDomainTypes = new ObservableCollection<DomainType>();

        #endregion

        protected override void Search()
        {
            SetSearchingUI();
            // Each search gets a new Guid, so a reply from an earlier, slower request no longer
            // matches and is ignored in the callback.
            _currentSearchTask = Guid.NewGuid();

            // Get client
            OxygenPageServiceClient wcfClient = OxygenClientHelper<OxygenPageServiceClient>.GetClient();

            if (SearchText.Contains("://") == false)
                SearchText = "http://" + SearchText;

            GetEntitiesParameters getEntitiesParameters = new GetEntitiesParameters();
            getEntitiesParameters.Url = SearchText;
            getEntitiesParameters.DomainType = SelectedDomainType;

            // The client is passed as the async state so the callback can end the call on the same
            // instance and then close it.
            wcfClient.BeginGetEntities(getEntitiesParameters, _currentSearchTask, OnAdminServiceClientEndGetEntities, wcfClient);
        }

        /// <summary>
        /// The URL search overrides Search and asks GetEntities, not FindOxygenEntities.
        /// </summary>
        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            throw new NotSupportedException();
        }

        private void OnAdminServiceClientEndGetEntities(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient wcfOxygenAdminClient = asyncResult.AsyncState as OxygenPageServiceClient;
            try
            {
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> endInvokeResult = wcfOxygenAdminClient.EndGetEntities(asyncResult);

                // Stale or cancelled replies are dropped without notice, though the finally block
                // below still runs for them.
                if (endInvokeResult.TaskId == _currentSearchTask && endInvokeResult.Cancelled == false)
                {
                    if (endInvokeResult.Error != null)
                    {
                        // The error is rethrown as a BusinessException inside a dispatcher action,
                        // so it surfaces on the dispatcher's thread at idle priority rather than
                        // on the callback thread.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(error =>
                        {
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }), endInvokeResult.Error);
                    }
                    else
                    {
                        // Search results
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<IEnumerable<IOxygenSearchable>>(UpdateSearchResults), endInvokeResult.Result);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures of the call itself, including those from EndGetEntities, are rethrown
                // the same way but wrapped in a GuiException.
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), exception);
            }
            finally
            {
                // This runs on every path, including stale replies, so the busy state is reset and
                // the client closed once per finished call.
                ResetSearchingUI();
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(wcfOxygenAdminClient);
            }
        }
    }
}
