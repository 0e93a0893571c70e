/*
 * Session-based contract for reading external zones and the property definitions zones share. Each
 * read is an asynchronous Begin/End pair with a Cancel operation keyed by the task Guid.
 */
using System;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.common;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IExternalZoneService
	{
		#region GetZones

		/// <summary>
		/// Both Begin methods take an untyped object parameter, so the contract itself places no
		/// rule on what is sent.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetZones(object parameter, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<ExternalZone[]> EndGetZones(IAsyncResult ar);

		[OperationContract]
		bool CancelGetZones(Guid taskId);

		#endregion

		#region GetSharedZoneProperties

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetSharedZoneProperties(object parameter, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<ExternalZonePropertyDefinition[]> EndGetSharedZoneProperties(IAsyncResult ar);

		[OperationContract]
		bool CancelGetSharedZoneProperties(Guid taskId);

		#endregion
    }
}
