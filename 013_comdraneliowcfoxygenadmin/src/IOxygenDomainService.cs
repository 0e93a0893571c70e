/*
 * Domain contract that fixes the inherited entity operations to OxygenAdminDomain. It adds lookups
 * for categories, domains by category, contextual entities by domain, partner codes and hosts,
 * plus a directory save. Every addition follows the same pattern: Begin starts the operation with
 * a task Guid, End returns an AsyncWcfResult, and Cancel takes that Guid.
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
	public interface IOxygenDomainService
		: IBaseOxygenEntityService<OxygenAdminDomain>
	{
		#region GetListCategories

		/// <summary>
		/// Takes no input besides the task Guid; the same holds for GetPartnerCodes and GetHosts.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListCategories(Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenDomainCategory>> EndGetListCategories(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListCategories(Guid taskId);

		#endregion

		#region GetListDomainByCategory

		/// <summary>
		/// categoryId is nullable, so null is a valid argument alongside real ids.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListDomainByCategory(int? categoryId, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenAdminDomain>> EndGetListDomainByCategory(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListDomainByCategory(Guid taskId);

		#endregion
		
		#region GetListContextualEntityByDomain

		/// <summary>
		/// domainId is a plain int here, unlike the nullable category id above.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListContextualEntityByDomain(int domainId, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<BaseOxygenContextualEntity>> EndGetListContextualEntityByDomain(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListContextualEntityByDomain(Guid taskId);

		#endregion

		#region GetPartnerCodes

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetPartnerCodes(Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<string>> EndGetPartnerCodes(IAsyncResult ar);

		[OperationContract]
		bool CancelGetPartnerCodes(Guid taskId);

		#endregion

		#region Hosts

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetHosts(Guid taskId, AsyncCallback callback, object state);

		/// <summary>
		/// Hosts come back as OxygenCharonDomain items, a different type from the OxygenAdminDomain
		/// list above.
		/// </summary>
		AsyncWcfResult<List<OxygenCharonDomain>> EndGetHosts(IAsyncResult ar);

		[OperationContract]
		bool CancelGetHosts(Guid taskId);

		#endregion
		
		#region SaveDirectoryEntity

		/// <summary>
		/// EndSaveDirectoryEntity returns AsyncWcfResult&lt;object&gt;, so the save yields no typed
		/// entity.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginSaveDirectoryEntity(SaveDirectoryEntityParameters param, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<object> EndSaveDirectoryEntity(IAsyncResult ar);

		[OperationContract]
		bool CancelSaveDirectoryEntity(Guid taskId);

		#endregion
	}
}
