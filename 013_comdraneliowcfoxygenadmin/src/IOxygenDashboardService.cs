/*
 * Session-based contract with one asynchronous operation: BeginGetPropertiesDashboard takes
 * GetPropertiesDashboardParameters, EndGetPropertiesDashboard yields DashboardProperties, and
 * CancelGetPropertiesDashboard refers to the call by the task Guid given to Begin.
 */
using System;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenDashboardService
	{
		#region GetPropertiesDashboard

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetPropertiesDashboard(GetPropertiesDashboardParameters parameters, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<DashboardProperties> EndGetPropertiesDashboard(IAsyncResult ar);

		[OperationContract]
		bool CancelGetPropertiesDashboard(Guid taskId);

		#endregion
	}
}
