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
    public class OxygenPageMetadataPatternServiceClient : System.ServiceModel.ClientBase<IOxygenPageMetadataPatternService>, IOxygenPageMetadataPatternService, ISecuredClient
    {
        #region attributes

        private AsyncTaskManager<System.Guid, bool> _managerCancelGetAllPageMetadataPattern;
        #endregion

        #region constructors

        /// <summary>
        /// Creates a new instance of <see cref="OxygenPageMetadataPatternServiceClient" />.
        /// </summary>
        public OxygenPageMetadataPatternServiceClient()
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenPageMetadataPatternServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        public OxygenPageMetadataPatternServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenPageMetadataPatternServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenPageMetadataPatternServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenPageMetadataPatternServiceClient" />.
        /// </summary>
        /// <param name="endpointConfigurationName">The name of endpoint in the configuration file.</param>
        /// <param name="remoteAddress">The remote address of the endpoint in the configuration file to override.</param>
        public OxygenPageMetadataPatternServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            InitManagers();
        }
        /// <summary>
        /// Creates a new instance of <see cref="OxygenPageMetadataPatternServiceClient" />.
        /// </summary>
        /// <param name="binding">The binding instance to be used for communication.</param>
        /// <param name="remoteAddress">The remote address of the endpoint.</param>
        public OxygenPageMetadataPatternServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
            _managerCancelGetAllPageMetadataPattern = new AsyncTaskManager<Guid, bool>(CancelGetAllPageMetadataPattern);
        }

        // Service: OxygenPageMetadataPatternService

        #region OxygenPageMetadataPatternService.GetAllPageMetadataPattern

        /// <summary>
        /// Asynchronous call to IOxygenPageMetadataPatternService::GetAllPageMetadataPattern()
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
        public System.IAsyncResult BeginGetAllPageMetadataPattern(System.Guid taskId, System.AsyncCallback callback, object state)
        {
           return Channel.BeginGetAllPageMetadataPattern(taskId, callback, state);
        }
    
        /// <summary>
        /// Ends an asynchronous call of service contract IOxygenPageMetadataPatternService::GetAllPageMetadataPattern
        /// </summary>
        /// <param name='ar'>
        /// object instance returned from BeginGetAllPageMetadataPattern
        /// </param>
        public asynch.AsyncWcfResult<ObservableCollection<admin.PageMetadataPattern>> EndGetAllPageMetadataPattern(System.IAsyncResult ar)
        {
            return Channel.EndGetAllPageMetadataPattern(ar);
        }

        /// <summary>
        /// Synchronous call to IOxygenPageMetadataPatternService::GetAllPageMetadataPattern()
        /// </summary>
        public ObservableCollection<admin.PageMetadataPattern> GetAllPageMetadataPattern()
        {
            IAsyncResult ar = BeginGetAllPageMetadataPattern(System.Guid.NewGuid(), null, null);
    
            if (ar.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
            {
                var result = EndGetAllPageMetadataPattern(ar);
                if (result.Error != null)
                {
                    throw new FaultException<asynch.ExceptionFault>(result.Error); 
                }
                return result.Result;
            }
            throw new TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
        }
        #endregion

        #region OxygenPageMetadataPatternService.CancelGetAllPageMetadataPattern

        /// <summary>
        /// Synchronous call to IOxygenPageMetadataPatternService::CancelGetAllPageMetadataPattern()
        /// </summary>
        public bool CancelGetAllPageMetadataPattern(System.Guid taskId)
        {
            return Channel.CancelGetAllPageMetadataPattern(taskId);
        }

        /// <summary>
        /// Starts new asynchronous client request to cancel the task specified by the input taskId
        /// without blocking the calling thread.
        /// </summary>
        /// <param name="taskId">The task to cancel</param>
        /// <param name="callback">Callback method executed once the cancel request has completed.</param>
        /// <param name="asyncState">User-defined state object passed to the end request handler.</param>
        public IAsyncResult BeginCancelGetAllPageMetadataPattern(System.Guid taskId, AsyncCallback callback, object asyncState)
        {
            return _managerCancelGetAllPageMetadataPattern.CreateAsyncTask(taskId, callback, asyncState);
        }

        /// <summary>
        /// Handles the cancellation response returned from the service and retrieves any error that occurred.
        /// </summary>
        /// <param name="ar">Stores state information for the cancellation task</param>
        public asynch.AsyncWcfResult<bool> EndCancelGetAllPageMetadataPattern(IAsyncResult ar)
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
