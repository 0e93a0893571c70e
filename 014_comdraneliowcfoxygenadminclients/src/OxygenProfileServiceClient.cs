namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using com.dranelio.asynchronous;
    using com.dranelio.asynchronous.wcf;
    using com.dranelio.oxygen.admin;
    using System.ComponentModel;
using System.Collections.Generic;
    
    
    /// <summary>
    ///     Implementaiton of the contract <see cref="IOxygenProfileService" /> 
    /// </summary>
    [GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [DebuggerStepThrough()]
    public class OxygenProfileServiceClient : ClientBase<IOxygenProfileService>, IOxygenProfileService, IBaseOxygenEntityService<OxygenProfileEntity>, IBaseOxygenEntityService, ISecuredClient, ICommunicationObject
    {
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelGetProfileRights;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelGetFeatures;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelGetProfiles;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelSaveProfile;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenEntity;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelSaveOxygenEntity;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelDeleteAdminEntity;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenListEntity;
        
        private AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
        
        private AsyncTaskManager<System.Guid, bool> _managerCancelFindOxygenEntities;
        
        public OxygenProfileServiceClient()
        {
            InitManagers();
        }
        
        public OxygenProfileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }
        
        public OxygenProfileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        
        public OxygenProfileServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        
        public OxygenProfileServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            InitManagers();
        }

        private void InitManagers()
        {
            this._managerCancelGetProfileRights = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetProfileRights));
            this._managerCancelGetFeatures = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetFeatures));
            this._managerCancelGetProfiles = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetProfiles));
            this._managerCancelSaveProfile = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelSaveProfile));
            this._managerCancelGetOxygenEntity = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetOxygenEntity));
            this._managerCancelSaveOxygenEntity = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelSaveOxygenEntity));
            this._managerCancelDeleteAdminEntity = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelDeleteAdminEntity));
            this._managerCancelGetOxygenListEntity = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelGetOxygenListEntity));
            this._managerIsLastVersion = new AsyncTaskManager<CheckVersionEntityParameters, bool>(new AsyncTaskManager<CheckVersionEntityParameters, bool>.AsyncTaskDelegate(IsLastVersion));
            this._managerCancelFindOxygenEntities = new AsyncTaskManager<System.Guid, bool>(new AsyncTaskManager<System.Guid, bool>.AsyncTaskDelegate(CancelFindOxygenEntities));
        }
        
        public IAsyncResult BeginGetProfileRights(GetProfileRightsParameters parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetProfileRights(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<OxygenProfileRight[]> EndGetProfileRights(IAsyncResult ar)
        {
            return Channel.EndGetProfileRights(ar);
        }
        
        public OxygenProfileRight[] GetProfileRights(GetProfileRightsParameters parameters)
        {
            IAsyncResult ar = BeginGetProfileRights(parameters, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<OxygenProfileRight[]> result = EndGetProfileRights(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelGetProfileRights(System.Guid taskId)
        {
            return Channel.CancelGetProfileRights(taskId);
        }
        
        public IAsyncResult BeginCancelGetProfileRights(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetProfileRights.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelGetProfileRights(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginGetFeatures(object obj, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetFeatures(obj, taskId, callback, state);
        }
        
        public AsyncWcfResult<OxygenAdminFeature[]> EndGetFeatures(IAsyncResult ar)
        {
            return Channel.EndGetFeatures(ar);
        }
        
        public OxygenAdminFeature[] GetFeatures(object obj)
        {
            IAsyncResult ar = BeginGetFeatures(obj, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<OxygenAdminFeature[]> result = EndGetFeatures(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelGetFeatures(System.Guid taskId)
        {
            return Channel.CancelGetFeatures(taskId);
        }
        
        public IAsyncResult BeginCancelGetFeatures(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetFeatures.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelGetFeatures(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginGetProfiles(object obj, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetProfiles(obj, taskId, callback, state);
        }
        
        public AsyncWcfResult<OxygenProfileEntity[]> EndGetProfiles(IAsyncResult ar)
        {
            return Channel.EndGetProfiles(ar);
        }
        
        public OxygenProfileEntity[] GetProfiles(object obj)
        {
            IAsyncResult ar = BeginGetProfiles(obj, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<OxygenProfileEntity[]> result = EndGetProfiles(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelGetProfiles(System.Guid taskId)
        {
            return Channel.CancelGetProfiles(taskId);
        }
        
        public IAsyncResult BeginCancelGetProfiles(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetProfiles.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelGetProfiles(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginSaveProfile(OxygenProfileEntity entity, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginSaveProfile(entity, taskId, callback, state);
        }
        
        public AsyncWcfResult<OxygenProfileEntity> EndSaveProfile(IAsyncResult ar)
        {
            return Channel.EndSaveProfile(ar);
        }
        
        public OxygenProfileEntity SaveProfile(OxygenProfileEntity entity)
        {
            IAsyncResult ar = BeginSaveProfile(entity, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<OxygenProfileEntity> result = EndSaveProfile(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelSaveProfile(System.Guid taskId)
        {
            return Channel.CancelSaveProfile(taskId);
        }
        
        public IAsyncResult BeginCancelSaveProfile(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelSaveProfile.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelSaveProfile(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }
        
        public AsyncWcfResult<OxygenProfileEntity> EndGetOxygenEntity(IAsyncResult ar)
        {
            return Channel.EndGetOxygenEntity(ar);
        }
        
        public OxygenProfileEntity GetOxygenEntity(GetEntityParameters param)
        {
            IAsyncResult ar = BeginGetOxygenEntity(param, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<OxygenProfileEntity> result = EndGetOxygenEntity(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelGetOxygenEntity(System.Guid taskId)
        {
            return Channel.CancelGetOxygenEntity(taskId);
        }
        
        public IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelGetOxygenEntity(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<OxygenProfileEntity> parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<SaveOxygenEntityResult<OxygenProfileEntity>> EndSaveOxygenEntity(IAsyncResult ar)
        {
            return Channel.EndSaveOxygenEntity(ar);
        }
        
        public SaveOxygenEntityResult<OxygenProfileEntity> SaveOxygenEntity(SaveOxygenEntityParameters<OxygenProfileEntity> parameters)
        {
            IAsyncResult ar = BeginSaveOxygenEntity(parameters, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<SaveOxygenEntityResult<OxygenProfileEntity>> result = EndSaveOxygenEntity(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelSaveOxygenEntity(System.Guid taskId)
        {
            return Channel.CancelSaveOxygenEntity(taskId);
        }
        
        public IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelSaveOxygenEntity(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<OxygenProfileEntity> parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(IAsyncResult ar)
        {
            return Channel.EndDeleteAdminEntity(ar);
        }
        
        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<OxygenProfileEntity> parameters)
        {
            IAsyncResult ar = BeginDeleteAdminEntity(parameters, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<DeleteOxygenEntityResult> result = EndDeleteAdminEntity(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelDeleteAdminEntity(System.Guid taskId)
        {
            return Channel.CancelDeleteAdminEntity(taskId);
        }
        
        public IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelDeleteAdminEntity(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }
        
        public AsyncWcfResult<List<OxygenProfileEntity>> EndGetOxygenListEntity(IAsyncResult ar)
        {
            return Channel.EndGetOxygenListEntity(ar);
        }
        
        public List<OxygenProfileEntity> GetOxygenListEntity()
        {
            IAsyncResult ar = BeginGetOxygenListEntity(System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<List<OxygenProfileEntity>> result = EndGetOxygenListEntity(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelGetOxygenListEntity(System.Guid taskId)
        {
            return Channel.CancelGetOxygenListEntity(taskId);
        }
        
        public IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelGetOxygenListEntity(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public Boolean IsLastVersion(CheckVersionEntityParameters parameters)
        {
            return Channel.IsLastVersion(parameters);
        }
        
        public IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndIsLastVersion(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }
        
        public IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }
        
        public AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(IAsyncResult ar)
        {
            return Channel.EndFindOxygenEntities(ar);
        }
        
        public List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            IAsyncResult ar = BeginFindOxygenEntities(parameters, System.Guid.NewGuid(), null, null);
            
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> result = EndFindOxygenEntities(ar);
                
                if (result.Error != null)
                {
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(global::com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

        public Boolean CancelFindOxygenEntities(System.Guid taskId)
        {
            return Channel.CancelFindOxygenEntities(taskId);
        }
        
        public IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }
        
        public AsyncWcfResult<Boolean> EndCancelFindOxygenEntities(IAsyncResult ar)
        {
            AsyncTaskResult<Boolean> asyncTaskResult = (AsyncTaskResult<Boolean>)ar;
            return new AsyncWcfResult<Boolean>(asyncTaskResult);
        }

        System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
        {
            get { return ClientCredentials; }
        }
    }
}
