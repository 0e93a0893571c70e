using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin.clients
{
	/// <summary>
	/// Wcf Client
	/// </summary>
	[DebuggerStepThrough]
	[GeneratedCode( "Dranelio.WcfClientsGeneratorTool", "1.0.1.0" )]
	[ SuppressMessage( "Dranelio.Hungarian", "Dranelio.Naming.HungarianNotation:DoNotUseHungarianNotation", Justification = "Exception from the line at InitManagers: HungarianNotation allowed for delegates" )]
	public class OxygenTemplateServiceClient : ClientBase<IOxygenTemplateService>, IOxygenTemplateService, ISecuredClient
	{
		private AsyncTaskManager<Guid, bool> _managerCancelLock;
		private AsyncTaskManager<Guid, bool> _managerCancelUnlock;
		private AsyncTaskManager<Guid, bool> _managerCancelDeleteTemplateLastVersion;
		private AsyncTaskManager<Guid, bool> _managerCancelGetTemplateByPage;
		private AsyncTaskManager<Guid, bool> _managerCancelGetOxygenEntity;
		private AsyncTaskManager<Guid, bool> _managerCancelSaveOxygenEntity;
		private AsyncTaskManager<Guid, bool> _managerCancelDeleteAdminEntity;
		private AsyncTaskManager<Guid, bool> _managerCancelGetOxygenListEntity;
		private AsyncTaskManager<CheckVersionEntityParameters, bool> _managerIsLastVersion;
		private AsyncTaskManager<Guid, bool> _managerCancelFindOxygenEntities;
		public OxygenTemplateServiceClient()
		{
			InitManagers();
		}

		public OxygenTemplateServiceClient(string endpointConfigurationName) :
				base(endpointConfigurationName)
		{
			InitManagers();
		}


		public OxygenTemplateServiceClient(string endpointConfigurationName, string remoteAddress) :
				base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}


		public OxygenTemplateServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
				base(endpointConfigurationName, remoteAddress)
		{
			InitManagers();
		}


		public OxygenTemplateServiceClient(Binding binding, EndpointAddress remoteAddress) :
				base(binding, remoteAddress)
		{
			InitManagers();
		}
		private void InitManagers()
		{
			_managerCancelLock = new AsyncTaskManager<Guid, bool>(CancelLock);
			_managerCancelUnlock = new AsyncTaskManager<Guid, bool>(CancelUnlock);
			_managerCancelDeleteTemplateLastVersion = new AsyncTaskManager<Guid, bool>(CancelDeleteTemplateLastVersion);
			_managerCancelGetTemplateByPage = new AsyncTaskManager<Guid, bool>(CancelGetTemplateByPage);
			_managerCancelGetOxygenEntity = new AsyncTaskManager<Guid, bool>(CancelGetOxygenEntity);
			_managerCancelSaveOxygenEntity = new AsyncTaskManager<Guid, bool>(CancelSaveOxygenEntity);
			_managerCancelDeleteAdminEntity = new AsyncTaskManager<Guid, bool>(CancelDeleteAdminEntity);
			_managerCancelGetOxygenListEntity = new AsyncTaskManager<Guid, bool>(CancelGetOxygenListEntity);
			_managerIsLastVersion  = new AsyncTaskManager<CheckVersionEntityParameters, bool>(IsLastVersion);
			_managerCancelFindOxygenEntities = new AsyncTaskManager<Guid, bool>(CancelFindOxygenEntities);
		}

		#region IOxygenTemplateService Members
		/// <summary>
		/// Locks a page in OTM
		/// </summary>
		/// <param name="parameters">LockParameters object containing all needed parameters</param>
		/// <param name="taskId">Asynchronous Task Id. This parameter can be retrieved through the CancelLock methods</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="state">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginLock(LockParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return Channel.BeginLock(parameters, taskId, callback, state);
		}

		/// <summary>
		/// Locks a page in OTM
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the AdminLock object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.business.admin.AdminLock> EndLock(System.IAsyncResult ar)
		{
			return Channel.EndLock(ar);
		}

		/// <summary>
		/// Locks a page in OTM
		/// </summary>
		/// <param name="parameters">LockParameters object containing all needed parameters</param>
		/// <returns>AdminLock object containing information about the lock.</returns>
		public com.dranelio.business.admin.AdminLock Lock(LockParameters parameters)
		{
			IAsyncResult asyncResult = BeginLock(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<com.dranelio.business.admin.AdminLock> wcfResult = EndLock(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}
		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <returns>True if the task was found and cancelled</returns>
		public bool CancelLock(System.Guid taskId)
		{
			return Channel.CancelLock(taskId);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="asyncState">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginCancelLock(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelLock.CreateAsyncTask(taskId, callback, asyncState);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelLock(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> asyncTaskResult = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(asyncTaskResult);
		}

		/// <summary>
		/// Unlocks a page in OTM
		/// </summary>
		/// <param name="parameters">LockParameters object containing all needed parameters</param>
		/// <param name="taskId">Asynchronous Task Id. This parameter can be retrieved through the CancelUnlock methods</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="state">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginUnlock(LockParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return Channel.BeginUnlock(parameters, taskId, callback, state);
		}

		/// <summary>
		/// Unlocks a page in OTM
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the AdminLock object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.business.admin.AdminLock> EndUnlock(System.IAsyncResult ar)
		{
			return Channel.EndUnlock(ar);
		}

		/// <summary>
		/// Unlocks a page in OTM
		/// </summary>
		/// <param name="parameters">LockParameters object containing all needed parameters</param>
		/// <returns>AdminLock object containing information about the lock.</returns>
		public com.dranelio.business.admin.AdminLock Unlock(LockParameters parameters)
		{
			IAsyncResult asyncResult = BeginUnlock(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<com.dranelio.business.admin.AdminLock> wcfResult = EndUnlock(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}
		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <returns>True if the task was found and cancelled</returns>
		public bool CancelUnlock(System.Guid taskId)
		{
			return Channel.CancelUnlock(taskId);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="asyncState">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginCancelUnlock(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelUnlock.CreateAsyncTask(taskId, callback, asyncState);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelUnlock(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> asyncTaskResult = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(asyncTaskResult);
		}

		/// <summary>
		/// Empty a template
		/// </summary>
		/// <param name="parameters">Parameters objects containg Institutes and OxygenEntity id</param>
		/// <param name="taskId">Asynchronous Task Id. This parameter can be retrieved through the CancelDeleteTemplateLastVersion methods</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="state">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginDeleteTemplateLastVersion(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return Channel.BeginDeleteTemplateLastVersion(parameters, taskId, callback, state);
		}

		/// <summary>
		/// Empty a template
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the result of the operation</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteTemplateLastVersion(System.IAsyncResult ar)
		{
			return Channel.EndDeleteTemplateLastVersion(ar);
		}

		/// <summary>
		/// Empty a template
		/// </summary>
		/// <param name="parameters">Parameters objects containg Institutes and OxygenEntity id</param>
		/// <returns>result of the operation</returns>
		public DeleteOxygenEntityResult DeleteTemplateLastVersion(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters)
		{
			IAsyncResult asyncResult = BeginDeleteTemplateLastVersion(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<DeleteOxygenEntityResult> wcfResult = EndDeleteTemplateLastVersion(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}
		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <returns>True if the task was found and cancelled</returns>
		public bool CancelDeleteTemplateLastVersion(System.Guid taskId)
		{
			return Channel.CancelDeleteTemplateLastVersion(taskId);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="asyncState">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginCancelDeleteTemplateLastVersion(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelDeleteTemplateLastVersion.CreateAsyncTask(taskId, callback, asyncState);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelDeleteTemplateLastVersion(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> asyncTaskResult = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(asyncTaskResult);
		}

		/// <summary>
		/// Retrieves the OxygenTemplate page matching the Url Status Code and Url Secured condition provided.
		/// </summary>
		/// <param name="parameters">GetTemplateParameters object containg Url Status Code, url Secured condition and institute</param>
		/// <param name="taskId">Asynchronous Task Id. This parameter can be retrieved through the CancelGetTemplateByPage methods</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="state">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginGetTemplateByPage(GetTemplateParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return Channel.BeginGetTemplateByPage(parameters, taskId, callback, state);
		}

		/// <summary>
		/// Retrieves the OxygenTemplate page matching the Url Status Code and Url Secured condition provided.
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the OxygenAdminTemplate object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminTemplate> EndGetTemplateByPage(System.IAsyncResult ar)
		{
			return Channel.EndGetTemplateByPage(ar);
		}

		/// <summary>
		/// Retrieves the OxygenTemplate page matching the Url Status Code and Url Secured condition provided.
		/// </summary>
		/// <param name="parameters">GetTemplateParameters object containg Url Status Code, url Secured condition and institute</param>
		/// <returns>OxygenAdminTemplate object matching the provided status code and secure condition.</returns>
		public com.dranelio.oxygen.admin.OxygenAdminTemplate GetTemplateByPage(GetTemplateParameters parameters)
		{
			IAsyncResult asyncResult = BeginGetTemplateByPage(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminTemplate> wcfResult = EndGetTemplateByPage(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}
		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <returns>True if the task was found and cancelled</returns>
		public bool CancelGetTemplateByPage(System.Guid taskId)
		{
			return Channel.CancelGetTemplateByPage(taskId);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="taskId">Task id to cancel</param>
		/// <param name="callback">Asynchronous Callback</param>
		/// <param name="asyncState">Asynchronous State</param>
		/// <returns>Asynchronous result</returns>
		public System.IAsyncResult BeginCancelGetTemplateByPage(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetTemplateByPage.CreateAsyncTask(taskId, callback, asyncState);
		}

		/// <summary>
		/// Cancels an ongoing asynchronous operation
		/// </summary>
		/// <param name="ar">Asynchronous Result</param>
		/// <returns>AsyncWcfResult containing the object</returns>
		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetTemplateByPage(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> asyncTaskResult = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(asyncTaskResult);
		}
		#endregion // IOxygenTemplateService Members



		#region IBaseOxygenEntityService<OxygenAdminTemplate> Members

		public System.IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return this.Channel.BeginGetOxygenEntity(param, taskId, callback, state);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminTemplate> EndGetOxygenEntity(System.IAsyncResult ar)
		{
			return this.Channel.EndGetOxygenEntity(ar);
		}

		public com.dranelio.oxygen.admin.OxygenAdminTemplate GetOxygenEntity(GetEntityParameters param)
		{
			IAsyncResult asyncResult = BeginGetOxygenEntity(param, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminTemplate> wcfResult = EndGetOxygenEntity(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}

		public bool CancelGetOxygenEntity(System.Guid taskId)
		{
			return this.Channel.CancelGetOxygenEntity(taskId);
		}

		public System.IAsyncResult BeginCancelGetOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenEntity(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		public System.IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return this.Channel.BeginSaveOxygenEntity(parameters, taskId, callback, state);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminTemplate>> EndSaveOxygenEntity(System.IAsyncResult ar)
		{
			return this.Channel.EndSaveOxygenEntity(ar);
		}

		public SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminTemplate> SaveOxygenEntity(SaveOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters)
		{
			IAsyncResult asyncResult = BeginSaveOxygenEntity(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<SaveOxygenEntityResult<com.dranelio.oxygen.admin.OxygenAdminTemplate>> wcfResult = EndSaveOxygenEntity(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}

		public bool CancelSaveOxygenEntity(System.Guid taskId)
		{
			return this.Channel.CancelSaveOxygenEntity(taskId);
		}

		public System.IAsyncResult BeginCancelSaveOxygenEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelSaveOxygenEntity.CreateAsyncTask(taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelSaveOxygenEntity(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		public System.IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return this.Channel.BeginDeleteAdminEntity(parameters, taskId, callback, state);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(System.IAsyncResult ar)
		{
			return this.Channel.EndDeleteAdminEntity(ar);
		}

		public DeleteOxygenEntityResult DeleteAdminEntity(DeleteOxygenEntityParameters<com.dranelio.oxygen.admin.OxygenAdminTemplate> parameters)
		{
			IAsyncResult asyncResult = BeginDeleteAdminEntity(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<DeleteOxygenEntityResult> wcfResult = EndDeleteAdminEntity(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}

		public bool CancelDeleteAdminEntity(System.Guid taskId)
		{
			return this.Channel.CancelDeleteAdminEntity(taskId);
		}

		public System.IAsyncResult BeginCancelDeleteAdminEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelDeleteAdminEntity.CreateAsyncTask(taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelDeleteAdminEntity(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		public System.IAsyncResult BeginGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return this.Channel.BeginGetOxygenListEntity(taskId, callback, state);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminTemplate>> EndGetOxygenListEntity(System.IAsyncResult ar)
		{
			return this.Channel.EndGetOxygenListEntity(ar);
		}

		public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminTemplate> GetOxygenListEntity()
		{
			IAsyncResult asyncResult = BeginGetOxygenListEntity(Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminTemplate>> wcfResult = EndGetOxygenListEntity(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}

		public bool CancelGetOxygenListEntity(System.Guid taskId)
		{
			return this.Channel.CancelGetOxygenListEntity(taskId);
		}

		public System.IAsyncResult BeginCancelGetOxygenListEntity(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelGetOxygenListEntity.CreateAsyncTask(taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelGetOxygenListEntity(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		public bool IsLastVersion(CheckVersionEntityParameters parameters)
		{
			return this.Channel.IsLastVersion(parameters);
		}

		public System.IAsyncResult BeginIsLastVersion(CheckVersionEntityParameters parameters, System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerIsLastVersion.CreateAsyncTask(parameters, taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndIsLastVersion(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		public System.IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state)
		{
			return this.Channel.BeginFindOxygenEntities(parameters, taskId, callback, state);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> EndFindOxygenEntities(System.IAsyncResult ar)
		{
			return this.Channel.EndFindOxygenEntities(ar);
		}

		public System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable> FindOxygenEntities(FindOxygenEntitiesParameters parameters)
		{
			IAsyncResult asyncResult = BeginFindOxygenEntities(parameters, Guid.NewGuid(), null, null);
			if (asyncResult.AsyncWaitHandle.WaitOne(InnerChannel.OperationTimeout, false))
			{
				AsyncWcfResult<System.Collections.Generic.List<com.dranelio.oxygen.admin.OxygenAdminEntitySearchable>> wcfResult = EndFindOxygenEntities(asyncResult);
				if (wcfResult.Error != null)
				{
					throw new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(wcfResult.Error);
				}
				return wcfResult.Result;
			}
			throw new System.TimeoutException(string.Format(Resources.TimeoutOnOperation, InnerChannel.OperationTimeout));
		}

		public bool CancelFindOxygenEntities(System.Guid taskId)
		{
			return this.Channel.CancelFindOxygenEntities(taskId);
		}

		public System.IAsyncResult BeginCancelFindOxygenEntities(System.Guid taskId, System.AsyncCallback callback, object asyncState)
		{
			return _managerCancelFindOxygenEntities.CreateAsyncTask(taskId, callback, asyncState);
		}

		public com.dranelio.asynchronous.wcf.AsyncWcfResult<bool> EndCancelFindOxygenEntities(System.IAsyncResult ar)
		{
			AsyncTaskResult<bool> res = (AsyncTaskResult<bool>)ar;
			return new AsyncWcfResult<bool>(res);
		}

		ClientCredentials ISecuredClient.ClientCredentials
		{
			get
			{
				return ClientCredentials;
			}
		}

		#endregion // IBaseOxygenEntityService<OxygenAdminTemplate> Members
		
	}
}
