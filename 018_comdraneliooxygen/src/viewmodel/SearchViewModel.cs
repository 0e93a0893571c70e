using System;
using System.Text;
using System.ServiceModel;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.windows;
using com.dranelio.asynchronous.wcf;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.logging;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.helper;


namespace com.dranelio.oxygen.viewmodel
{
    public class SearchViewModel : BaseOxygenViewModel
    {
        #region Properties

        public const string SearchTextPropertyName = "SearchText";
        private string _searchText = string.Empty;
        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                if (_searchText == value)
                {
                    return;
                }

                _searchText = value;
                RaisePropertyChanged(SearchTextPropertyName);
            }
        }

        #endregion


        public SearchViewModel()
            : base()
        {
        }

        public RelayCommand SearchEnterCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// The base setup runs first, then the search command is created; because CanSearch returns
        /// true, the command can always execute.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            SearchEnterCommand = new RelayCommand(SearchEnter, CanSearch);
        }


        private void SearchEnter()
        {
            try
            {
                var entity = UrlHelper.GetReference(SearchText);

                if (entity != null)
                {
                    WindowManager.OpenEntityWindow(entity, false, false);
                }
                else if (SearchText.StartsWith("http://"))
                {
                    Log.Info("SearchViewModel - Begin GetPage");
                    var client = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                    // The client is passed as the async state so that OnGetPageEnded can end the
                    // call on the same instance and then close it.
                    client.BeginGetPage(SearchText, _currentTaskId, OnGetPageEnded, client);
                }
                else
                {
                    StringBuilder infos = new StringBuilder();
                    infos.AppendLine("The uri should be (one choice): ");
                    infos.AppendLine("- A Oxygen URI like \r\n" +
                                        "oxygen://{Entity Type}/{Entity Id}");
                    infos.AppendLine("- A HTTP URI like \r\n" +
                                    "http://www.dranelio.fr/football/ligue-1/2011-2012/calendar-results.shtml");

                    MessageWindow msg = new MessageWindow("Error, non valid uri", infos.ToString());
                    msg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures while resolving the text or starting the call are shown as an error box
                // at idle priority instead of propagating from the command.
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                   new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
        }

        /// <summary>
        /// This async completion callback may run off the UI thread, so every window, error and
        /// exception is routed through _dispatcher.
        /// </summary>
        private void OnGetPageEnded(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient client = null;
            try
            {
                client = (OxygenPageServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<GetEntityByUrlResult> result = client.EndGetPage(asyncResult);
                if (result.Error != null)
                {
                    // A service-side error is rethrown as a BusinessException inside the
                    // dispatcher action, so it is raised on the UI thread rather than here.
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                         new Action<ExceptionFault>(error =>
                         {
                             throw new BusinessException(new FaultException<ExceptionFault>(error));
                         }),
                         result.Error);
                }
                else
                {
                    // Unlike the direct reference path, which passes false, this one passes the
                    // server's IsProduction flag to OpenEntityWindow.
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        new Action(() => WindowManager.OpenEntityWindow(result.Result.Entity, false, result.Result.IsProduction)));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }),
                    ex);
            }
            finally
            {
                Log.Info("SearchViewModel - End GetPage");
                // The finally block closes the client on success, on a service error and on an
                // exception alike.
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(client);

            }
        }

        private bool CanSearch()
        {
            return true;
        }
    }
}
