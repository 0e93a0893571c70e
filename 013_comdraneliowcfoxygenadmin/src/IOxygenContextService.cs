/*
 * Session-based contract with one asynchronous operation that takes GetSportByTypeNuParameters and
 * returns an IOxygenAdminContextElement through EndGetSportByTypeNu. ServiceKnownType admits the
 * two context reference types wherever the serializer meets a more general declared type.
 */
using System;
using System.ServiceModel;
using com.dranelio.oxygen;
using com.dranelio.oxygen.admin;
using com.dranelio.url.v6;
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	[ServiceKnownType(typeof(EntityContextReference))]
	[ServiceKnownType(typeof(BaseContextReference))]
	public interface IOxygenContextService
	{
		#region GetSportByTypeNu

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetSportByTypeNu(GetSportByTypeNuParameters parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<IOxygenAdminContextElement> EndGetSportByTypeNu(IAsyncResult ar);

		[OperationContract]
		bool CancelGetSportByTypeNu(Guid taskId);

		#endregion
	}
}
