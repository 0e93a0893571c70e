/*
 * Keeps a grouped, sorted list of all domains and follows domain messages. The constructor wraps
 * the collection in a CollectionViewSource, starts the first asynchronous load and subscribes to
 * messages, then sets grouping and sorting on the view. InitializeList calls the domain service,
 * and its callback rebuilds DomainList on the dispatcher and refreshes the view. An AddDomainEvent
 * triggers a full reload, while a ModifyDomainEvent renames the matching row in place.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using com.dranelio.oxygen.admin;
using com.dranelio.asynchronous.wcf;
using System;
using System.ComponentModel;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.oxygen.message;
using System.Windows.Threading;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.logging;
using GalaSoft.MvvmLight;
using System.ServiceModel;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainListViewModel : BaseOxygenViewModel
    {
        public const string DomainListPropertyName = "DomainList";
        private ObservableCollection<DomainListViewItemViewModel> _domainlist;
        /// <summary>
        /// Source of DomainListview, bound to the collection created in the constructor.
        /// </summary>
        private CollectionViewSource cvs;

        public DomainListViewModel()
        {
            _domainlist = new ObservableCollection<DomainListViewItemViewModel>();
            cvs = new CollectionViewSource();
            cvs.Source = _domainlist;

            InitializeCommands();
            InitializeList();
            RegisterMessages();

            // Rows group by category and sort by category, then type, then name; e.g. (B,X,a),
            // (A,Y,b), (A,X,c) show as group A with c then b, then group B with a.
            DomainListview.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
            DomainListview.SortDescriptions.Add(new SortDescription("Category", ListSortDirection.Ascending));
            DomainListview.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
            DomainListview.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        public ObservableCollection<DomainListViewItemViewModel> DomainList
        {
            get
            {
                return _domainlist;
            }
            set
            {
                if (_domainlist == value)
                {
                    return;
                }

                _domainlist = value;
                RaisePropertyChanged(DomainListPropertyName);
            }
        }

        /// <summary>
        /// Grouping and sorting live on this view; DomainList itself keeps the order in which rows
        /// were added.
        /// </summary>
        public ICollectionView DomainListview
        {
            get
            {
                return cvs.View;
            }
        }

        public const string SelectedDomainPropertyName = "SelectedDomain";
        private DomainListViewItemViewModel _selectedDomain;

        /// <summary>
        /// Sets and gets the SelectedDomain property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DomainListViewItemViewModel SelectedDomain
        {
            get
            {
                return _selectedDomain;
            }
            set
            {
                if (_selectedDomain == value)
                {
                    return;
                }

                _selectedDomain = value;
                RaisePropertyChanged(SelectedDomainPropertyName);
            }
        }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
        }

        private void RegisterMessages()
        {
            // Nothing from the message is used: any added domain makes the whole list load again.
            Messenger.Default.Register<AddDomainEvent>(this, (msg) =>
            {
                // Messenger handlers run on the sender's thread, so the work is queued on the
                // dispatcher at idle priority.
                _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                        InitializeList();
                    }
                ));
            });

            Messenger.Default.Register<ModifyDomainEvent>(this, (evt) =>
                {
                    _dispatcher.BeginInvoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action(() =>
                        {
                            // Only the first row with a matching id is renamed; if none matches,
                            // the view is still refreshed and nothing else changes.
                            foreach (DomainListViewItemViewModel item in DomainList)
                            {
                                if (item.Domain.Id == evt.Domain.Id)
                                {
                                    item.Domain.Name = evt.Domain.Name;
                                    break;
                                }
                            }
                            // The name is set on the domain object rather than through the row's
                            // Domain setter, so no row notification fires; Refresh re-sorts and
                            // regroups with the new name.
                            DomainListview.Refresh();
                        })
                    );
                });
        }

        #region methods
        /// <summary>
        /// Retrieves data in this viewmodel data source
        /// </summary>
        private void InitializeList()
        {
            Log.Info("DomainListViewModel - Begin InitializeList");

            try
            {
                _currentTaskId = Guid.NewGuid();
                OxygenDomainServiceClient client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                // The client is passed as async state so the callback can end the call and close
                // it; null is passed as the category argument.
                client.BeginGetListDomainByCategory(null, _currentTaskId, OnOxygenDomainListByCategoryInitialized, client);
            }
            catch (Exception ex)
            {
                // If the call cannot start, the error is raised as GuiException on the UI thread
                // and no callback follows, so the list is left as it was.
                _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }),
                    ex);
            }
        }

        private void OnOxygenDomainListByCategoryInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;
            try
            {
                // The cast sits inside try, so a wrong state type is also reported through
                // GuiException.
                client = (OxygenDomainServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<System.Collections.Generic.List<OxygenAdminDomain>> result = client.EndGetListDomainByCategory(asyncResult);
                if (result.Error != null)
                {
                    // On a service fault the list keeps its previous contents and the fault is
                    // raised as BusinessException on the UI thread.
                    _dispatcher.BeginInvoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action<ExceptionFault>(error =>
                        {
                            throw new BusinessException(new FaultException<ExceptionFault>(error));
                        }),
                        result.Error);
                }
                else
                {
                    // The collection behind the view is rebuilt on the dispatcher because a
                    // CollectionView must be changed from its own thread; clearing first makes a
                    // reload replace rows rather than append them.
                    _dispatcher.BeginInvoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action(() =>
                        {
                            DomainList.Clear();
                            foreach (OxygenAdminDomain res in result.Result)
                            {
                                DomainList.Add(new DomainListViewItemViewModel(res));
                            }
                            DomainListview.Refresh();
                        }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }),
                    ex);
            }
            finally
            {
                // Logging and closing the client run after every completion, successful or not.
                Log.Info("DomainListViewModel - End OnOxygenDomainListByCategoryInitialized");
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }

        #endregion methods
    }
}
