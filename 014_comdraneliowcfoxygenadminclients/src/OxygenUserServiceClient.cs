#pragma warning disable 1591

namespace com.dranelio.wcf.oxygen.admin.clients {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OxygenUserServiceClient : System.ServiceModel.ClientBase<com.dranelio.wcf.oxygen.admin.IOxygenUserService>, com.dranelio.wcf.oxygen.admin.IOxygenUserService, com.dranelio.wcf.oxygen.admin.IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenUser>, com.dranelio.wcf.oxygen.admin.IBaseOxygenEntityService, com.dranelio.wcf.oxygen.admin.clients.ISecuredClient {
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelLogin;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGet;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelSave;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelSavePreferences;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelRecoverUserPassword;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelSaveOxygenEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelDeleteAdminEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenListEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<com.dranelio.wcf.oxygen.admin.CheckVersionEntityParameters, bool> _managerIsLastVersion;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelFindOxygenEntities;
    
        public OxygenUserServiceClient() {
            InitManagers();
        }
        
        public OxygenUserServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
            InitManagers();
        }
        
        public OxygenUserServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            InitManagers();
        }
        
        public OxygenUserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            InitManagers();
        }
        
        public OxygenUserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
            InitManagers();
        }
    
        private void InitManagers(){
            _managerCancelLogin = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelLogin);
            _managerCancelGet = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGet);
            _managerCancelSave = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelSave);
            _managerCancelSavePreferences = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelSavePreferences);
            _managerCancelRecoverUserPassword = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelRecoverUserPassword);
            _managerCancelGetOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetOxygenEntity);
            _managerCancelSaveOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelSaveOxygenEntity);
            _managerCancelDeleteAdminEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelDeleteAdminEntity);
            _managerCancelGetOxygenListEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetOxygenListEntity);
            _managerIsLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<com.dranelio.wcf.oxygen.admin.CheckVersionEntityParameters, bool>(IsLastVersion);
            _managerCancelFindOxygenEntities = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelFindOxygenEntities);
        }
    
        public System.IAsyncResult BeginLogin(com.dranelio.wcf.oxygen.admin.LoginParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginLogin(parameters, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> EndLogin(System.IAsyncResult ar) {
            return Channel.EndLogin(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenUser Login(com.dranelio.wcf.oxygen.admin.LoginParameters parameters) {
            System.IAsyncResult ar = this.BeginLogin(parameters, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> result = this.EndLogin(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelLogin(System.Guid taskId){
            return Channel.CancelLogin(taskId);
        }

        public System.IAsyncResult BeginCancelLogin(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelLogin.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelLogin(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginGet(int id, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginGet(id, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> EndGet(System.IAsyncResult ar) {
            return Channel.EndGet(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenUser Get(int id) {
            System.IAsyncResult ar = this.BeginGet(id, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> result = this.EndGet(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelGet(System.Guid taskId){
            return Channel.CancelGet(taskId);
        }

        public System.IAsyncResult BeginCancelGet(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelGet.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGet(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginSave(com.dranelio.oxygen.admin.OxygenUser oxygenUser, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginSave(oxygenUser, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndSave(System.IAsyncResult ar) {
            return Channel.EndSave(ar);
        }
        
        public bool Save(com.dranelio.oxygen.admin.OxygenUser oxygenUser) {
            System.IAsyncResult ar = this.BeginSave(oxygenUser, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> result = this.EndSave(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelSave(System.Guid taskId){
            return Channel.CancelSave(taskId);
        }

        public System.IAsyncResult BeginCancelSave(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelSave.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSave(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginSavePreferences(com.dranelio.oxygen.admin.OxygenUser oxygenUser, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginSavePreferences(oxygenUser, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<int> EndSavePreferences(System.IAsyncResult ar) {
            return Channel.EndSavePreferences(ar);
        }
        
        public int SavePreferences(com.dranelio.oxygen.admin.OxygenUser oxygenUser) {
            System.IAsyncResult ar = this.BeginSavePreferences(oxygenUser, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<int> result = this.EndSavePreferences(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelSavePreferences(System.Guid taskId){
            return Channel.CancelSavePreferences(taskId);
        }

        public System.IAsyncResult BeginCancelSavePreferences(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelSavePreferences.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSavePreferences(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginRecoverUserPassword(com.dranelio.wcf.oxygen.admin.RecoverUserPasswordParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginRecoverUserPassword(parameters, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndRecoverUserPassword(System.IAsyncResult ar) {
            return Channel.EndRecoverUserPassword(ar);
        }
        
        public bool RecoverUserPassword(com.dranelio.wcf.oxygen.admin.RecoverUserPasswordParameters parameters) {
            System.IAsyncResult ar = this.BeginRecoverUserPassword(parameters, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> result = this.EndRecoverUserPassword(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelRecoverUserPassword(System.Guid taskId){
            return Channel.CancelRecoverUserPassword(taskId);
        }

        public System.IAsyncResult BeginCancelRecoverUserPassword(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelRecoverUserPassword.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelRecoverUserPassword(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginGetOxygenEntity(com.dranelio.wcf.oxygen.admin.GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> EndGetOxygenEntity(System.IAsyncResult ar) {
            return Channel.EndGetOxygenEntity(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenUser GetOxygenEntity(com.dranelio.wcf.oxygen.admin.GetEntityParameters param) {
            System.IAsyncResult ar = this.BeginGetOxygenEntity(param, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenUser> result = this.EndGetOxygenEntity(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }

        public bool CancelGetOxygenEntity(System.Guid taskId){
            return Channel.CancelGetOxygenEntity(taskId);
        }

        public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginSaveOxygenEntity(com.dranelio.wcf.oxygen.admin.SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenUser> parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.wcf.oxygen.admin.SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenUser>> EndSaveOxygenEntity(System.IAsyncResult ar) {
            return Channel.EndSaveOxygenEntity(ar);
        }
        
        public com.dranelio.wcf.oxygen.admin.SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenUser> SaveOxygenEntity(com.dranelio.wcf.oxygen.admin.SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenUser> parameters) {
            System.IAsyncResult ar = this.BeginSaveOxygenEntity(parameters, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.wcf.oxygen.admin.SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenUser>> result = this.EndSaveOxygenEntity(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelSaveOxygenEntity(System.Guid taskId){
            return Channel.CancelSaveOxygenEntity(taskId);
        }

        public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginDeleteAdminEntity(com.dranelio.wcf.oxygen.admin.DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenUser> parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.wcf.oxygen.admin.DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar) {
            return Channel.EndDeleteAdminEntity(ar);
        }
        
        public com.dranelio.wcf.oxygen.admin.DeleteOxygenEntityResult DeleteAdminEntity(com.dranelio.wcf.oxygen.admin.DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenUser> parameters) {
            System.IAsyncResult ar = this.BeginDeleteAdminEntity(parameters, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.wcf.oxygen.admin.DeleteOxygenEntityResult> result = this.EndDeleteAdminEntity(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelDeleteAdminEntity(System.Guid taskId){
            return Channel.CancelDeleteAdminEntity(taskId);
        }

        public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }
    
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenUser>> EndGetOxygenListEntity(System.IAsyncResult ar) {
            return Channel.EndGetOxygenListEntity(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenUser> GetOxygenListEntity() {
            System.IAsyncResult ar = this.BeginGetOxygenListEntity(System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenUser>> result = this.EndGetOxygenListEntity(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
    
        public bool CancelGetOxygenListEntity(System.Guid taskId){
            return Channel.CancelGetOxygenListEntity(taskId);
        }

        public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public bool IsLastVersion(com.dranelio.wcf.oxygen.admin.CheckVersionEntityParameters parameters){
            return Channel.IsLastVersion(parameters);
        }

        public System.IAsyncResult BeginIsLastVersion(com.dranelio.wcf.oxygen.admin.CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        public System.IAsyncResult BeginFindOxygenEntities(com.dranelio.wcf.oxygen.admin.FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar) {
            return Channel.EndFindOxygenEntities(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable> FindOxygenEntities(com.dranelio.wcf.oxygen.admin.FindOxygenEntitiesParameters parameters) {
            System.IAsyncResult ar = this.BeginFindOxygenEntities(parameters, System.Guid.NewGuid(), null, null);
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> result = this.EndFindOxygenEntities(ar);
                if (result.Error != null) throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                return result.Result;
            }
            throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }

        public bool CancelFindOxygenEntities(System.Guid taskId){
            return Channel.CancelFindOxygenEntities(taskId);
        }

        public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
           return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
        {
            var internalResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(internalResult);
        }

        System.ServiceModel.Description.ClientCredentials com.dranelio.wcf.oxygen.admin.clients.ISecuredClient.ClientCredentials
        {
            get { return ClientCredentials; }
        }
    }
}
#pragma warning restore 1591
