namespace com.dranelio.wcf.oxygen.admin.clients
{
    #region usings

    using System;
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
    public class OxygenDashboardServiceClient : System.ServiceModel.ClientBase<IOxygenDashboardService>, IOxygenDashboardService, ISecuredClient
    {
        #region attributes

        private AsyncTaskManager<System.Guid, bool> _managerCancelGetPropertiesDashboard;
        #endregion

        #region constructors

        /// <summary>
        /// Creates a new instance of <see cref="OxygenDashboardServiceClient" />.
        /// </summary>
        public OxygenDashboardServiceClient()
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenDashboardServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        public OxygenDashboardServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenDashboardServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenDashboardServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenDashboardServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenDashboardServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenDashboardServiceClient" />.
        /// </summary>
        /// <param name="binding">The binding instance to be used for communication.</param>
        /// <param name="remoteAddress">The remote address of the endpoint.</param>
        public OxygenDashboardServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
            _managerCancelGetPropertiesDashboard = new AsyncTaskManager<Guid, bool>(CancelGetPropertiesDashboard);
        }

        // Service: OxygenDashboardService

        #region OxygenDashboardService.GetPropertiesDashboard
        /// <summary>
        /// Asynchronous call to IOxygenDashboardService::GetPropertiesDashboard(GetPropertiesDashboardParameters parameters)
        /// </summary>
        /// <param name='parameters'>
        /// parameters parameter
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
        public System.IAsyncResult BeginGetPropertiesDashboard(GetPropertiesDashboardParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
        {
           return Channel.BeginGetPropertiesDashboard(parameters, taskId, callback, state);
        }
    
        /// <summary>
        /// Ends an asynchronous call of service contract IOxygenDashboardService::GetPropertiesDashboard
        /// </summary>
        /// <param name='ar'>
        /// object instance returned from BeginGetPropertiesDashboard
        /// </param>
        public asynch.AsyncWcfResult<admin.DashboardProperties> EndGetPropertiesDashboard(System.IAsyncResult ar)
        {
            return Channel.EndGetPropertiesDashboard(ar);
        }

        /// <summary>
        /// Synchronous call to IOxygenDashboardService::GetPropertiesDashboard(GetPropertiesDashboardParameters parameters)
        /// </summary>
        public admin.DashboardProperties GetPropertiesDashboard(GetPropertiesDashboardParameters parameters)
        {
            IAsyncResult ar = BeginGetPropertiesDashboard(parameters, System.Guid.NewGuid(), null, null);
    
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                var result = EndGetPropertiesDashboard(ar);
                if (result.Error != null)
                {
                    throw new FaultException<asynch.ExceptionFault>(result.Error); 
                }
                return result.Result;
            }
            throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion

        #region OxygenDashboardService.CancelGetPropertiesDashboard

        /// <summary>
        /// Synchronous call to IOxygenDashboardService::CancelGetPropertiesDashboard()
        /// </summary>
        public bool CancelGetPropertiesDashboard(System.Guid taskId)
        {
            return Channel.CancelGetPropertiesDashboard(taskId);
        }

        /// <summary>
        /// Starts new asynchronous client request to cancel the task specified by the input taskId
        /// without blocking the calling thread.
        /// </summary>
        /// <param name="taskId">The task to cancel</param>
        /// <param name="callback">Callback method executed once the cancel request has completed.</param>
        /// <param name="asyncState">User-defined state object passed to the end request handler.</param>
        public IAsyncResult BeginCancelGetPropertiesDashboard(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetPropertiesDashboard.CreateAsyncTask(taskId, callback, asyncState);
        }

        /// <summary>
        /// Handles the cancellation response returned from the service and retrieves any error that occurred.
        /// </summary>
        /// <param name="ar">Stores state information for the cancellation task</param>
        public asynch.AsyncWcfResult<bool> EndCancelGetPropertiesDashboard(IAsyncResult ar)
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
