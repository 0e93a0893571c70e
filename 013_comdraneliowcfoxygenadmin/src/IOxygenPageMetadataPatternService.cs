/*
 * Session-based contract that lists all page metadata patterns in one asynchronous call taking
 * nothing but the task Guid. Unlike the other list results in these contracts, the End method
 * returns an ObservableCollection rather than a List or array.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenPageMetadataPatternService
	{
		#region GetAllPageMetadataPattern

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetAllPageMetadataPattern(Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<ObservableCollection<PageMetadataPattern>> EndGetAllPageMetadataPattern(IAsyncResult ar);

		[OperationContract]
		bool CancelGetAllPageMetadataPattern(Guid taskId);

		#endregion
	}
}
