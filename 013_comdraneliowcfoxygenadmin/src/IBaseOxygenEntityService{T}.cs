/*
 * Generic entity contract that adds get, save, delete and list operations for one entity type T on
 * top of the inherited search. Each uses the WCF asynchronous pattern: the Begin method is the
 * operation, the matching End method returns the AsyncWcfResult, and a Cancel operation takes the
 * same task Guid the client passed to Begin. Derived service contracts fix T to a concrete admin
 * entity type.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using com.dranelio.oxygen;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IBaseOxygenEntityService<T> : IBaseOxygenEntityService
		where T : IOxygenAdminEntity, IOxygenSearchable
	{
		#region GetOxygenEntity

		/// <summary>
		/// The request is a non-generic GetEntityParameters, while End returns T, the concrete type
		/// chosen by the derived contract.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<T> EndGetOxygenEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelGetOxygenEntity(Guid taskId);

		#endregion

		#region SaveOxygenEntity

		/// <summary>
		/// Besides ExceptionFault, a save can come back as any of three conflict faults, which the
		/// client must be ready to catch.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[FaultContract(typeof(OxygenPageConflictExceptionFault))]
		[FaultContract(typeof(OxygenPageMetadataConflictExceptionFault))]
		[FaultContract(typeof(OxygenPropertyConflictExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<T> parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<SaveOxygenEntityResult<T>> EndSaveOxygenEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelSaveOxygenEntity(Guid taskId);

		#endregion

		#region DeleteAdminEntity

		/// <summary>
		/// Unlike the other Begin methods here, this one has no NetDataContractFormat attribute.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<T> parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelDeleteAdminEntity(Guid taskId);

		#endregion

		#region GetOxygenListEntity

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetOxygenListEntity(Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<T>> EndGetOxygenListEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelGetOxygenListEntity(Guid taskId);

		#endregion

		#region Old Methods

		/// <summary>
		/// Check if current version of the page is the most recent one.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ExceptionFault))]
		bool IsLastVersion(CheckVersionEntityParameters parameters);

		#endregion
    }
}
