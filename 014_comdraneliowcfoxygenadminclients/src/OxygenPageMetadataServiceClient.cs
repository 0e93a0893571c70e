namespace com.dranelio.wcf.oxygen.admin.clients
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using com.dranelio.oxygen.admin;
	using com.dranelio.asynchronous;
	using com.dranelio.asynchronous.wcf;
	using System.ServiceModel.Channels;
	using System.CodeDom.Compiler;
/// <summary>
/// Provides methods of clients for the services that can be called
/// </summary>
[GeneratedCode("Dranelio.WcfClientsGeneratorTool", "1.0.1.0")]
	[System.Diagnostics.DebuggerStepThrough()]
 public class OxygenPageMetadataServiceClient : ClientBase<IOxygenPageMetadataService>, IOxygenPageMetadataService, IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminPageMetadata>, IBaseOxygenEntityService, ISecuredClient 
    {
private AsyncTaskManager<System.Guid, bool> _managerCancelGetTechnicalFragments;
private AsyncTaskManager<System.Guid, bool> _managerCancelSaveFragment;
private AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenEntity;
private AsyncTaskManager<System.Guid, bool> _managerCancelSaveOxygenEntity;
private AsyncTaskManager<System.Guid, bool> _managerCancelDeleteAdminEntity;
private AsyncTaskManager<System.Guid, bool> _managerCancelGetOxygenListEntity;
private AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
private AsyncTaskManager<System.Guid, bool> _managerCancelFindOxygenEntities;
#region constructors
     public OxygenPageMetadataServiceClient()
		{
			InitManagers();
		}
		
		public OxygenPageMetadataServiceClient(string endpointConfigurationName)
			: base(endpointConfigurationName)
		{
			InitManagers();
		}
		
		public OxygenPageMetadataServiceClient(string endpointConfigurationName, string remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}
		
		public OxygenPageMetadataServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
			: base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}
		
		public OxygenPageMetadataServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
			InitManagers();
		}
	
