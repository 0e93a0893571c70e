namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using com.dranelio.url.v6;
    using com.dranelio.asynchronous;
    using com.dranelio.oxygen.admin;
    using com.dranelio.asynchronous.wcf;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    public class AdminBusinessEntityServiceClient : ClientBase<IAdminBusinessEntityService>, IAdminBusinessEntityService, ISecuredClient
    {
        AsyncTaskManager<Guid, bool> _managerCancelFindEntity;
        AsyncTaskManager<Guid, bool> _managerCancelGetContextEntity;
        AsyncTaskManager<object, EntityContextReference> _managerTestDontDelete;

        #region Ctor and Init
        public AdminBusinessEntityServiceClient() : base()
        {
            this.InitManagers();
        }
        
        public AdminBusinessEntityServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            this.InitManagers();
        }
        
        public AdminBusinessEntityServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public AdminBusinessEntityServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public AdminBusinessEntityServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            this.InitManagers();
        }

        private void InitManagers()
        {
            _managerCancelFindEntity = new AsyncTaskManager<Guid, bool>(CancelFindEntity);
            _managerCancelGetContextEntity = new AsyncTaskManager<Guid, bool>(CancelGetContextEntity);
            _managerTestDontDelete = new AsyncTaskManager<object, EntityContextReference>(TestDontDelete);
        }
        #endregion

        #region BeginFindEntity
        public System.IAsyncResult BeginFindEntity(FindEntityParameters parameters, Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginFindEntity(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<IOxygenAdminContextElement[]> EndFindEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndFindEntity(ar);
        }
        
        public IOxygenAdminContextElement[] FindEntity(FindEntityParameters parameters)
        {
            System.IAsyncResult ar = this.BeginFindEntity(parameters, Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<IOxygenAdminContextElement[]> result = this.EndFindEntity(ar);
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion
        #region CancelFindEntity
        public bool CancelFindEntity(Guid taskId)
        {
            return base.Channel.CancelFindEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelFindEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelFindEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<bool> EndCancelFindEntity(System.IAsyncResult ar)
        {
            AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
            return new AsyncWcfResult<bool>(result);
        }
        #endregion
        #region BeginGetContextEntity
        public System.IAsyncResult BeginGetContextEntity(GetContextEntityParameters parameters, Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginGetContextEntity(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<IOxygenAdminContextElement> EndGetContextEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndGetContextEntity(ar);
        }
        
        public IOxygenAdminContextElement GetContextEntity(GetContextEntityParameters parameters)
        {
            System.IAsyncResult ar = this.BeginGetContextEntity(parameters, Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<IOxygenAdminContextElement> result = this.EndGetContextEntity(ar);
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion
        #region CancelGetContextEntity
        public bool CancelGetContextEntity(Guid taskId)
        {
            return base.Channel.CancelGetContextEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetContextEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetContextEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<bool> EndCancelGetContextEntity(System.IAsyncResult ar)
        {
            AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
            return new AsyncWcfResult<bool>(result);
        }
        #endregion
        #region TestDontDelete
        public EntityContextReference TestDontDelete(object o)
        {
            return base.Channel.TestDontDelete(o);
        }
        
        public System.IAsyncResult BeginTestDontDelete(object o, Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerTestDontDelete.CreateAsyncTask(o, taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<EntityContextReference> EndTestDontDelete(System.IAsyncResult ar)
        {
            AsyncTaskResult<EntityContextReference> result = (AsyncTaskResult<EntityContextReference>)ar;
            return new AsyncWcfResult<EntityContextReference>(result);
        }
        #endregion
        #region ISecuredClient Membre
        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
        {
            get { return base.ClientCredentials; }
        }
        #endregion
    }
}
