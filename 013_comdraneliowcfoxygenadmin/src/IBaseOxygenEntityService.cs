/*
 * Non-generic base contract holding the entity search, so the generic entity contract inheriting
 * it, and every contract built on that, exposes FindOxygenEntities. The search runs as a Begin/End
 * pair, and CancelFindOxygenEntities refers to the call only through its task Guid.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;

namespace com.dranelio.wcf.oxygen.admin
{
	[ServiceContract(SessionMode = SessionMode.Required)]
    public interface IBaseOxygenEntityService
	{
        #region FindOxygenEntities
        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(ExceptionFault))]
        [NetDataContractFormat()]
        IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, Guid taskId, AsyncCallback callback, object state);

        AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(IAsyncResult ar);

        [OperationContract]
        bool CancelFindOxygenEntities(Guid taskId);
        #endregion
    }
}
