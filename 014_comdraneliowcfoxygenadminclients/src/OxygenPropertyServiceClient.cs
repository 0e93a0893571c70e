namespace com.dranelio.wcf.oxygen.admin.clients
{
    using com.dranelio.asynchronous;
    using com.dranelio.asynchronous.wcf;
    using com.dranelio.business.admin;
    using com.dranelio.oxygen.admin;
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;

    [GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [DebuggerStepThrough]
    public class OxygenPropertyServiceClient : ClientBase<IOxygenPropertyService>, IOxygenPropertyService, IBaseOxygenEntityService<OxygenAdminProperty>, IBaseOxygenEntityService, ISecuredClient, ICommunicationObject
    {
        // Asynchronous managers
        private AsyncTaskManager<Guid, bool> _managerCancelGetProperty;
        private AsyncTaskManager<Guid, bool> _managerCancelPublishProperty;
        private AsyncTaskManager<Guid, bool> _managerCancelCheckProperty;
        private AsyncTaskManager<Guid, bool> _managerCancelGetListPropertyByPropertyDefinition;
        private AsyncTaskManager<Guid, bool> _managerCancelGetPropertyCheckByPropertyDefinition;
        private AsyncTaskManager<Guid, bool> _managerCancelGetOxygenEntity;
        private AsyncTaskManager<Guid, bool> _managerCancelSaveOxygenEntity;
        private AsyncTaskManager<Guid, bool> _managerCancelDeleteAdminEntity;
        private AsyncTaskManager<Guid, bool> _managerCancelGetOxygenListEntity;
        private AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
        private AsyncTaskManager<Guid, bool> _managerCancelFindOxygenEntities;

        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenPropertyServiceClient"/> class. 
        /// </summary>
        public OxygenPropertyServiceClient()
        {
            // Init managers
            InitManagers();
        }

            /// <summary>
            /// Initializes a new instance of the <see cref="OxygenPropertyServiceClient"/> class. 
            /// </summary><param name="endpointConfigurationName">The endpoint configuration name.</param>
        public OxygenPropertyServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
            // Init managers
            InitManagers();
        }

            /// <summary>
            /// Initializes a new instance of the <see cref="OxygenPropertyServiceClient"/> class. 
            /// </summary><param name="endpointConfigurationName">The endpoint configuration name.</param><param name="remoteAddress">The remote address.</param>
        public OxygenPropertyServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
            // Init managers
            InitManagers();
        }

            /// <summary>
            /// Initializes a new instance of the <see cref="OxygenPropertyServiceClient"/> class. 
            /// </summary><param name="endpointConfigurationName">The endpoint configuration name.</param><param name="remoteAddress">The remote address.</param>
        public OxygenPropertyServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
            // Init managers
            InitManagers();
        }

            /// <summary>
            /// Initializes a new instance of the <see cref="OxygenPropertyServiceClient"/> class. 
            /// </summary><param name="binding">The binding.</param><param name="remoteAddress">The remote address.</param>
        public OxygenPropertyServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
            // Init managers
            InitManagers();
        }

        /// <summary>
        /// Initializes the managers.
        /// </summary>
        private void InitManagers()
        {
            // Init asynchronous managers
            _managerCancelGetProperty = new AsyncTaskManager<Guid, bool>(CancelGetProperty);
            _managerCancelPublishProperty = new AsyncTaskManager<Guid, bool>(CancelPublishProperty);
            _managerCancelCheckProperty = new AsyncTaskManager<Guid, bool>(CancelCheckProperty);
            _managerCancelGetListPropertyByPropertyDefinition = new AsyncTaskManager<Guid, bool>(CancelGetListPropertyByPropertyDefinition);
            _managerCancelGetPropertyCheckByPropertyDefinition = new AsyncTaskManager<Guid, bool>(CancelGetPropertyCheckByPropertyDefinition);
            _managerCancelGetOxygenEntity = new AsyncTaskManager<Guid, bool>(CancelGetOxygenEntity);
            _managerCancelSaveOxygenEntity = new AsyncTaskManager<Guid, bool>(CancelSaveOxygenEntity);
            _managerCancelDeleteAdminEntity = new AsyncTaskManager<Guid, bool>(CancelDeleteAdminEntity);
            _managerCancelGetOxygenListEntity = new AsyncTaskManager<Guid, bool>(CancelGetOxygenListEntity);
            _managerIsLastVersion = new AsyncTaskManager<CheckVersionEntityParameters, bool>(IsLastVersion);
            _managerCancelFindOxygenEntities = new AsyncTaskManager<Guid, bool>(CancelFindOxygenEntities);
        }

        // Wcf operations
        #region Get Property

        /// <summary>
        /// Begins get property.
        /// </summary>
        /// <param name="parameters">The get property parameters.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginGetProperty(GetPropertyParameters parameters, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetProperty(parameters, taskId, callback, state);
        }

            /// <summary>
            /// Ends the get property.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<GetEntityByUrlResult> EndGetProperty(IAsyncResult ar)
        {
            return Channel.EndGetProperty(ar);
        }

        /// <summary>
        /// Get property.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>GetEntityByUrlResult</returns>
        public GetEntityByUrlResult GetProperty(GetPropertyParameters parameters)
        {
            // Begin get property
            IAsyncResult ar = BeginGetProperty(parameters, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<GetEntityByUrlResult> result = EndGetProperty(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "GetProperty" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelGetProperty(Guid taskId)
        {
            return Channel.CancelGetProperty(taskId);
        }

        /// <summary>
        /// This method landings "CancelGetProperty" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelGetProperty(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetProperty.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [GetProperty landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelGetProperty(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Publish Property Method

        /// <summary>
        /// Begins publish property.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginPublishProperty(PublishPropertyParameters parameter, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginPublishProperty(parameter, taskId, callback, state);
        }

            /// <summary>
            /// Ends the publish property.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<AdminUserDate> EndPublishProperty(IAsyncResult ar)
        {
            return Channel.EndPublishProperty(ar);
        }

        /// <summary>
        /// Publish property.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Date</returns>
        public AdminUserDate PublishProperty(PublishPropertyParameters parameter)
        {
            // Begin publish property
            IAsyncResult ar = BeginPublishProperty(parameter, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<AdminUserDate> result = EndPublishProperty(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "PublishProperty" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelPublishProperty(Guid taskId)
        {
            return Channel.CancelPublishProperty(taskId);
        }

        /// <summary>
        /// This method landings "CancelPublishProperty" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelPublishProperty(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelPublishProperty.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [PublishProperty landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelPublishProperty(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Check Property Method

        /// <summary>
        /// Begins check property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginCheckProperty(OxygenAdminProperty property, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginCheckProperty(property, taskId, callback, state);
        }

            /// <summary>
            /// Ends the check property.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<List<OxygenAdminProperty>> EndCheckProperty(IAsyncResult ar)
        {
            return Channel.EndCheckProperty(ar);
        }

        /// <summary>
        /// Check property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns>List&lt;OxygenAdminProperty&gt;.</returns>
        public List<OxygenAdminProperty> CheckProperty(OxygenAdminProperty property)
        {
            // Begin check property
            IAsyncResult ar = BeginCheckProperty(property, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<List<OxygenAdminProperty>> result = EndCheckProperty(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "CheckProperty" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelCheckProperty(Guid taskId)
        {
            return Channel.CancelCheckProperty(taskId);
        }

        /// <summary>
        /// This method landings "CancelCheckProperty" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelCheckProperty(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelCheckProperty.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [CheckProperty landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelCheckProperty(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Get List Property By Property Definition

        /// <summary>
        /// Begins get list property by property definition.
        /// </summary>
        /// <param name="parameter">The get list property by property definition parameters.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginGetListPropertyByPropertyDefinition(GetListPropertyByPropertyDefinitionParameters parameter, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetListPropertyByPropertyDefinition(parameter, taskId, callback, state);
        }

            /// <summary>
            /// Ends the get list property by property definition.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<List<OxygenAdminProperty>> EndGetListPropertyByPropertyDefinition(IAsyncResult ar)
        {
            return Channel.EndGetListPropertyByPropertyDefinition(ar);
        }

        /// <summary>
        /// Get list property by property definition.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>List&lt;OxygenAdminProperty&gt;.</returns>
        public List<OxygenAdminProperty> GetListPropertyByPropertyDefinition(GetListPropertyByPropertyDefinitionParameters parameter)
        {
            // Begin get list property by property definition
            IAsyncResult ar = BeginGetListPropertyByPropertyDefinition(parameter, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<List<OxygenAdminProperty>> result = EndGetListPropertyByPropertyDefinition(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "GetListPropertyByPropertyDefinition" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelGetListPropertyByPropertyDefinition(Guid taskId)
        {
            return Channel.CancelGetListPropertyByPropertyDefinition(taskId);
        }

        /// <summary>
        /// This method landings "CancelGetListPropertyByPropertyDefinition" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelGetListPropertyByPropertyDefinition(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetListPropertyByPropertyDefinition.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [GetListPropertyByPropertyDefinition landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelGetListPropertyByPropertyDefinition(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Get Property Check By Property Definition

        /// <summary>
        /// Begins get property check by property definition.
        /// </summary>
        /// <param name="propertyDefinitionId">The property definition id.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        public IAsyncResult BeginGetPropertyCheckByPropertyDefinition(int propertyDefinitionId, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetPropertyCheckByPropertyDefinition(propertyDefinitionId, taskId, callback, state);
        }

            /// <summary>
            /// Ends the get property check by property definition.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<List<OxygenAdminProperty>> EndGetPropertyCheckByPropertyDefinition(IAsyncResult ar)
        {
            return Channel.EndGetPropertyCheckByPropertyDefinition(ar);
        }

        /// <summary>
        /// Get property check by property definition.
        /// </summary>
        /// <param name="propertyDefinitionId">The property definition id.</param>
        /// <returns>List&lt;OxygenAdminProperty&gt;.</returns>
        public List<OxygenAdminProperty> GetPropertyCheckByPropertyDefinition(int propertyDefinitionId)
        {
            // Begin get property check by property definition
            IAsyncResult ar = BeginGetPropertyCheckByPropertyDefinition(propertyDefinitionId, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<List<OxygenAdminProperty>> result = EndGetPropertyCheckByPropertyDefinition(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "GetPropertyCheckByPropertyDefinition" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelGetPropertyCheckByPropertyDefinition(Guid taskId)
        {
            return Channel.CancelGetPropertyCheckByPropertyDefinition(taskId);
        }

        /// <summary>
        /// This method landings "CancelGetPropertyCheckByPropertyDefinition" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelGetPropertyCheckByPropertyDefinition(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetPropertyCheckByPropertyDefinition.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [GetPropertyCheckByPropertyDefinition landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelGetPropertyCheckByPropertyDefinition(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Begin Get Oxygen Entity Method

        public IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetOxygenEntity(param, taskId, callback, state);
        }

            /// <summary>
            /// Ends the get oxygen entity.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<OxygenAdminProperty> EndGetOxygenEntity(IAsyncResult ar)
        {
            return Channel.EndGetOxygenEntity(ar);
        }

        /// <summary>
        /// Get the oxygen entity.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>RetVal</returns>
        public OxygenAdminProperty GetOxygenEntity(GetEntityParameters param)
        {
            // Begin load oxygen entity
            IAsyncResult ar = BeginGetOxygenEntity(param, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<OxygenAdminProperty> result = EndGetOxygenEntity(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "GetOxygenEntity" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelGetOxygenEntity(Guid taskId)
        {
            return Channel.CancelGetOxygenEntity(taskId);
        }

        /// <summary>
        /// This method landings "CancelGetOxygenEntity" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelGetOxygenEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [GetOxygenEntity landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelGetOxygenEntity(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Begin Save Oxygen Entity Method

        public IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<OxygenAdminProperty> parameters, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
        }

            /// <summary>
            /// Ends the save oxygen entity.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminProperty>> EndSaveOxygenEntity(IAsyncResult ar)
        {
            return Channel.EndSaveOxygenEntity(ar);
        }

        /// <summary>
        /// Save the oxygen entity.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>RetVal</returns>
        public SaveOxygenEntityResult<OxygenAdminProperty> SaveOxygenEntity(SaveOxygenEntityParameters<OxygenAdminProperty> parameters)
        {
            // Begin save oxygen entity
            IAsyncResult ar = BeginSaveOxygenEntity(parameters, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminProperty>> result = EndSaveOxygenEntity(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "SaveOxygenEntity" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelSaveOxygenEntity(Guid taskId)
        {
            return Channel.CancelSaveOxygenEntity(taskId);
        }

        /// <summary>
        /// This method landings "CancelSaveOxygenEntity" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelSaveOxygenEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [SaveOxygenEntity landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelSaveOxygenEntity(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Begin Delete Admin Entity Method

        public IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminProperty> parameters, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
        }

            /// <summary>
            /// Ends the delete admin entity.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(IAsyncResult ar)
        {
            return Channel.EndDeleteAdminEntity(ar);
        }

        /// <summary>
        /// Delete the admin entity.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>RetVal</returns>
        public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminProperty> parameters)
        {
            // Begin delete admin entity
            IAsyncResult ar = BeginDeleteAdminEntity(parameters, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<DeleteOxygenEntityResult> result = EndDeleteAdminEntity(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "DeleteAdminEntity" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelDeleteAdminEntity(Guid taskId)
        {
            return Channel.CancelDeleteAdminEntity(taskId);
        }

        /// <summary>
        /// This method landings "CancelDeleteAdminEntity" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelDeleteAdminEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [DeleteAdminEntity landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelDeleteAdminEntity(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Begin Get Oxygen List Entity Method

        public IAsyncResult BeginGetOxygenListEntity(Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginGetOxygenListEntity(taskId, callback, state);
        }

            /// <summary>
            /// Ends the get oxygen list entity.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<List<OxygenAdminProperty>> EndGetOxygenListEntity(IAsyncResult ar)
        {
            return Channel.EndGetOxygenListEntity(ar);
        }

        /// <summary>
        /// Get the oxygen list entity.
        /// </summary>
        /// <returns>List&lt;OxygenAdminProperty&gt; - List of entities OxygenAdminProperty.</returns>
        public List<OxygenAdminProperty> GetOxygenListEntity()
        {
            // Begin get oxygen list entity
            IAsyncResult ar = BeginGetOxygenListEntity(Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<List<OxygenAdminProperty>> result = EndGetOxygenListEntity(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "GetOxygenListEntity" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelGetOxygenListEntity(Guid taskId)
        {
            return Channel.CancelGetOxygenListEntity(taskId);
        }

        /// <summary>
        /// This method landings "CancelGetOxygenListEntity" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelGetOxygenListEntity(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [GetOxygenListEntity landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelGetOxygenListEntity(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region IsLastVersion

        /// <summary>
        /// Determines whether [is last version] [the specified parameters].
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        ///   <c>true</c> if [is last version] [the specified parameters]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLastVersion(CheckVersionEntityParameters parameters)
        {
            return Channel.IsLastVersion(parameters);
        }

        /// <summary>
        /// Begins the is last version.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The IAsyncResult instance.</returns>
        public IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [IsLastVersion completed] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndIsLastVersion(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Begin Find Oxygen Entities Method

        public IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, Guid taskId, AsyncCallback callback, object state)
        {
            return Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
        }

            /// <summary>
            /// Ends the find oxygen entities.
            /// </summary><param name="ar">The arr.</param>
        public AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(IAsyncResult ar)
        {
            return Channel.EndFindOxygenEntities(ar);
        }

        /// <summary>
        /// Finds the oxygen entities.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>List&lt;OxygenAdminEntitySearchable&gt;</returns>
        public List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
        {
            // Begin find oxygen entities
            IAsyncResult ar = BeginFindOxygenEntities(parameters, Guid.NewGuid(), null, null);
            // Wait response from async call
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                // Get result
                AsyncWcfResult<List<OxygenAdminEntitySearchable>> result = EndFindOxygenEntities(ar);
                // Check error
                if (result.Error != null)
                {
                    // Throw web service exception
                    throw new FaultException<ExceptionFault>(result.Error);
                }
                // Return result
                return result.Result;
            }
            else
            {
                throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
            }
        }

            /// <summary>
            /// This method cancels an executing "FindOxygenEntities" async task.
            /// </summary><param name="taskId">The task to cancel.</param>
        public bool CancelFindOxygenEntities(Guid taskId)
        {
            return Channel.CancelFindOxygenEntities(taskId);
        }

        /// <summary>
        /// This method landings "CancelFindOxygenEntities" operation to your manager.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginCancelFindOxygenEntities(Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
        }

            /// <summary>
            /// Called when [FindOxygenEntities landing async] asynchronous result is completed.
            /// </summary>
            /// <param name="ar">The asynchronous result.</param>
            /// <returns>AsyncWcfResult&lt;System.Boolean&gt;.</returns>
        public AsyncWcfResult<bool> EndCancelFindOxygenEntities(IAsyncResult ar)
        {
            // Transform to AsynchResult
            AsyncTaskResult<bool> async = (AsyncTaskResult<bool>)ar;
            // Return result
            return new AsyncWcfResult<bool>(async);
        }
        #endregion

        #region Properties

            /// <summary>
            /// Gets the client credentials.
            /// </summary>
            /// <returns>Client credentials.</returns>
        ClientCredentials ISecuredClient.ClientCredentials
        {
            get
            {
                return ClientCredentials;
            }
        }
        #endregion
    }
}
