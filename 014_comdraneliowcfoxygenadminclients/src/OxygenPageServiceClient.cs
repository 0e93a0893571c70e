using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Collections.Generic;
using System.Diagnostics;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.business.admin;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin.clients
{
    [DebuggerStepThrough()]
    [GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    public class OxygenPageServiceClient : ClientBase<IOxygenPageService>, IOxygenPageService, IBaseOxygenEntityService<OxygenAdminPage>, IBaseOxygenEntityService, ISecuredClient, ICommunicationObject
    {
        #region Constructors
        public OxygenPageServiceClient()
        {
            this.InitManagers();
        }
        
        public OxygenPageServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            this.InitManagers();
        }
        
        public OxygenPageServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public OxygenPageServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public OxygenPageServiceClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            this.InitManagers();
        }
        #endregion
        #region Asynchronous managers.
        private void InitManagers()
        {
            _managerCancelGetListPageByDomain = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetListPageByDomain);
            _managerCancelGetPage = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetPage);
            _managerCancelPublishPage = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelPublishPage);
            _managerCancelGetListPageWithName = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetListPageWithName);
            _managerCancelGetListPageWithFragmentName = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetListPageWithFragmentName);
            _managerCancelGetLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetLastVersion);
            _managerCancelGetTechnicalFragments = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetTechnicalFragments);
            _managerCancelFillAutoValues = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelFillAutoValues);
            _managerCancelSaveFragment = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelSaveFragment);
            _managerCancelGetEntities = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetEntities);
            _managerCancelGetOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetOxygenEntity);
            _managerCancelSaveOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelSaveOxygenEntity);
            _managerCancelDeleteAdminEntity = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelDeleteAdminEntity);
            _managerCancelGetOxygenListEntity = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelGetOxygenListEntity);
            _managerIsLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool>(this.IsLastVersion);
            _managerCancelFindOxygenEntities = new com.dranelio.asynchronous.AsyncTaskManager<Guid, bool>(this.CancelFindOxygenEntities);
        }
        #endregion
