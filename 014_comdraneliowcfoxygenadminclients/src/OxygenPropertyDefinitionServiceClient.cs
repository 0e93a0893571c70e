namespace com.dranelio.wcf.oxygen.admin.clients {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OxygenPropertyDefinitionServiceClient : System.ServiceModel.ClientBase<IOxygenPropertyDefinitionService>, IOxygenPropertyDefinitionService, IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>, IBaseOxygenEntityService, ISecuredClient, System.ServiceModel.ICommunicationObject {
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetListPropertiesDefinitionByDomain;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetMergedListPropertiesDefinitionByDomains;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetCommonListPropertiesDefinitionByDomains;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetListPropertyDefinitionType;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetPropertyDefinitionList;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetPropertyDefinition;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenEntity;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelSaveOxygenEntity;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelDeleteAdminEntity;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenListEntity;
        
        private com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
        
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelFindOxygenEntities;
        
        public OxygenPropertyDefinitionServiceClient() {
            this.InitManagers();
        }
        
        public OxygenPropertyDefinitionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
            this.InitManagers();
        }
        
        public OxygenPropertyDefinitionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            this.InitManagers();
        }
        
        public OxygenPropertyDefinitionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            this.InitManagers();
        }
        
        public OxygenPropertyDefinitionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
            this.InitManagers();
        }
        
        private void InitManagers() {
            this._managerCancelGetListPropertiesDefinitionByDomain = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetListPropertiesDefinitionByDomain);
            this._managerCancelGetMergedListPropertiesDefinitionByDomains = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetMergedListPropertiesDefinitionByDomains);
            this._managerCancelGetCommonListPropertiesDefinitionByDomains = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetCommonListPropertiesDefinitionByDomains);
            this._managerCancelGetListPropertyDefinitionType = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetListPropertyDefinitionType);
            this._managerCancelGetPropertyDefinitionList = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetPropertyDefinitionList);
            this._managerCancelGetPropertyDefinition = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetPropertyDefinition);
            this._managerCancelGetOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetOxygenEntity);
            this._managerCancelSaveOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelSaveOxygenEntity);
            this._managerCancelDeleteAdminEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelDeleteAdminEntity);
            this._managerCancelGetOxygenListEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelGetOxygenListEntity);
            this._managerIsLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool>(IsLastVersion);
            this._managerCancelFindOxygenEntities = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(CancelFindOxygenEntities);
        }
        
        public System.IAsyncResult BeginGetListPropertiesDefinitionByDomain(int domainId, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetListPropertiesDefinitionByDomain(domainId, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetListPropertiesDefinitionByDomain(System.IAsyncResult ar) {
            return base.Channel.EndGetListPropertiesDefinitionByDomain(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> GetListPropertiesDefinitionByDomain(int domainId) {
           System.IAsyncResult iAsyncResult = this.BeginGetListPropertiesDefinitionByDomain(domainId, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndGetListPropertiesDefinitionByDomain(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetListPropertiesDefinitionByDomain(System.Guid taskId) {
            return base.Channel.CancelGetListPropertiesDefinitionByDomain(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetListPropertiesDefinitionByDomain(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetListPropertiesDefinitionByDomain.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetListPropertiesDefinitionByDomain(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetMergedListPropertiesDefinitionByDomains(System.Collections.Generic.List<int> domainIds, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetMergedListPropertiesDefinitionByDomains(domainIds, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetMergedListPropertiesDefinitionByDomains(System.IAsyncResult ar) {
            return base.Channel.EndGetMergedListPropertiesDefinitionByDomains(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> GetMergedListPropertiesDefinitionByDomains(System.Collections.Generic.List<int> domainIds) {
           System.IAsyncResult iAsyncResult = this.BeginGetMergedListPropertiesDefinitionByDomains(domainIds, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndGetMergedListPropertiesDefinitionByDomains(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetMergedListPropertiesDefinitionByDomains(System.Guid taskId) {
            return base.Channel.CancelGetMergedListPropertiesDefinitionByDomains(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetMergedListPropertiesDefinitionByDomains(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetMergedListPropertiesDefinitionByDomains.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetMergedListPropertiesDefinitionByDomains(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetCommonListPropertiesDefinitionByDomains(System.Collections.Generic.List<int> domainIds, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetCommonListPropertiesDefinitionByDomains(domainIds, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetCommonListPropertiesDefinitionByDomains(System.IAsyncResult ar) {
            return base.Channel.EndGetCommonListPropertiesDefinitionByDomains(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> GetCommonListPropertiesDefinitionByDomains(System.Collections.Generic.List<int> domainIds) {
           System.IAsyncResult iAsyncResult = this.BeginGetCommonListPropertiesDefinitionByDomains(domainIds, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndGetCommonListPropertiesDefinitionByDomains(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetCommonListPropertiesDefinitionByDomains(System.Guid taskId) {
            return base.Channel.CancelGetCommonListPropertiesDefinitionByDomains(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetCommonListPropertiesDefinitionByDomains(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetCommonListPropertiesDefinitionByDomains.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetCommonListPropertiesDefinitionByDomains(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetListPropertyDefinitionType(System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetListPropertyDefinitionType(taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<string>> EndGetListPropertyDefinitionType(System.IAsyncResult ar) {
            return base.Channel.EndGetListPropertyDefinitionType(ar);
        }
        
        public System.Collections.Generic.List<string> GetListPropertyDefinitionType() {
           System.IAsyncResult iAsyncResult = this.BeginGetListPropertyDefinitionType(System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<string>> wcfResult = this.EndGetListPropertyDefinitionType(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetListPropertyDefinitionType(System.Guid taskId) {
            return base.Channel.CancelGetListPropertyDefinitionType(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetListPropertyDefinitionType(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetListPropertyDefinitionType.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetListPropertyDefinitionType(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetPropertyDefinitionList(System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetPropertyDefinitionList(taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetPropertyDefinitionList(System.IAsyncResult ar) {
            return base.Channel.EndGetPropertyDefinitionList(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> GetPropertyDefinitionList() {
           System.IAsyncResult iAsyncResult = this.BeginGetPropertyDefinitionList(System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndGetPropertyDefinitionList(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetPropertyDefinitionList(System.Guid taskId) {
            return base.Channel.CancelGetPropertyDefinitionList(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetPropertyDefinitionList(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetPropertyDefinitionList.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetPropertyDefinitionList(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetPropertyDefinition(int propDefId, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetPropertyDefinition(propDefId, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> EndGetPropertyDefinition(System.IAsyncResult ar) {
            return base.Channel.EndGetPropertyDefinition(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition GetPropertyDefinition(int propDefId) {
           System.IAsyncResult iAsyncResult = this.BeginGetPropertyDefinition(propDefId, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> wcfResult = this.EndGetPropertyDefinition(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetPropertyDefinition(System.Guid taskId) {
            return base.Channel.CancelGetPropertyDefinition(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetPropertyDefinition(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetPropertyDefinition.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetPropertyDefinition(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> EndGetOxygenEntity(System.IAsyncResult ar) {
            return base.Channel.EndGetOxygenEntity(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition GetOxygenEntity(GetEntityParameters param) {
           System.IAsyncResult iAsyncResult = this.BeginGetOxygenEntity(param, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> wcfResult = this.EndGetOxygenEntity(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetOxygenEntity(System.Guid taskId) {
            return base.Channel.CancelGetOxygenEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndSaveOxygenEntity(System.IAsyncResult ar) {
            return base.Channel.EndSaveOxygenEntity(ar);
        }
        
        public SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> SaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> parameters) {
           System.IAsyncResult iAsyncResult = this.BeginSaveOxygenEntity(parameters, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndSaveOxygenEntity(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelSaveOxygenEntity(System.Guid taskId) {
            return base.Channel.CancelSaveOxygenEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar) {
            return base.Channel.EndDeleteAdminEntity(ar);
        }
        
        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> parameters) {
           System.IAsyncResult iAsyncResult = this.BeginDeleteAdminEntity(parameters, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> wcfResult = this.EndDeleteAdminEntity(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelDeleteAdminEntity(System.Guid taskId) {
            return base.Channel.CancelDeleteAdminEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetOxygenListEntity(System.IAsyncResult ar) {
            return base.Channel.EndGetOxygenListEntity(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> GetOxygenListEntity() {
           System.IAsyncResult iAsyncResult = this.BeginGetOxygenListEntity(System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> wcfResult = this.EndGetOxygenListEntity(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelGetOxygenListEntity(System.Guid taskId) {
            return base.Channel.CancelGetOxygenListEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public bool IsLastVersion(CheckVersionEntityParameters parameters) {
            return base.Channel.IsLastVersion(parameters);
        }
        
        public System.IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar) {
            return base.Channel.EndFindOxygenEntities(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters) {
           System.IAsyncResult iAsyncResult = this.BeginFindOxygenEntities(parameters, System.Guid.NewGuid(), null,null);            
            if (iAsyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false)) {
                com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> wcfResult = this.EndFindOxygenEntities(iAsyncResult);
                if ((wcfResult.Error != null)) {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
                }
                return wcfResult.Result;
            }
            else {
                throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
            }
        }
        
        public bool CancelFindOxygenEntities(System.Guid taskId) {
            return base.Channel.CancelFindOxygenEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar) {
            com.dranelio.asynchronous.AsyncTaskResult<bool> asyncTaskResult = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);
        }
        
        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials {
            get {
                return this.ClientCredentials;
            }
        }
    }
}
