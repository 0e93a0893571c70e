#pragma warning disable 1591

namespace com.dranelio.wcf.oxygen.admin.clients
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    public class OxygenPageModelServiceClient : System.ServiceModel.ClientBase<com.dranelio.wcf.oxygen.admin.IOxygenPageModelService>, com.dranelio.wcf.oxygen.admin.IOxygenPageModelService, com.dranelio.wcf.oxygen.admin.IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminPageModel>, IBaseOxygenEntityService, ISecuredClient
    {
       
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelSaveOxygenEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelDeleteAdminEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenListEntity;
        private com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool> _managerCancelFindOxygenEntities;


        public OxygenPageModelServiceClient()
        {
             InitManagers();
        }

        public OxygenPageModelServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }

        public OxygenPageModelServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }

        public OxygenPageModelServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }

        public OxygenPageModelServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            InitManagers();
        }

        private void InitManagers()
        {
            this._managerCancelGetOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(this.CancelGetOxygenEntity));
            this._managerCancelSaveOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(this.CancelSaveOxygenEntity));
            this._managerCancelDeleteAdminEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(this.CancelDeleteAdminEntity));
            this._managerCancelGetOxygenListEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(this.CancelGetOxygenListEntity));
            this._managerIsLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool>(new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters, bool>.AsyncTaskDelegate(this.IsLastVersion));
            this._managerCancelFindOxygenEntities = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(this.CancelFindOxygenEntities));
        }

        public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPageModel> EndGetOxygenEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndGetOxygenEntity(ar);
        }
        
        public com.dranelio.oxygen.admin.OxygenAdminPageModel GetOxygenEntity(GetEntityParameters param)
        {
            System.IAsyncResult asyncResult = this.BeginGetOxygenEntity(param, System.Guid.NewGuid(), null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(base.InnerChannel.OperationTimeout, false))
            {
                var result = this.EndGetOxygenEntity(asyncResult);

                if (result.Error != null)
                {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                }

                return result.Result;
            }

            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, base.InnerChannel.OperationTimeout));
        }
        public bool CancelGetOxygenEntity(System.Guid taskId)
        {
            return base.Channel.CancelGetOxygenEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }
        
        public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageModel> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminPageModel>> EndSaveOxygenEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndSaveOxygenEntity(ar);
        }
        
        public SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminPageModel> SaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageModel> parameters)
        {
            System.IAsyncResult asyncResult = this.BeginSaveOxygenEntity(parameters, System.Guid.NewGuid(), null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(base.InnerChannel.OperationTimeout, false))
            {
                var result = this.EndSaveOxygenEntity(asyncResult);

                if (result.Error != null)
                {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                }

                return result.Result;
            }

            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, base.InnerChannel.OperationTimeout));
        }
        public bool CancelSaveOxygenEntity(System.Guid taskId)
        {
            return base.Channel.CancelSaveOxygenEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }
        
        public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageModel> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndDeleteAdminEntity(ar);
        }
        
        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageModel> parameters)
        {
            System.IAsyncResult asyncResult = this.BeginDeleteAdminEntity(parameters, System.Guid.NewGuid(), null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(base.InnerChannel.OperationTimeout, false))
            {
                var result = this.EndDeleteAdminEntity(asyncResult);

                if (result.Error != null)
                {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                }

                return result.Result;
            }

            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, base.InnerChannel.OperationTimeout));
        }
        public bool CancelDeleteAdminEntity(System.Guid taskId)
        {
            return base.Channel.CancelDeleteAdminEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }
        
        public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPageModel>> EndGetOxygenListEntity(System.IAsyncResult ar)
        {
            return base.Channel.EndGetOxygenListEntity(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminPageModel> GetOxygenListEntity()
        {
            System.IAsyncResult asyncResult = this.BeginGetOxygenListEntity( System.Guid.NewGuid(), null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(base.InnerChannel.OperationTimeout, false))
            {
                var result = this.EndGetOxygenListEntity(asyncResult);

                if (result.Error != null)
                {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                }

                return result.Result;
            }

            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, base.InnerChannel.OperationTimeout));
        }
        public bool CancelGetOxygenListEntity(System.Guid taskId)
        {
            return base.Channel.CancelGetOxygenListEntity(taskId);
        }
        
        public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }
        public bool IsLastVersion(CheckVersionEntityParameters parameters)
        {
            return base.Channel.IsLastVersion(parameters);
        }
        
        public System.IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }
        
        public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return base.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
        {
            return base.Channel.EndFindOxygenEntities(ar);
        }
        
        public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            System.IAsyncResult asyncResult = this.BeginFindOxygenEntities(parameters, System.Guid.NewGuid(), null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(base.InnerChannel.OperationTimeout, false))
            {
                var result = this.EndFindOxygenEntities(asyncResult);

                if (result.Error != null)
                {
                    throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(result.Error);
                }

                return result.Result;
            }

            throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, base.InnerChannel.OperationTimeout));
        }
        public bool CancelFindOxygenEntities(System.Guid taskId)
        {
            return base.Channel.CancelFindOxygenEntities(taskId);
        }
        
        public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
           
            return this._managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);           
        }
            
        public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
        {
            var asyncTaskResult = (com.dranelio.asynchronous.AsyncTaskResult<bool>)ar;
            return new com.dranelio.asynchronous.wcf.AsyncWcfResult<bool>(asyncTaskResult);           
        }


        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
        {
            get { return this.ClientCredentials; }
        }
    }
}
