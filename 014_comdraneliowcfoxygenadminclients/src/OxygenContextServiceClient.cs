namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using com.dranelio.asynchronous;
    using com.dranelio.oxygen.admin;
    using com.dranelio.asynchronous.wcf;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    public class OxygenContextServiceClient : ClientBase<IOxygenContextService>, IOxygenContextService, ISecuredClient
    {
        AsyncTaskManager<Guid, bool> _managerCancelGetSportByTypeNu;

        #region Ctor and Init
        public OxygenContextServiceClient() : base()
        {
            this.InitManagers();
        }
        
        public OxygenContextServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            this.InitManagers();
        }
        
        public OxygenContextServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public OxygenContextServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            this.InitManagers();
        }
        
        public OxygenContextServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            this.InitManagers();
        }

        private void InitManagers()
        {
            _managerCancelGetSportByTypeNu = new AsyncTaskManager<Guid, bool>(CancelGetSportByTypeNu);
        }
        #endregion

        #region BeginGetSportByTypeNu
        public System.IAsyncResult BeginGetSportByTypeNu(GetSportByTypeNuParameters parameters, Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginGetSportByTypeNu(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<IOxygenAdminContextElement> EndGetSportByTypeNu(System.IAsyncResult ar)
        {
            return base.Channel.EndGetSportByTypeNu(ar);
        }
        
        public IOxygenAdminContextElement GetSportByTypeNu(GetSportByTypeNuParameters parameters)
        {
            System.IAsyncResult ar = this.BeginGetSportByTypeNu(parameters, Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<IOxygenAdminContextElement> result = this.EndGetSportByTypeNu(ar);
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion
        #region CancelGetSportByTypeNu
        public bool CancelGetSportByTypeNu(Guid taskId)
        {
            return base.Channel.CancelGetSportByTypeNu(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetSportByTypeNu(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetSportByTypeNu.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<bool> EndCancelGetSportByTypeNu(System.IAsyncResult ar)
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
