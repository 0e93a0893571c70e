/*
 * Directory node that groups entity leaves under a name. After first rendering, each entity node
 * added to or removed from Children gets its Directory set or cleared, and the change is saved to
 * the server through an asynchronous Begin/End service call. During first rendering the change
 * handler returns at once, so loading existing entities sends no saves. All add and paste commands
 * are disabled here, and Margin depends on whether the directory is empty.
 */
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.url.v6;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeNodeDirectory : BaseDomainTreeNodeWithChildren
    {
        public Thickness Margin
        {
            get
            {
                // An empty directory gets a left inset of 18; a non-empty one gets none. The
                // collection handler raises the Margin change so bindings read it again.
                if (Children.Count == 0)
                    return new Thickness(18, 0, 0, 0);
                else
                    return new Thickness(0);
            }
        }   

        public override Visibility Visibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public DomainTreeNodeDirectory(OxygenAdminDomain Domain, IList<IContextReference> context, DomainTreeFilterSettings filterSettings, string directoryName)
            : base(Domain, context, filterSettings, true)
        {
            // The handler is subscribed before the name is set, so it depends on the
            // first-rendering flag passed to the base constructor to ignore the initial load.
            Children.CollectionChanged += Children_CollectionChanged;
            DirectoryName = directoryName;
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsFirstRendering)
                return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Every new item is cast to BaseDomainTreeNodeEntity. Example: dropping an
                    // entity node into directory "X" sets its Directory to "X" and saves "X" with
                    // the entity id, data type and domain id.
                    foreach (BaseDomainTreeNodeEntity child in e.NewItems)
                    {
                        child.Directory = Name;
                        UpdateDirectoryEntity(child.Entity.Id, child.Entity.DataType, child.Domain.Id, Name);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (BaseDomainTreeNodeEntity child in e.OldItems)
                    {
                        // A removed entity gets string.Empty both locally and on the server, which
                        // takes it out of any directory.
                        child.Directory = string.Empty;
                        UpdateDirectoryEntity(child.Entity.Id, child.Entity.DataType, child.Domain.Id, string.Empty);
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
            }

            RaisePropertyChanged("Margin");
        }

        #region Name and Directory
        private string DirectoryName { get; set; }

        public override string Name
        {
            get { return DirectoryName; }
        }

        #endregion 

        #region first rendering

        /// <summary>
        /// Ignores the position: each entity becomes a direct leaf, so a directory never holds
        /// nested context or directory nodes, and this always returns true.
        /// </summary>
        protected override bool Add(BaseOxygenContextualEntity entity, int ContextElementPosition)
        {
            Children.Add(BaseDomainTreeNodeEntity.Create(Domain, entity, FilterSettings));
            return true;
        }

        #endregion 

        #region Commands 

        protected override bool CanAddPage()
        {
            return false;
        }

        protected override bool CanAddProperty()
        {
            return false;
        }

        protected override bool CanAddDirectory()
        {
            return false;
        }

        protected override bool CanPaste()
        {
            return false;
        }

        #endregion 

        #region Update entity directory

        public void UpdateDirectoryEntity(int id, OxygenDataType type, int idDomain, string directory)
        {
            try
            {
                Log.Info("ContextTreeviewDropTargetAdvisor - Begin UpdateDirectoryEntity");
                // A fresh task id is stored in the shared field on each call and passed with the
                // request.
                _currentTaskId = Guid.NewGuid();
                OxygenDomainServiceClient client = com.dranelio.oxygen.tools.helper.OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                SaveDirectoryEntityParameters entityParam = new SaveDirectoryEntityParameters(id, type, idDomain, directory);
                // The client is passed as the async state so the callback can end the call on it
                // and then close it.
                client.BeginSaveDirectoryEntity(entityParam, _currentTaskId, OnEndUpdateDirectoryEntity, client);
            }
            catch (Exception ex)
            {
                // An error while starting the call is shown as a message box, scheduled on the
                // dispatcher at idle priority.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,(Action) delegate {
                    MsgBoxService.ShowError(ex.Message);
                });
            }
        }

        private void OnEndUpdateDirectoryEntity(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;
            try
            {
                client = ((OxygenDomainServiceClient)asyncResult.AsyncState);
                // A service-side error carried in the result becomes a BusinessException, which
                // the catch below handles.
                var callResult = client.EndSaveDirectoryEntity(asyncResult);
                if (callResult.Error != null)
                    throw new BusinessException(new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(callResult.Error));

                var result = callResult.Result;
            }
            catch (Exception ex)
            {
                // The exception is rethrown as a GuiException through the dispatcher, so it
                // surfaces on the dispatcher thread instead of the callback thread.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)delegate(Exception error)
                {
                    throw new GuiException(error);
                }, ex);
            }
            finally
            {
                Log.Info("ContextTreeviewDropTargetAdvisor - End OnEndUpdateDirectoryEntity");
                // The client is closed in finally, so it is released whether the call succeeded or
                // failed.
                com.dranelio.oxygen.tools.helper.OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }
        #endregion 
    }
}