#endregion
private void InitManagers()
{
_managerCancelGetTechnicalFragments = new AsyncTaskManager<System.Guid, bool>(CancelGetTechnicalFragments);
_managerCancelSaveFragment = new AsyncTaskManager<System.Guid, bool>(CancelSaveFragment);
_managerCancelGetOxygenEntity = new AsyncTaskManager<System.Guid, bool>(CancelGetOxygenEntity);
_managerCancelSaveOxygenEntity = new AsyncTaskManager<System.Guid, bool>(CancelSaveOxygenEntity);
_managerCancelDeleteAdminEntity = new AsyncTaskManager<System.Guid, bool>(CancelDeleteAdminEntity);
_managerCancelGetOxygenListEntity = new AsyncTaskManager<System.Guid, bool>(CancelGetOxygenListEntity);
_managerIsLastVersion = new AsyncTaskManager<CheckVersionEntityParameters, bool>(IsLastVersion);
_managerCancelFindOxygenEntities = new AsyncTaskManager<System.Guid, bool>(CancelFindOxygenEntities);
}
#region GetTechnicalFragments
		/// <summary>
	/// Allow to get a collection of OxygenPageTechnicalFragment
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginGetTechnicalFragments(object bwarf, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginGetTechnicalFragments(bwarf, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of GetTechnicalFragments
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<System.Collections.Generic.List<OxygenPageTechnicalFragment>> EndGetTechnicalFragments(System.IAsyncResult ar)
{
return base.Channel.EndGetTechnicalFragments(ar);}
	
			/// <summary>
	/// Synchronize execution of "GetTechnicalFragments". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public System.Collections.Generic.List<OxygenPageTechnicalFragment> GetTechnicalFragments(object bwarf)
		{
            System.IAsyncResult ar = this.BeginGetTechnicalFragments(bwarf, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Collections.Generic.List<OxygenPageTechnicalFragment>> result = this.EndGetTechnicalFragments(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by GetTechnicalFragments
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginGetTechnicalFragments</param>
	public bool CancelGetTechnicalFragments(System.Guid taskId)
		{ return Channel.CancelGetTechnicalFragments(taskId);
		}
		
	public System.IAsyncResult BeginCancelGetTechnicalFragments(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetTechnicalFragments.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelGetTechnicalFragments(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region SaveFragment
		/// <summary>
	/// Allow to save a new OxygenPageTechnicalFragment
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginSaveFragment(OxygenPageTechnicalFragment fragment, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginSaveFragment(fragment, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of SaveFragment
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<System.Object> EndSaveFragment(System.IAsyncResult ar)
{
return base.Channel.EndSaveFragment(ar);}
	
			/// <summary>
	/// Synchronize execution of "SaveFragment". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public System.Object SaveFragment(OxygenPageTechnicalFragment fragment)
		{
            System.IAsyncResult ar = this.BeginSaveFragment(fragment, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Object> result = this.EndSaveFragment(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by SaveFragment
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginSaveFragment</param>
	public bool CancelSaveFragment(System.Guid taskId)
		{ return Channel.CancelSaveFragment(taskId);
		}
		
	public System.IAsyncResult BeginCancelSaveFragment(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelSaveFragment.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelSaveFragment(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region GetOxygenEntity
		/// <summary>
	/// Allow to get a OxygenAdminPageMetadata entity by id
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginGetOxygenEntity(param, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of GetOxygenEntity
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<OxygenAdminPageMetadata> EndGetOxygenEntity(System.IAsyncResult ar)
{
return base.Channel.EndGetOxygenEntity(ar);}
	
			/// <summary>
	/// Synchronize execution of "GetOxygenEntity". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public OxygenAdminPageMetadata GetOxygenEntity(GetEntityParameters param)
		{
            System.IAsyncResult ar = this.BeginGetOxygenEntity(param, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<OxygenAdminPageMetadata> result = this.EndGetOxygenEntity(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by GetOxygenEntity
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginGetOxygenEntity</param>
	public bool CancelGetOxygenEntity(System.Guid taskId)
		{ return base.Channel.CancelGetOxygenEntity(taskId);
		}
		
	public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region SaveOxygenEntity
		/// <summary>
	/// Allow to save the OxygenAdminPageMetadata entity
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageMetadata> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of SaveOxygenEntity
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageMetadata>> EndSaveOxygenEntity(System.IAsyncResult ar)
{
return base.Channel.EndSaveOxygenEntity(ar);}
	
			/// <summary>
	/// Synchronize execution of "SaveOxygenEntity". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public SaveOxygenEntityResult<OxygenAdminPageMetadata> SaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageMetadata> parameters)
		{
            System.IAsyncResult ar = this.BeginSaveOxygenEntity(parameters, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageMetadata>> result = this.EndSaveOxygenEntity(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by SaveOxygenEntity
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginSaveOxygenEntity</param>
	public bool CancelSaveOxygenEntity(System.Guid taskId)
		{ return base.Channel.CancelSaveOxygenEntity(taskId);
		}
		
	public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region DeleteAdminEntity
		/// <summary>
	/// Allow to delete a OxygenAdminPageMetadata entity
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageMetadata> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of DeleteAdminEntity
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar)
{
return base.Channel.EndDeleteAdminEntity(ar);}
	
			/// <summary>
	/// Synchronize execution of "DeleteAdminEntity". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminPageMetadata> parameters)
		{
            System.IAsyncResult ar = this.BeginDeleteAdminEntity(parameters, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<DeleteOxygenEntityResult> result = this.EndDeleteAdminEntity(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by DeleteAdminEntity
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginDeleteAdminEntity</param>
	public bool CancelDeleteAdminEntity(System.Guid taskId)
		{ return base.Channel.CancelDeleteAdminEntity(taskId);
		}
		
	public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region GetOxygenListEntity
		/// <summary>
	/// Allow to get a "OxygenAdminPageMetadataList"
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginGetOxygenListEntity(taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of GetOxygenListEntity
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPageMetadata>> EndGetOxygenListEntity(System.IAsyncResult ar)
{
return base.Channel.EndGetOxygenListEntity(ar);}
	
			/// <summary>
	/// Synchronize execution of "GetOxygenListEntity". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public System.Collections.Generic.List<OxygenAdminPageMetadata> GetOxygenListEntity()
		{
            System.IAsyncResult ar = this.BeginGetOxygenListEntity(System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Collections.Generic.List<OxygenAdminPageMetadata>> result = this.EndGetOxygenListEntity(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by GetOxygenListEntity
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginGetOxygenListEntity</param>
	public bool CancelGetOxygenListEntity(System.Guid taskId)
		{ return base.Channel.CancelGetOxygenListEntity(taskId);
		}
		
	public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region IsLastVersion
		/// <summary>
	/// Allow to return if the source entity depending of source entity date an other entity is correct for a destination entity
	/// </summary>
public bool IsLastVersion(CheckVersionEntityParameters parameters)
		{ return base.Channel.IsLastVersion(parameters);
		}
		
	public System.IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar)
		{
			 AsyncTaskResult<bool> result = (AsyncTaskResult<bool>)ar;
			return new  AsyncWcfResult<bool>(result);
		}
	

#endregion
#region FindOxygenEntities
		/// <summary>
	/// Called from view completion, it return OxygenAdminPageMetadata entities matching the searched id
	/// </summary>
/// <param name = "taskId">Task id.</param>
public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
{
return base.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);}

	/// <summary>
/// Ends the asynchronous call of FindOxygenEntities
/// </summary>
/// <returns>
/// result object
/// </returns>
public AsyncWcfResult<System.Collections.Generic.List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
{
return base.Channel.EndFindOxygenEntities(ar);}
	
			/// <summary>
	/// Synchronize execution of "FindOxygenEntities". Not use it on main thread or on threads that receive event
	/// (the blocking time is the operation time. It is very slow for the system and for user).
	/// </summary>
	public System.Collections.Generic.List<OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
		{
            System.IAsyncResult ar = this.BeginFindOxygenEntities(parameters, System.Guid.NewGuid(), null, null);
			// inner method only called in sync mode
			if (ar.AsyncWaitHandle.WaitOne(this.InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Collections.Generic.List<OxygenAdminEntitySearchable>> result = this.EndFindOxygenEntities(ar);
				if (result.Error != null)
				{
					throw new FaultException<ExceptionFault>(result.Error);
				}
				return result.Result;
			}
			throw new System.TimeoutException(string.Format(com.dranelio.wcf.oxygen.admin.clients.Resources.TimeoutOnOperation, this.InnerChannel.OperationTimeout));
		}

	/// <summary>
	/// this method CANCEL / KILL / STOP / ABORT the asynchronous task used by FindOxygenEntities
	/// </summary>
	/// <param name="taskId">The id of the async task provided in call BeginFindOxygenEntities</param>
	public bool CancelFindOxygenEntities(System.Guid taskId)
		{ return base.Channel.CancelFindOxygenEntities(taskId);
		}
		
	public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
		}
		
	public  AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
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
