namespace com.dranelio.wcf.oxygen.admin.clients
{
    #region usings

    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using com.dranelio.asynchronous;
    using asynch = com.dranelio.asynchronous.wcf;
    using admin = com.dranelio.oxygen.admin;

    #endregion

    /// <summary>
    /// Client (asynchronous and synchronous) for the specified service contract
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OxygenUrlAliasServiceClient : System.ServiceModel.ClientBase<IOxygenUrlAliasService>, IOxygenUrlAliasService, ISecuredClient
    {
        #region attributes

        private AsyncTaskManager<System.Guid, bool> _managerCancelGetAllUrlAlias;
        private AsyncTaskManager<System.Guid, bool> _managerCancelSaveUrlAlias;
        #endregion

        #region constructors

        /// <summary>
        /// Creates a new instance of <see cref="OxygenUrlAliasServiceClient" />.
        /// </summary>
        public OxygenUrlAliasServiceClient()
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenUrlAliasServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        public OxygenUrlAliasServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenUrlAliasServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenUrlAliasServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenUrlAliasServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenUrlAliasServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenUrlAliasServiceClient" />.
        /// </summary>
        /// <param name="binding">The binding instance to be used for communication.</param>
        /// <param name="remoteAddress">The remote address of the endpoint.</param>
        public OxygenUrlAliasServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
            InitManagers();
        }
        #endregion
        /// <summary>
        ///  Initices internal <see cref="AsyncTaskManager{TKey,TResult}"/> objects.
        /// </summary>
        private void InitManagers()
        {
            _managerCancelGetAllUrlAlias = new AsyncTaskManager<Guid, bool>(CancelGetAllUrlAlias);
            _managerCancelSaveUrlAlias = new AsyncTaskManager<Guid, bool>(CancelSaveUrlAlias);
        }

        // Service: OxygenUrlAliasService

        #region OxygenUrlAliasService.GetAllUrlAlias

        /// <summary>
        /// Asynchronous call to IOxygenUrlAliasService::GetAllUrlAlias()
        /// </summary>
        /// <param name='taskId'>
        /// Task Id
        /// </param>
        /// <param name='callback'>
        /// Delegate method that will called once the asynchronous call is completed
        /// </param>
        /// <param name='state'>
        /// Receives a custom state that can be used to pass an object instance 
        /// to the delegate method using the callback parameter
        /// </param>
        /// <returns>
        /// IAsyncResult object that can be used to track the call
        /// </returns>
        public System.IAsyncResult BeginGetAllUrlAlias(System.Guid taskId, System.AsyncCallback callback, object state)
        {
           return Channel.BeginGetAllUrlAlias(taskId, callback, state);
        }
    
        /// <summary>
        /// Ends an asynchronous call of service contract IOxygenUrlAliasService::GetAllUrlAlias
        /// </summary>
        /// <param name='ar'>
        /// object instance returned from BeginGetAllUrlAlias
        /// </param>
        public asynch.AsyncWcfResult<ObservableCollection<admin.OxygenUrlAlias>> EndGetAllUrlAlias(System.IAsyncResult ar)
        {
            return Channel.EndGetAllUrlAlias(ar);
        }

        /// <summary>
        /// Synchronous call to IOxygenUrlAliasService::GetAllUrlAlias()
        /// </summary>
        public ObservableCollection<admin.OxygenUrlAlias> GetAllUrlAlias()
        {
            IAsyncResult ar = BeginGetAllUrlAlias(System.Guid.NewGuid(), null, null);
    
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                var result = EndGetAllUrlAlias(ar);
                if (result.Error != null)
                {
                    throw new FaultException<asynch.ExceptionFault>(result.Error); 
                }
                return result.Result;
            }
            throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion

        #region OxygenUrlAliasService.CancelGetAllUrlAlias

        /// <summary>
        /// Synchronous call to IOxygenUrlAliasService::CancelGetAllUrlAlias()
        /// </summary>
        public bool CancelGetAllUrlAlias(System.Guid taskId)
        {
            return Channel.CancelGetAllUrlAlias(taskId);
        }

        /// <summary>
        /// Starts new asynchronous client request to cancel the task specified by the input taskId
        /// without blocking the calling thread.
        /// </summary>
        /// <param name="taskId">The task to cancel</param>
        /// <param name="callback">Callback method executed once the cancel request has completed.</param>
        /// <param name="asyncState">User-defined state object passed to the end request handler.</param>
        public IAsyncResult BeginCancelGetAllUrlAlias(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetAllUrlAlias.CreateAsyncTask(taskId, callback, asyncState);
        }

