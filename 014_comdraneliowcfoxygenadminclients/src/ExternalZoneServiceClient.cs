namespace com.dranelio.wcf.oxygen.admin.clients
{
	using System;
	using System.ServiceModel;
	using com.dranelio.oxygen.common;
	using com.dranelio.asynchronous;
	using com.dranelio.asynchronous.wcf;
	using System.ServiceModel.Channels;
	using System.CodeDom.Compiler;
/// <summary>
/// Provides methods of clients for the services that can be called
/// </summary>
[GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
	[System.Diagnostics.DebuggerStepThrough()]
 public class ExternalZoneServiceClient : ClientBase<IExternalZoneService>, IExternalZoneService, ISecuredClient 
    {
private AsyncTaskManager<System.Guid, bool> _managerCancelGetZones;
private AsyncTaskManager<System.Guid, bool> _managerCancelGetSharedZoneProperties;
#region constructors
     public ExternalZoneServiceClient()
		{
			InitManagers();
		}
		
		public ExternalZoneServiceClient(string endpointConfigurationName)
			: base(endpointConfigurationName)
		{
			InitManagers();
		}
		
		public ExternalZoneServiceClient(string endpointConfigurationName, string remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}
		
		public ExternalZoneServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}
		
		public ExternalZoneServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
			InitManagers();
		}
	
#endregion
private void InitManagers()
{
_managerCancelGetZones = new AsyncTaskManager<System.Guid, bool>(CancelGetZones);
_managerCancelGetSharedZoneProperties = new AsyncTaskManager<System.Guid, bool>(CancelGetSharedZoneProperties);
}
#region GetZones
		/// <summary>
	/// Get a list of ExternalZone
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginGetZones(object parameter, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginGetZones(parameter, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of GetZones
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<ExternalZone[]> EndGetZones(System.IAsyncResult ar)
{
return base.Channel.EndGetZones(ar);}
	
			/// <summary>
	/// Synchronize execution of "GetZones". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public ExternalZone[] GetZones(object parameter)
		{
            System.IAsyncResult ar = this.BeginGetZones(parameter, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<ExternalZone[]> result = this.EndGetZones(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by GetZones
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginGetZones</param>
	public bool CancelGetZones(System.Guid taskId)
		{ return Channel.CancelGetZones(taskId);
		}
		
	public System.IAsyncResult BeginCancelGetZones(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetZones.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelGetZones(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region GetSharedZoneProperties
		/// <summary>
	/// Get a list of ExternalZonePropertyDefinition
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginGetSharedZoneProperties(object parameter, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginGetSharedZoneProperties(parameter, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of GetSharedZoneProperties
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<ExternalZonePropertyDefinition[]> EndGetSharedZoneProperties(System.IAsyncResult ar)
{
return base.Channel.EndGetSharedZoneProperties(ar);}
	
			/// <summary>
	/// Synchronize execution of "GetSharedZoneProperties". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public ExternalZonePropertyDefinition[] GetSharedZoneProperties(object parameter)
		{
            System.IAsyncResult ar = this.BeginGetSharedZoneProperties(parameter, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<ExternalZonePropertyDefinition[]> result = this.EndGetSharedZoneProperties(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by GetSharedZoneProperties
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginGetSharedZoneProperties</param>
	public bool CancelGetSharedZoneProperties(System.Guid taskId)
		{ return Channel.CancelGetSharedZoneProperties(taskId);
		}
		
	public System.IAsyncResult BeginCancelGetSharedZoneProperties(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetSharedZoneProperties.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelGetSharedZoneProperties(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region ClientCredentials
		/// <summary>
	/// Get the ClientCredentials of the client proxy
	/// </summary>
	System.ServiceModel.Description.ClientCredentials ISecuredClient.ClientCredentials
	{
	get {return base.ClientCredentials;}
			}

#endregion
}
}
