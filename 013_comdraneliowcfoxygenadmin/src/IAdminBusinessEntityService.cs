/*
 * Session-based WCF contract for finding business entities and reading a context entity. Each is
 * an asynchronous Begin/End pair, with a separate Cancel call that refers to the running call only
 * by the task Guid passed to Begin. ServiceKnownType lets EntityContextReference and
 * BaseContextReference instances travel where the declared types are more general.
 */
using System;
using com.dranelio.url.v6;
using com.dranelio.asynchronous.wcf;
using System.ServiceModel;
using com.dranelio.oxygen;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	[ServiceKnownType(typeof(EntityContextReference))]
	[ServiceKnownType(typeof(BaseContextReference))]
	public interface IAdminBusinessEntityService
	{
		#region Find Entity

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginFindEntity(FindEntityParameters parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<IOxygenAdminContextElement[]> EndFindEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelFindEntity(Guid taskId);

		#endregion

		#region GetContextEntity

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetContextEntity(GetContextEntityParameters parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<IOxygenAdminContextElement> EndGetContextEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelGetContextEntity(Guid taskId);

		#endregion

		/// <summary>
		/// Synchronous call that takes any object and returns an EntityContextReference.
		/// </summary>
		[OperationContract]
		EntityContextReference TestDontDelete(object o);
	}
}