        /// <summary>
        /// Handles the cancellation response returned from the service and retrieves any error that occurred.
        /// </summary>
        /// <param name="ar">Stores state information for the cancellation task</param>
        public asynch.AsyncWcfResult<bool> EndCancelGetAllUrlAlias(IAsyncResult ar)
        {
            var result = (AsyncTaskResult<bool>) ar;
            return new asynch.AsyncWcfResult<bool>(result);
        }
        
        #endregion

        #region OxygenUrlAliasService.SaveUrlAlias
        /// <summary>
        /// Asynchronous call to IOxygenUrlAliasService::SaveUrlAlias(admin.OxygenUrlAlias urlAlias)
        /// </summary>
        /// <param name='urlAlias'>
        /// urlAlias parameter
        /// </param>
        /// <param name='taskId'>
        /// Task Id
        /// </param>
        /// <param name='callback'>
        /// Delegate method that will called once the asynchronous call is completed
        /// </param>
        /// <param name='state'>
        /// Receives a custom state that can be used to pass an object instance 
        /// to the delegate method using the callback parameter
        /// </param>
        /// <returns>
        /// IAsyncResult object that can be used to track the call
        /// </returns>
        public System.IAsyncResult BeginSaveUrlAlias(admin.OxygenUrlAlias urlAlias, System.Guid taskId, System.AsyncCallback callback, object state)
        {
           return Channel.BeginSaveUrlAlias(urlAlias, taskId, callback, state);
        }
    
        /// <summary>
        /// Ends an asynchronous call of service contract IOxygenUrlAliasService::SaveUrlAlias
        /// </summary>
        /// <param name='ar'>
        /// object instance returned from BeginSaveUrlAlias
        /// </param>
        public asynch.AsyncWcfResult<admin.OxygenUrlAlias> EndSaveUrlAlias(System.IAsyncResult ar)
        {
            return Channel.EndSaveUrlAlias(ar);
        }

        /// <summary>
        /// Synchronous call to IOxygenUrlAliasService::SaveUrlAlias(admin.OxygenUrlAlias urlAlias)
        /// </summary>
        public admin.OxygenUrlAlias SaveUrlAlias(admin.OxygenUrlAlias urlAlias)
        {
            IAsyncResult ar = BeginSaveUrlAlias(urlAlias, System.Guid.NewGuid(), null, null);
    
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                var result = EndSaveUrlAlias(ar);
                if (result.Error != null)
                {
                    throw new FaultException<asynch.ExceptionFault>(result.Error); 
                }
                return result.Result;
            }
            throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion

        #region OxygenUrlAliasService.CancelSaveUrlAlias

        /// <summary>
        /// Synchronous call to IOxygenUrlAliasService::CancelSaveUrlAlias()
        /// </summary>
        public bool CancelSaveUrlAlias(System.Guid taskId)
        {
            return Channel.CancelSaveUrlAlias(taskId);
        }

        /// <summary>
        /// Starts new asynchronous client request to cancel the task specified by the input taskId
        /// without blocking the calling thread.
        /// </summary>
        /// <param name="taskId">The task to cancel</param>
        /// <param name="callback">Callback method executed once the cancel request has completed.</param>
        /// <param name="asyncState">User-defined state object passed to the end request handler.</param>
        public IAsyncResult BeginCancelSaveUrlAlias(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelSaveUrlAlias.CreateAsyncTask(taskId, callback, asyncState);
        }

        /// <summary>
        /// Handles the cancellation response returned from the service and retrieves any error that occurred.
        /// </summary>
        /// <param name="ar">Stores state information for the cancellation task</param>
        public asynch.AsyncWcfResult<bool> EndCancelSaveUrlAlias(IAsyncResult ar)
        {
            var result = (AsyncTaskResult<bool>) ar;
            return new asynch.AsyncWcfResult<bool>(result);
        }
        
        #endregion

        #region ISecuredClient Members

        /// <summary>
        /// Gets credential handling for the endpoint..
        /// </summary>
        ClientCredentials ISecuredClient.ClientCredentials
        {
            get { return ClientCredentials; }
        }

        #endregion
    }
}
