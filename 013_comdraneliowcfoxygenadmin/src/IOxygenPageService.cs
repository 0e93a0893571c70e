/*
 * Page contract that fixes the inherited entity operations to OxygenAdminPage. It adds
 * page-specific work: listing by domain or by name, fetching by URL, publishing, reading the last
 * change log, technical fragments, auto-filled values and entity lookups. Every operation is an
 * asynchronous Begin/End pair with a Cancel operation keyed by the task Guid given to Begin, and
 * every Begin here carries ExceptionFault and NetDataContractFormat.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.business.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
	public interface IOxygenPageService
		: IBaseOxygenEntityService<OxygenAdminPage>
	{
		#region GetListPageByDomain

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListPageByDomain(int domainId, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenAdminPage>> EndGetListPageByDomain(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListPageByDomain(Guid taskId);

		#endregion
		
		#region GetPage

		/// <summary>
		/// Takes a raw URL string; End returns a GetEntityByUrlResult, so the caller gets the
		/// entity together with its production flag.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetPage(string url, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<GetEntityByUrlResult> EndGetPage(IAsyncResult ar);

		[OperationContract]
		bool CancelGetPage(Guid taskId);

		#endregion

		#region PublishPage

		/// <summary>
		/// EndPublishPage returns an AdminUserDate rather than the page.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginPublishPage(PublishPageParameters parameter, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<AdminUserDate> EndPublishPage(IAsyncResult ar);

		[OperationContract]
		bool CancelPublishPage(Guid taskId);

		#endregion

		#region GetListPageWithName

		/// <summary>
		/// Takes a whole OxygenAdminPage as the search input and returns OxygenAdminPageSearchable
		/// items; the fragment-name search below has the same shape.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListPageWithName(OxygenAdminPage page, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenAdminPageSearchable>> EndGetListPageWithName(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListPageWithName(Guid taskId);

		#endregion

		#region GetListPageWithFragmentName

		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetListPageWithFragmentName(OxygenAdminPage page, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenAdminPageSearchable>> EndGetListPageWithFragmentName(IAsyncResult ar);

		[OperationContract]
		bool CancelGetListPageWithFragmentName(Guid taskId);

		#endregion

		#region Get Last Version

		/// <summary>
		/// The page is identified by id alone; End returns a ChangeLog.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetLastVersion(int pageId, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<ChangeLog> EndGetLastVersion(IAsyncResult ar);

		[OperationContract]
		bool CancelGetLastVersion(Guid taskId);

		#endregion

		#region GetTechnicalFragments

		/// <summary>
		/// Same name and signature as the technical fragment operation on the page metadata
		/// contract, declared separately here.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetTechnicalFragments(object bwarf, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenPageTechnicalFragment>> EndGetTechnicalFragments(IAsyncResult ar);

		[OperationContract]
		bool CancelGetTechnicalFragments(Guid taskId);

		#endregion
		
		#region FillAutoValues

		/// <summary>
		/// End returns a FillAutoValuesResult, whose two dictionaries hold values by property
		/// definition id and by zone plus property definition.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginFillAutoValues(FillAutoValuesParameters param, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<FillAutoValuesResult> EndFillAutoValues(IAsyncResult ar);

		[OperationContract]
		bool CancelFillAutoValues(Guid taskId);

		#endregion

		#region SaveFragment

		/// <summary>
		/// SaveFragment also exists with the same signature on the page metadata contract; End
		/// yields an untyped object.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginSaveFragment(OxygenPageTechnicalFragment fragment, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<object> EndSaveFragment(IAsyncResult ar);

		[OperationContract]
		bool CancelSaveFragment(Guid taskId);

		#endregion

		#region GetEntities

		/// <summary>
		/// Returns OxygenAdminEntitySearchable items, the same element type as the inherited
		/// FindOxygenEntities search.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		[FaultContract(typeof(ExceptionFault))]
		[NetDataContractFormat()]
		IAsyncResult BeginGetEntities(GetEntitiesParameters param, Guid taskId, AsyncCallback callback, object state);

		AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndGetEntities(IAsyncResult ar);

		[OperationContract]
		bool CancelGetEntities(Guid taskId);

		#endregion
	}
}