#region GetListPageByDomain
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetListPageByDomain(System.Int32 domainId, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetListPageByDomain(domainId, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPage>> EndGetListPageByDomain(System.IAsyncResult ar)
        {
            return Channel.EndGetListPageByDomain(ar);
        }
        
        public System.Collections.Generic.List<OxygenAdminPage> GetListPageByDomain(System.Int32 domainId)
        {
            IAsyncResult ar = this.BeginGetListPageByDomain(domainId, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPage>> result = EndGetListPageByDomain(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetListPageByDomain(System.Guid taskId)
        {
            return this.Channel.CancelGetListPageByDomain(taskId);
        }

        public IAsyncResult BeginCancelGetListPageByDomain(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListPageByDomain.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetListPageByDomain(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetPage
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetPage(System.String url, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetPage(url, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<GetEntityByUrlResult> EndGetPage(System.IAsyncResult ar)
        {
            return Channel.EndGetPage(ar);
        }
        
        public GetEntityByUrlResult GetPage(System.String url)
        {
            IAsyncResult ar = this.BeginGetPage(url, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<GetEntityByUrlResult> result = EndGetPage(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetPage(System.Guid taskId)
        {
            return this.Channel.CancelGetPage(taskId);
        }

        public IAsyncResult BeginCancelGetPage(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetPage.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetPage(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region PublishPage
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginPublishPage(PublishPageParameters parameter, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginPublishPage(parameter, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.business.admin.AdminUserDate> EndPublishPage(System.IAsyncResult ar)
        {
            return Channel.EndPublishPage(ar);
        }
        
        public com.dranelio.business.admin.AdminUserDate PublishPage(PublishPageParameters parameter)
        {
            IAsyncResult ar = this.BeginPublishPage(parameter, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.business.admin.AdminUserDate> result = EndPublishPage(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelPublishPage(System.Guid taskId)
        {
            return this.Channel.CancelPublishPage(taskId);
        }

        public IAsyncResult BeginCancelPublishPage(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelPublishPage.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelPublishPage(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetListPageWithName
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetListPageWithName(OxygenAdminPage page, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetListPageWithName(page, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPageSearchable>> EndGetListPageWithName(System.IAsyncResult ar)
        {
            return Channel.EndGetListPageWithName(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPageSearchable> GetListPageWithName(OxygenAdminPage page)
        {
            IAsyncResult ar = this.BeginGetListPageWithName(page, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPageSearchable>> result = EndGetListPageWithName(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetListPageWithName(System.Guid taskId)
        {
            return this.Channel.CancelGetListPageWithName(taskId);
        }

        public IAsyncResult BeginCancelGetListPageWithName(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListPageWithName.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetListPageWithName(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetListPageWithFragmentName
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetListPageWithFragmentName(OxygenAdminPage page, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetListPageWithFragmentName(page, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPageSearchable>> EndGetListPageWithFragmentName(System.IAsyncResult ar)
        {
            return Channel.EndGetListPageWithFragmentName(ar);
        }
        
        public System.Collections.Generic.List<OxygenAdminPageSearchable> GetListPageWithFragmentName(OxygenAdminPage page)
        {
            IAsyncResult ar = this.BeginGetListPageWithFragmentName(page, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPageSearchable>> result = EndGetListPageWithFragmentName(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetListPageWithFragmentName(System.Guid taskId)
        {
            return this.Channel.CancelGetListPageWithFragmentName(taskId);
        }

        public IAsyncResult BeginCancelGetListPageWithFragmentName(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListPageWithFragmentName.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetListPageWithFragmentName(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetLastVersion
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetLastVersion(System.Int32 pageId, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetLastVersion(pageId, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.ChangeLog> EndGetLastVersion(System.IAsyncResult ar)
        {
            return Channel.EndGetLastVersion(ar);
        }
        
        public com.dranelio.oxygen.admin.ChangeLog GetLastVersion(System.Int32 pageId)
        {
            IAsyncResult ar = this.BeginGetLastVersion(pageId, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.ChangeLog> result = EndGetLastVersion(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetLastVersion(System.Guid taskId)
        {
            return this.Channel.CancelGetLastVersion(taskId);
        }

        public IAsyncResult BeginCancelGetLastVersion(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetLastVersion.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetLastVersion(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetTechnicalFragments
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetTechnicalFragments(object bwarf, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetTechnicalFragments(bwarf, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenPageTechnicalFragment>> EndGetTechnicalFragments(System.IAsyncResult ar)
        {
            return Channel.EndGetTechnicalFragments(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenPageTechnicalFragment> GetTechnicalFragments(object bwarf)
        {
            IAsyncResult ar = this.BeginGetTechnicalFragments(bwarf, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenPageTechnicalFragment>> result = EndGetTechnicalFragments(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetTechnicalFragments(System.Guid taskId)
        {
            return this.Channel.CancelGetTechnicalFragments(taskId);
        }

        public IAsyncResult BeginCancelGetTechnicalFragments(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetTechnicalFragments.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetTechnicalFragments(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region FillAutoValues
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginFillAutoValues(FillAutoValuesParameters param, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginFillAutoValues(param, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<FillAutoValuesResult> EndFillAutoValues(System.IAsyncResult ar)
        {
            return Channel.EndFillAutoValues(ar);
        }
        
        public FillAutoValuesResult FillAutoValues(FillAutoValuesParameters param)
        {
            IAsyncResult ar = this.BeginFillAutoValues(param, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<FillAutoValuesResult> result = EndFillAutoValues(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelFillAutoValues(System.Guid taskId)
        {
            return this.Channel.CancelFillAutoValues(taskId);
        }

        public IAsyncResult BeginCancelFillAutoValues(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelFillAutoValues.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelFillAutoValues(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region SaveFragment
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginSaveFragment(OxygenPageTechnicalFragment fragment, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginSaveFragment(fragment, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Object> EndSaveFragment(System.IAsyncResult ar)
        {
            return Channel.EndSaveFragment(ar);
        }
        
        public System.Object SaveFragment(OxygenPageTechnicalFragment fragment)
        {
            IAsyncResult ar = this.BeginSaveFragment(fragment, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Object> result = EndSaveFragment(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelSaveFragment(System.Guid taskId)
        {
            return this.Channel.CancelSaveFragment(taskId);
        }

        public IAsyncResult BeginCancelSaveFragment(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelSaveFragment.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelSaveFragment(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetEntities
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetEntities(GetEntitiesParameters param, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetEntities(param, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> EndGetEntities(System.IAsyncResult ar)
        {
            return Channel.EndGetEntities(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable> GetEntities(GetEntitiesParameters param)
        {
            IAsyncResult ar = this.BeginGetEntities(param, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> result = EndGetEntities(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetEntities(System.Guid taskId)
        {
            return this.Channel.CancelGetEntities(taskId);
        }

        public IAsyncResult BeginCancelGetEntities(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetEntities.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetEntities(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetOxygenEntity
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPage> EndGetOxygenEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndGetOxygenEntity(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenAdminPage GetOxygenEntity(GetEntityParameters param)
        {
            IAsyncResult ar = this.BeginGetOxygenEntity(param, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPage> result = EndGetOxygenEntity(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetOxygenEntity(System.Guid taskId)
        {
            return this.Channel.CancelGetOxygenEntity(taskId);
        }

        public IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetOxygenEntity(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region SaveOxygenEntity
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<OxygenAdminPage> parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return this.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPage>> EndSaveOxygenEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndSaveOxygenEntity(ar);
        }
        
        public SaveOxygenEntityResult<OxygenAdminPage> SaveOxygenEntity(SaveOxygenEntityParameters<OxygenAdminPage> parameters)
        {
            IAsyncResult ar = this.BeginSaveOxygenEntity(parameters, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPage>> result = EndSaveOxygenEntity(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelSaveOxygenEntity(System.Guid taskId)
        {
            return this.Channel.CancelSaveOxygenEntity(taskId);
        }

        public IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelSaveOxygenEntity(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region DeleteAdminEntity
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminPage> parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return this.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndDeleteAdminEntity(ar);
        }
        
        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminPage> parameters)
        {
            IAsyncResult ar = this.BeginDeleteAdminEntity(parameters, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> result = EndDeleteAdminEntity(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelDeleteAdminEntity(System.Guid taskId)
        {
            return this.Channel.CancelDeleteAdminEntity(taskId);
        }

        public IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelDeleteAdminEntity(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region GetOxygenListEntity
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPage>> EndGetOxygenListEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndGetOxygenListEntity(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPage> GetOxygenListEntity()
        {
            IAsyncResult ar = this.BeginGetOxygenListEntity(Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPage>> result = EndGetOxygenListEntity(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelGetOxygenListEntity(System.Guid taskId)
        {
            return this.Channel.CancelGetOxygenListEntity(taskId);
        }

        public IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelGetOxygenListEntity(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
#region IsLastVersion
        // Calls the WCF service.
        public System.Boolean IsLastVersion(CheckVersionEntityParameters parameters)
        {
            return this.Channel.IsLastVersion(parameters);
        }
        
        // Calls the WCF service asynchronously.
        public IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndIsLastVersion(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #region FindOxygenEntities
        // Calls the WCF service asynchronously.
        public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return this.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        // Code to handle the asynchronous operation's callback.
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
        {
            return this.Channel.EndFindOxygenEntities(ar);
        }
        
        public System.Collections.Generic.List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            IAsyncResult ar = this.BeginFindOxygenEntities(parameters, Guid.NewGuid(), null, null);
            if (!ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout))
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
            com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<OxygenAdminEntitySearchable>> result = EndFindOxygenEntities(ar);
            if (result.Error != null)
            {
	            throw new FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
            }
            return result.Result;
        }
        #region Cancel
        public System.Boolean CancelFindOxygenEntities(System.Guid taskId)
        {
            return this.Channel.CancelFindOxygenEntities(taskId);
        }

        public IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return this._managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }

        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean> EndCancelFindOxygenEntities(IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<System.Boolean> result = (com.dranelio.asynchronous.AsyncTaskResult<System.Boolean>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Boolean>(result);
        }
        #endregion
        #endregion
        #region ISecuredClient Members
        ClientCredentials ISecuredClient.ClientCredentials
        {
	       	get
	        {
	            return this.ClientCredentials;
	        }
        }
        #endregion
#region Asynchronous managers.
        // Manager for CancelGetListPageByDomain
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetListPageByDomain;
        
        // Manager for CancelGetPage
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetPage;
        
        // Manager for CancelPublishPage
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelPublishPage;
        
        // Manager for CancelGetListPageWithName
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetListPageWithName;
        
        // Manager for CancelGetListPageWithFragmentName
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetListPageWithFragmentName;
        
        // Manager for CancelGetLastVersion
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetLastVersion;
        
        // Manager for CancelGetTechnicalFragments
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetTechnicalFragments;
        
        // Manager for CancelFillAutoValues
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelFillAutoValues;
        
        // Manager for CancelSaveFragment
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelSaveFragment;
        
        // Manager for CancelGetEntities
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetEntities;
        
        // Manager for CancelGetOxygenEntity
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetOxygenEntity;
        
        // Manager for CancelSaveOxygenEntity
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelSaveOxygenEntity;
        
        // Manager for CancelDeleteAdminEntity
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelDeleteAdminEntity;
        
        // Manager for CancelGetOxygenListEntity
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelGetOxygenListEntity;
        
        // Manager for IsLastVersion
        private com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
        
        // Manager for CancelFindOxygenEntities
        private com.dranelio.asynchronous.AsyncTaskManager<Guid, bool> _managerCancelFindOxygenEntities;
        #endregion
    }
}
