/*
 * Loads the template list from the template service when constructed, and lets the user open a
 * template in its own window. The constructor creates the open command, then starts the request
 * using the Begin/End pattern. The completion callback hands all further work to the dispatcher.
 * Templates are appended to the bound collection on the dispatcher's thread. Service errors and
 * local exceptions are rethrown there as BusinessException or GuiException, so they reach the UI's
 * error handling. The service client is passed through as async state and closed in the callback's
 * finally block.
 */
using System;
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.ServiceModel;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.admin;
using com.dranelio.logging;

namespace com.dranelio.oxygen.viewmodel
{
    public class TemplateListViewModel : BaseOxygenViewModel
    {
        #region Constants

        public const string TemplateListPropertyName = "TemplateList";
        public const string SelectedTemplatePropertyName = "SelectedTemplate";

        #endregion

        #region Fields

        private OxygenAdminTemplate _selectedTemplate;
        /// <summary>
        /// Created at declaration so bindings see an empty collection until results arrive. Loaded
        /// templates are appended to this instance rather than replacing it.
        /// </summary>
        private ObservableCollection<OxygenAdminTemplate> _TemplateList = new ObservableCollection<OxygenAdminTemplate>();
        
        #endregion

        #region ctor

        public TemplateListViewModel()
        {
            InitializeCommands();
            InitializeList();
        }

        #endregion

        #region Properties

        public ObservableCollection<OxygenAdminTemplate> TemplateList
        {
            get
            {
                return _TemplateList;
            }
            set
            {
                if (_TemplateList == value)
                {
                    return;
                }

                _TemplateList = value;
            }
        }

        public OxygenAdminTemplate SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                // Assigning the current value returns early, so no change notification is raised
                // for it.
                if (_selectedTemplate == value)
                {
                    return;
                }

                _selectedTemplate = value;
                RaisePropertyChanged(SelectedTemplatePropertyName);
            }
        }

        /// <summary>
        /// The parameter may be null; OpenTemplate then falls back to SelectedTemplate.
        /// </summary>
        public RelayCommand<OxygenAdminTemplate> OpenCommand { get; private set; }

        #endregion


        #region Methods

        protected override void InitializeCommands()
        {
            // No CanExecute predicate is given, so the command is always enabled; a null template
            // is handled inside OpenTemplate.
            OpenCommand = new RelayCommand<OxygenAdminTemplate>((template) => OpenTemplate(template));
        }
        /// <summary>
        /// Requests the template list from the service
        /// </summary>
        private void InitializeList()
        {
            Log.Info("Begin OnOxygenTemplateListInitialized");

            try
            {
                // A new id for each request, stored in the base class field and sent along with
                // the service call.
                _currentTaskId = Guid.NewGuid();

                OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                // The client is passed as the async state so the completion callback can get it
                // back, call EndGetOxygenListEntity on it and close it.
                client.BeginGetOxygenListEntity(_currentTaskId, OnOxygenTemplateListInitialized, client);
            }
            catch (Exception ex)
            {
                // The exception is rethrown on the dispatcher so it surfaces on the UI thread's
                // error handling rather than being lost; it goes as an ExceptionFault.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)delegate(ExceptionFault error)
                {
                    throw new BusinessException(new FaultException<ExceptionFault>(error));
                }, new ExceptionFault(ex));
            }
        }

        /// <summary>
        /// Method called when the template list request completes
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnOxygenTemplateListInitialized(IAsyncResult asyncResult)
        {
            // Declared outside the try so the finally block can close it even when the cast or the
            // End call throws.
            OxygenTemplateServiceClient client = null;

            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                // The returned wrapper carries either an Error from the service or the Result
                // list.
                AsyncWcfResult<System.Collections.Generic.List<OxygenAdminTemplate>> results = client.EndGetOxygenListEntity(asyncResult);

                // A service-reported error is rethrown as a BusinessException on the dispatcher,
                // and no templates are added.
                if (results.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)delegate(ExceptionFault error)
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }, results.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)delegate()
                        {
                            // The Result list is enumerated inside the dispatcher delegate, so the
                            // bound collection is only changed on the dispatcher's thread.
                            foreach (OxygenAdminTemplate template in results.Result)
                            {
                                TemplateList.Add(template);
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the cast or the End call are reported as GuiException, which
                // keeps them distinct from service faults reported as BusinessException.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)delegate(Exception error)
                {
                    throw new GuiException(error);
                }, ex);
            }
            finally
            {
                Log.Info("End OnOxygenTemplateListInitialized");

                // Runs on both success and failure. BeginInvoke only queues work, so the client is
                // closed before the queued delegates execute; by then the results have already
                // been read.
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);
            }
        }


        #endregion

        private void OpenTemplate(OxygenAdminTemplate template)
        {
            // With a null command parameter and a selected template, the selected one opens. With
            // both null, nothing happens.
            OxygenAdminTemplate templateToOpen = template ?? SelectedTemplate;

            if (templateToOpen != null)
            {
                WindowManager.OpenEntityWindow(templateToOpen);
            }
            
        }

    }
}
