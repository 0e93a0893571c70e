namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using com.dranelio.asynchronous.wcf;
    using com.dranelio.oxygen.admin;

    #region IOxygenDomainService client implementation
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    public class OxygenDomainServiceClient : System.ServiceModel.ClientBase<IOxygenDomainService>, IOxygenDomainService, IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminDomain>, IBaseOxygenEntityService, ISecuredClient
    {
        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetListCategories;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetListDomainByCategory;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetListContextualEntityByDomain;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetPartnerCodes;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetHosts;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelSaveDirectoryEntity;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetOxygenEntity;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelSaveOxygenEntity;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelDeleteAdminEntity;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelGetOxygenListEntity;

        private com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters,bool> _managerIsLastVersion;

        private com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool> _managerCancelFindOxygenEntities;

        public OxygenDomainServiceClient()
        {
            InitManagers();
        }
        
        public OxygenDomainServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }
        
        public OxygenDomainServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        
        public OxygenDomainServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        
        public OxygenDomainServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            InitManagers();
        }
        
        private void InitManagers()
        {
            this._managerCancelGetListCategories = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetListCategories));
            this._managerCancelGetListDomainByCategory = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetListDomainByCategory));
            this._managerCancelGetListContextualEntityByDomain = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetListContextualEntityByDomain));
            this._managerCancelGetPartnerCodes = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetPartnerCodes));
            this._managerCancelGetHosts = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetHosts));
            this._managerCancelSaveDirectoryEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelSaveDirectoryEntity));
            this._managerCancelGetOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetOxygenEntity));
            this._managerCancelSaveOxygenEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelSaveOxygenEntity));
            this._managerCancelDeleteAdminEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelDeleteAdminEntity));
            this._managerCancelGetOxygenListEntity = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelGetOxygenListEntity));
            this._managerIsLastVersion = new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters,bool>(new com.dranelio.asynchronous.AsyncTaskManager<CheckVersionEntityParameters,bool>.AsyncTaskDelegate(this.IsLastVersion));
            this._managerCancelFindOxygenEntities = new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>(new com.dranelio.asynchronous.AsyncTaskManager<System.Guid,bool>.AsyncTaskDelegate(this.CancelFindOxygenEntities));
        }

        public System.IAsyncResult BeginGetListCategories(System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetListCategories(taskId, callback, state);
        }

        public AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenDomainCategory>> EndGetListCategories(System.IAsyncResult ar)
        {
            return this.Channel.EndGetListCategories(ar);
        }

        public List<com.dranelio.oxygen.admin.OxygenDomainCategory> GetListCategories()
        {
            System.IAsyncResult asyncResult = this.BeginGetListCategories(System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenDomainCategory>> result = this.EndGetListCategories(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetListCategories(System.Guid taskId)
        {
            return this.Channel.CancelGetListCategories(taskId);
        }

        public System.IAsyncResult BeginCancelGetListCategories(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListCategories.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetListCategories(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetListDomainByCategory(System.Nullable<int> categoryId, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetListDomainByCategory(categoryId, taskId, callback, state);
        }

        public AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminDomain>> EndGetListDomainByCategory(System.IAsyncResult ar)
        {
            return this.Channel.EndGetListDomainByCategory(ar);
        }

        public List<com.dranelio.oxygen.admin.OxygenAdminDomain> GetListDomainByCategory(System.Nullable<int> categoryId)
        {
            System.IAsyncResult asyncResult = this.BeginGetListDomainByCategory(categoryId,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminDomain>> result = this.EndGetListDomainByCategory(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetListDomainByCategory(System.Guid taskId)
        {
            return this.Channel.CancelGetListDomainByCategory(taskId);
        }

        public System.IAsyncResult BeginCancelGetListDomainByCategory(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListDomainByCategory.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetListDomainByCategory(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetListContextualEntityByDomain(int domainId, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetListContextualEntityByDomain(domainId, taskId, callback, state);
        }

        public AsyncWcfResult<List<BaseOxygenContextualEntity>> EndGetListContextualEntityByDomain(System.IAsyncResult ar)
        {
            return this.Channel.EndGetListContextualEntityByDomain(ar);
        }

        public List<BaseOxygenContextualEntity> GetListContextualEntityByDomain(int domainId)
        {
            System.IAsyncResult asyncResult = this.BeginGetListContextualEntityByDomain(domainId,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<BaseOxygenContextualEntity>> result = this.EndGetListContextualEntityByDomain(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetListContextualEntityByDomain(System.Guid taskId)
        {
            return this.Channel.CancelGetListContextualEntityByDomain(taskId);
        }

        public System.IAsyncResult BeginCancelGetListContextualEntityByDomain(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetListContextualEntityByDomain.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetListContextualEntityByDomain(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetPartnerCodes(System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetPartnerCodes(taskId, callback, state);
        }

        public AsyncWcfResult<List<string>> EndGetPartnerCodes(System.IAsyncResult ar)
        {
            return this.Channel.EndGetPartnerCodes(ar);
        }

        public List<string> GetPartnerCodes()
        {
            System.IAsyncResult asyncResult = this.BeginGetPartnerCodes(System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<string>> result = this.EndGetPartnerCodes(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetPartnerCodes(System.Guid taskId)
        {
            return this.Channel.CancelGetPartnerCodes(taskId);
        }

        public System.IAsyncResult BeginCancelGetPartnerCodes(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetPartnerCodes.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetPartnerCodes(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetHosts(System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetHosts(taskId, callback, state);
        }

        public AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenCharonDomain>> EndGetHosts(System.IAsyncResult ar)
        {
            return this.Channel.EndGetHosts(ar);
        }

        public List<com.dranelio.oxygen.admin.OxygenCharonDomain> GetHosts()
        {
            System.IAsyncResult asyncResult = this.BeginGetHosts(System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenCharonDomain>> result = this.EndGetHosts(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetHosts(System.Guid taskId)
        {
            return this.Channel.CancelGetHosts(taskId);
        }

        public System.IAsyncResult BeginCancelGetHosts(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetHosts.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetHosts(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginSaveDirectoryEntity(SaveDirectoryEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginSaveDirectoryEntity(param, taskId, callback, state);
        }

        public AsyncWcfResult<object> EndSaveDirectoryEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndSaveDirectoryEntity(ar);
        }

        public object SaveDirectoryEntity(SaveDirectoryEntityParameters param)
        {
            System.IAsyncResult asyncResult = this.BeginSaveDirectoryEntity(param,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<object> result = this.EndSaveDirectoryEntity(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelSaveDirectoryEntity(System.Guid taskId)
        {
            return this.Channel.CancelSaveDirectoryEntity(taskId);
        }

        public System.IAsyncResult BeginCancelSaveDirectoryEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelSaveDirectoryEntity.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelSaveDirectoryEntity(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }

        public AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminDomain> EndGetOxygenEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndGetOxygenEntity(ar);
        }

        public com.dranelio.oxygen.admin.OxygenAdminDomain GetOxygenEntity(GetEntityParameters param)
        {
            System.IAsyncResult asyncResult = this.BeginGetOxygenEntity(param,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminDomain> result = this.EndGetOxygenEntity(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetOxygenEntity(System.Guid taskId)
        {
            return this.Channel.CancelGetOxygenEntity(taskId);
        }

        public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetOxygenEntity.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminDomain> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }

        public AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminDomain>> EndSaveOxygenEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndSaveOxygenEntity(ar);
        }

        public SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminDomain> SaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminDomain> parameters)
        {
            System.IAsyncResult asyncResult = this.BeginSaveOxygenEntity(parameters,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminDomain>> result = this.EndSaveOxygenEntity(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelSaveOxygenEntity(System.Guid taskId)
        {
            return this.Channel.CancelSaveOxygenEntity(taskId);
        }

        public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelSaveOxygenEntity.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminDomain> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }

        public AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndDeleteAdminEntity(ar);
        }

        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminDomain> parameters)
        {
            System.IAsyncResult asyncResult = this.BeginDeleteAdminEntity(parameters,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<DeleteOxygenEntityResult> result = this.EndDeleteAdminEntity(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelDeleteAdminEntity(System.Guid taskId)
        {
            return this.Channel.CancelDeleteAdminEntity(taskId);
        }

        public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelDeleteAdminEntity.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }

        public AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminDomain>> EndGetOxygenListEntity(System.IAsyncResult ar)
        {
            return this.Channel.EndGetOxygenListEntity(ar);
        }

        public List<com.dranelio.oxygen.admin.OxygenAdminDomain> GetOxygenListEntity()
        {
            System.IAsyncResult asyncResult = this.BeginGetOxygenListEntity(System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminDomain>> result = this.EndGetOxygenListEntity(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelGetOxygenListEntity(System.Guid taskId)
        {
            return this.Channel.CancelGetOxygenListEntity(taskId);
        }

        public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelGetOxygenListEntity.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public bool IsLastVersion(CheckVersionEntityParameters parameters)
        {
            return this.Channel.IsLastVersion(parameters);
        }

        public System.IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerIsLastVersion.CreateAsyncTask(parameters,taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }

        public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
            return this.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }

        public AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
        {
            return this.Channel.EndFindOxygenEntities(ar);
        }

        public List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            System.IAsyncResult asyncResult = this.BeginFindOxygenEntities(parameters,System.Guid.NewGuid(),null,null);
            if (asyncResult.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout,false))
            {
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> result = this.EndFindOxygenEntities(asyncResult);
                if ((result.Error != null))
                {
                    throw new System.ServiceModel.FaultException<ExceptionFault>(result.Error);
                }
                return result.Result;
            }
            else
            {
                throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation,this.InnerChannel.OperationTimeout));
            }
        }

        public bool CancelFindOxygenEntities(System.Guid taskId)
        {
            return this.Channel.CancelFindOxygenEntities(taskId);
        }

        public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState)
        {
            return this._managerCancelFindOxygenEntities.CreateAsyncTask(taskId,callback,asyncState);
        }

        public AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
        {
            com.dranelio.asynchronous.AsyncTaskResult<bool> result = ((com.dranelio.asynchronous.AsyncTaskResult<bool>)(ar));
            return new AsyncWcfResult<bool>(result);
        }
        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
        {
            get
            {
                return this.ClientCredentials;
            }
        }
    }
    #endregion
}
