namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System;
    using System.ServiceModel;
    using com.dranelio.url.v6;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Collections.Generic;
    using com.dranelio.asynchronous;
    using com.dranelio.oxygen.admin;
    using com.dranelio.asynchronous.wcf;

    [GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BaseOxygenEntityServiceClient : ClientBase<IBaseOxygenEntityService>, IBaseOxygenEntityService, ISecuredClient
    {
        AsyncTaskManager<Guid, bool> _managerCancelFindOxygenEntities;

        #region Ctor and Init
        public BaseOxygenEntityServiceClient() : base()
        {
            this.InitManagers();
        }
        
        public BaseOxygenEntityServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            this.InitManagers();
        }
        
        public BaseOxygenEntityServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public BaseOxygenEntityServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public BaseOxygenEntityServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            this.InitManagers();
        }

        private void InitManagers()
        {
            _managerCancelFindOxygenEntities = new AsyncTaskManager<Guid, bool>(CancelFindOxygenEntities);
        }
        #endregion

        #region BeginFindOxygenEntities
        public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
        {
            return base.Channel.EndFindOxygenEntities(ar);
        }
        
        public List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            System.IAsyncResult ar = this.BeginFindOxygenEntities(parameters, Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> result = this.EndFindOxygenEntities(ar);
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion
        #region CancelFindOxygenEntities
        public bool CancelFindOxygenEntities(Guid taskId)
        {
            return base.Channel.CancelFindOxygenEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelFindOxygenEntities(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
        {
            AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
            return new AsyncWcfResult<bool>(result);
        }
        #endregion
        #region ISecuredClient Membre
        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
        {
            get { return ClientCredentials; }
        }
        #endregion
    }
}
