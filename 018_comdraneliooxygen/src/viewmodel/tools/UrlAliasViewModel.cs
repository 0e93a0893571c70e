/*
 * Manages the list of URL aliases. The constructor starts a request that loads every alias into
 * UrlAliasCollection, and SaveCommand sends a new alias built from NewName and NewUrlName. Both
 * requests open their own service client, pass it as the async state and show a loading adorner;
 * the callbacks close the client and hide the adorner in finally, and they queue collection and
 * input updates on the dispatcher. Faults and local exceptions are rethrown on the UI thread as
 * BusinessException or GuiException, and a cancelled result changes nothing.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit.wpf;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using System;
using System.ServiceModel;
using System.Windows.Threading;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class UrlAliasViewModel : BaseOxygenViewModel
    {
        private string _newName;
        private string _newUrlName;

        public UrlAliasViewModel()
        {
            // The collection must exist before InitializeCollection runs, because the load
            // callback fills it.
            UrlAliasCollection = new RangeObservableCollection<OxygenUrlAlias>();
            InitializeCollection();
        }

        public RangeObservableCollection<OxygenUrlAlias> UrlAliasCollection { get; private set; }

        public string NewName
        {
            get { return _newName; }
            set
            {
                if (value != _newName)
                {
                    _newName = value;
                    RaisePropertyChanged("NewName");
                    // A change to either input re-runs CanSaveUrlAlias, so the Save command's
                    // enabled state follows the text.
                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string NewUrlName
        {
            get { return _newUrlName; }
            set
            {
                if (value != _newUrlName)
                {
                    _newUrlName = value;
                    RaisePropertyChanged("NewUrlName");
                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public RelayCommand SaveCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            this.SaveCommand = new RelayCommand(this.SaveUrlAlias, this.CanSaveUrlAlias);
        }

        /// <summary>
        /// Both inputs need at least one non-whitespace character; for example, NewName "Home" with
        /// NewUrlName "  " gives false.
        /// </summary>
        private bool CanSaveUrlAlias()
        {
            return (!string.IsNullOrWhiteSpace(this.NewName) && !string.IsNullOrWhiteSpace(this.NewUrlName));
        }

        private void SaveUrlAlias()
        {
            Log.Info("UrlAliasViewModel - Begin Save");
            try
            {
                _currentTaskId = Guid.NewGuid();
                OxygenUrlAliasServiceClient serviceClient = OxygenClientHelper<OxygenUrlAliasServiceClient>.GetClient();
                
                var urlAlias = new OxygenUrlAlias
                {
                    Name = this.NewName,
                    UrlName = this.NewUrlName
                };

                serviceClient.BeginSaveUrlAlias(urlAlias, _currentTaskId, OnSaveEnded, serviceClient);
                // This runs only if BeginSaveUrlAlias did not throw, so a failed start does not
                // show an adorner that no callback would hide.
                ShowLoadingAdorner();
            }
            catch (System.Exception exc)
            {
                 _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);
                }), exc);
            }
        }

        private void OnSaveEnded(IAsyncResult asyncResult)
        {
            var client = asyncResult.AsyncState as OxygenUrlAliasServiceClient;
            try
            {
                var result = client.EndSaveUrlAlias(asyncResult);
                
                                
                // A cancelled save skips both branches, while the finally block still closes the
                // client and hides the adorner.
                if (!result.Cancelled)
                {
                    if (result.Error != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                        {
                            // The fault passed in as the delegate argument is wrapped and thrown
                            // on the UI thread.
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }), result.Error);
                    }
                    else 
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            // Clearing the inputs goes through the setters, which also disables
                            // SaveCommand until new text is entered.
                            this.NewName = string.Empty;
                            this.NewUrlName = string.Empty;

                            if (result.Result != null)
                            {
                                // The alias returned by the service is appended; a null Result
                                // still clears the inputs but adds nothing.
                                this.UrlAliasCollection.Add(result.Result);
                            }
                        }));
                    }
                }
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);
                }), exc);
            }
            finally
            {
                // Runs for every outcome, whether cancelled, faulted or thrown, closing the client
                // and hiding the adorner shown when the save started.
                OxygenClientHelper<OxygenUrlAliasServiceClient>.CloseClient(client);
                this.HideAdorner();

                Log.Info("UrlAliasViewModel - End SaveUrlAlias");
            }
        }

        /// <summary>
        /// Starts loading every alias with a fresh task id and shows the loading adorner, which
        /// OnGetAllEnded hides.
        /// </summary>
        private void InitializeCollection()
        {
            Log.Info("UrlAliasViewModel - Begin GetAllUrlAlias");
            try
            {
                _currentTaskId = Guid.NewGuid();
                OxygenUrlAliasServiceClient serviceClient = OxygenClientHelper<OxygenUrlAliasServiceClient>.GetClient();

                serviceClient.BeginGetAllUrlAlias(_currentTaskId, OnGetAllEnded, serviceClient);
                ShowLoadingAdorner();
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);
                }), exc);
            }
        }

        private void OnGetAllEnded(IAsyncResult asyncResult)
        {
            var client = asyncResult.AsyncState as OxygenUrlAliasServiceClient;
            try
            {
                var result = client.EndGetAllUrlAlias(asyncResult);


                if (!result.Cancelled)
                {
                    if (result.Error != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                        {
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }), result.Error);
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            if (result.Result != null)
                            {
                                // A non-null result replaces the whole list, while a null Result
                                // leaves the current aliases in place.
                                this.UrlAliasCollection.Clear();
                                this.UrlAliasCollection.AddRange(result.Result);
                            }
                        }));
                    }
                }
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);
                }), exc);
            }
            finally
            {
                OxygenClientHelper<OxygenUrlAliasServiceClient>.CloseClient(client);
                this.HideAdorner();

                Log.Info("UrlAliasViewModel - End GetAllUrlAlias");
            }
        }
    }

}
