namespace com.dranelio.wcf.oxygen.admin.clients { 
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using com.dranelio.asynchronous;
    using com.dranelio.asynchronous.wcf;
    using com.dranelio.oxygen.admin;
    using System.ServiceModel.Description;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class OxygenPublicationRestoreServiceClient : System.ServiceModel.ClientBase<IOxygenPublicationRestoreService>, IOxygenPublicationRestoreService, ISecuredClient {
        private AsyncTaskManager<System.Guid, System.Boolean> _managerCancelGetPublicationEntities;
        private AsyncTaskManager<System.Guid, System.Boolean> _managerCancelPublishEntities;
        private AsyncTaskManager<System.Guid, System.Boolean> _managerCancelUnpublishEntities;
        private AsyncTaskManager<System.Guid, System.Boolean> _managerCancelRestoreEntities;
        private AsyncTaskManager<System.Guid, System.Boolean> _managerCancelDeleteFromProdEntities;
    
        public OxygenPublicationRestoreServiceClient() {
            this.InitManagers();
        }
        
        public OxygenPublicationRestoreServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
                    this.InitManagers();
        }
        
        public OxygenPublicationRestoreServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
                    this.InitManagers();
        }
        
        public OxygenPublicationRestoreServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
                    this.InitManagers();
        }
        
        public OxygenPublicationRestoreServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)  : 
                base(binding, remoteAddress) {
            this.InitManagers();
            }
        
        private void InitManagers() {
            _managerCancelGetPublicationEntities = new AsyncTaskManager<System.Guid, System.Boolean >(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetPublicationEntities));
            _managerCancelPublishEntities = new AsyncTaskManager<System.Guid, System.Boolean >(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelPublishEntities));
            _managerCancelUnpublishEntities = new AsyncTaskManager<System.Guid, System.Boolean >(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelUnpublishEntities));
            _managerCancelRestoreEntities = new AsyncTaskManager<System.Guid, System.Boolean >(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelRestoreEntities));
            _managerCancelDeleteFromProdEntities = new AsyncTaskManager<System.Guid, System.Boolean >(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelDeleteFromProdEntities));
        }
        
        public System.IAsyncResult BeginGetPublicationEntities(GetPublishRestoreParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginGetPublicationEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<System.Collections.Generic.List<BaseOxygenContextualEntity>> EndGetPublicationEntities(System.IAsyncResult ar) {
            return base.Channel.EndGetPublicationEntities(ar);
        }
        
        public System.Collections.Generic.List<BaseOxygenContextualEntity> GetPublicationEntities(GetPublishRestoreParameters parameters) {
            System.IAsyncResult res = BeginGetPublicationEntities(parameters, System.Guid.NewGuid(), null, null);
            if (res.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false)) {
                AsyncWcfResult<System.Collections.Generic.List<BaseOxygenContextualEntity>> wcfResult = EndGetPublicationEntities(res);
                if (wcfResult.Error != null) {
                    throw new FaultException<ExceptionFault>(wcfResult.Error);
                }
                else {
                    return wcfResult.Result;
                }
            }
            else {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }
        
        public System.Boolean CancelGetPublicationEntities(System.Guid taskId) {
            return base.Channel.CancelGetPublicationEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetPublicationEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelGetPublicationEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<System.Boolean> EndCancelGetPublicationEntities(System.IAsyncResult ar) {
            AsyncTaskResult<System.Boolean> result = (AsyncTaskResult<System.Boolean>)ar;
            return new AsyncWcfResult<System.Boolean>(result);
        }
        
        public System.IAsyncResult BeginPublishEntities(PublishEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginPublishEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<System.Object> EndPublishEntities(System.IAsyncResult ar) {
            return base.Channel.EndPublishEntities(ar);
        }
        
        public System.Object PublishEntities(PublishEntitiesParameters parameters) {
            System.IAsyncResult res = BeginPublishEntities(parameters, System.Guid.NewGuid(), null, null);
            if (res.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false)) {
                AsyncWcfResult<System.Object> wcfResult = EndPublishEntities(res);
                if (wcfResult.Error != null) {
                    throw new FaultException<ExceptionFault>(wcfResult.Error);
                }
                else {
                    return wcfResult.Result;
                }
            }
            else {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }
        
        public System.Boolean CancelPublishEntities(System.Guid taskId) {
            return base.Channel.CancelPublishEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelPublishEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelPublishEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<System.Boolean> EndCancelPublishEntities(System.IAsyncResult ar) {
            AsyncTaskResult<System.Boolean> result = (AsyncTaskResult<System.Boolean>)ar;
            return new AsyncWcfResult<System.Boolean>(result);
        }
        
        public System.IAsyncResult BeginUnpublishEntities(UnpublishEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginUnpublishEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<System.Object> EndUnpublishEntities(System.IAsyncResult ar) {
            return base.Channel.EndUnpublishEntities(ar);
        }
        
        public System.Object UnpublishEntities(UnpublishEntitiesParameters parameters) {
            System.IAsyncResult res = BeginUnpublishEntities(parameters, System.Guid.NewGuid(), null, null);
            if (res.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false)) {
                AsyncWcfResult<System.Object> wcfResult = EndUnpublishEntities(res);
                if (wcfResult.Error != null) {
                    throw new FaultException<ExceptionFault>(wcfResult.Error);
                }
                else {
                    return wcfResult.Result;
                }
            }
            else {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }
        
        public System.Boolean CancelUnpublishEntities(System.Guid taskId) {
            return base.Channel.CancelUnpublishEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelUnpublishEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelUnpublishEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<System.Boolean> EndCancelUnpublishEntities(System.IAsyncResult ar) {
            AsyncTaskResult<System.Boolean> result = (AsyncTaskResult<System.Boolean>)ar;
            return new AsyncWcfResult<System.Boolean>(result);
        }
        
        public System.IAsyncResult BeginRestoreEntities(RestoreEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginRestoreEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<System.Object> EndRestoreEntities(System.IAsyncResult ar) {
            return base.Channel.EndRestoreEntities(ar);
        }
        
        public System.Object RestoreEntities(RestoreEntitiesParameters parameters) {
            System.IAsyncResult res = BeginRestoreEntities(parameters, System.Guid.NewGuid(), null, null);
            if (res.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false)) {
                AsyncWcfResult<System.Object> wcfResult = EndRestoreEntities(res);
                if (wcfResult.Error != null) {
                    throw new FaultException<ExceptionFault>(wcfResult.Error);
                }
                else {
                    return wcfResult.Result;
                }
            }
            else {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }
        
        public System.Boolean CancelRestoreEntities(System.Guid taskId) {
            return base.Channel.CancelRestoreEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelRestoreEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelRestoreEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<System.Boolean> EndCancelRestoreEntities(System.IAsyncResult ar) {
            AsyncTaskResult<System.Boolean> result = (AsyncTaskResult<System.Boolean>)ar;
            return new AsyncWcfResult<System.Boolean>(result);
        }
        
        public System.IAsyncResult BeginDeleteFromProdEntities(DeleteFromProdParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state) {
            return base.Channel.BeginDeleteFromProdEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<System.Object> EndDeleteFromProdEntities(System.IAsyncResult ar) {
            return base.Channel.EndDeleteFromProdEntities(ar);
        }
        
        public System.Object DeleteFromProdEntities(DeleteFromProdParameters parameters) {
            System.IAsyncResult res = BeginDeleteFromProdEntities(parameters, System.Guid.NewGuid(), null, null);
            if (res.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false)) {
                AsyncWcfResult<System.Object> wcfResult = EndDeleteFromProdEntities(res);
                if (wcfResult.Error != null) {
                    throw new FaultException<ExceptionFault>(wcfResult.Error);
                }
                else {
                    return wcfResult.Result;
                }
            }
            else {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }
        
        public System.Boolean CancelDeleteFromProdEntities(System.Guid taskId) {
            return base.Channel.CancelDeleteFromProdEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelDeleteFromProdEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState) {
            return _managerCancelDeleteFromProdEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<System.Boolean> EndCancelDeleteFromProdEntities(System.IAsyncResult ar) {
            AsyncTaskResult<System.Boolean> result = (AsyncTaskResult<System.Boolean>)ar;
            return new AsyncWcfResult<System.Boolean>(result);
        }
        
        ClientCredentials ISecuredClient.ClientCredentials {
            get {
                return this.ClientCredentials;
            }
        }
    }
}
