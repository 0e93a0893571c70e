/*
 * Page metadata contract that fixes the inherited entity operations to OxygenAdminPageMetadata and
 * adds reading technical fragments and saving one fragment. Both additions have the same names and
 * signatures as operations on the page contract, but they are separate declarations.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenPageMetadataService
		: IBaseOxygenEntityService<OxygenAdminPageMetadata>
	{
		#region GetTechnicalFragments

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetTechnicalFragments(object bwarf, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenPageTechnicalFragment>> EndGetTechnicalFragments(IAsyncResult ar);

		[OperationContract]
		bool CancelGetTechnicalFragments(Guid taskId);

		#endregion

		#region SaveFragment

		/// <summary>
		/// EndSaveFragment returns AsyncWcfResult&lt;object&gt;, so the save yields no typed
		/// result.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginSaveFragment(OxygenPageTechnicalFragment fragment, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<object> EndSaveFragment(IAsyncResult ar);

		[OperationContract]
		bool CancelSaveFragment(Guid taskId);

		#endregion
	}
}
