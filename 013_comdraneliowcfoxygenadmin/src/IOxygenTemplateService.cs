/*
 * Declares the session-bound WCF contract for templates, adding locking, last-version deletion and
 * lookup by page to the base entity contract for OxygenAdminTemplate. Lock and Unlock share the
 * LockParameters type and both return an AdminLock. Each operation is an asynchronous Begin/End
 * pair taking a Guid taskId, with a synchronous Cancel.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    [ServiceContract(
        SessionMode = SessionMode.Required)]
    public interface IOxygenTemplateService : IBaseOxygenEntityService<OxygenAdminTemplate>
    {
        /// <summary>
        /// Lock, Unlock and DeleteTemplateLastVersion carry no NetDataContractFormat attribute,
        /// unlike GetTemplateByPage. Whatever serialization that attribute applies does not reach
        /// these three.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginLock(LockParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<com.dranelio.business.admin.AdminLock> EndLock(System.IAsyncResult ar);

        [OperationContract]
        bool CancelLock(System.Guid taskId);

        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginUnlock(LockParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<com.dranelio.business.admin.AdminLock> EndUnlock(System.IAsyncResult ar);

        [OperationContract]
        bool CancelUnlock(System.Guid taskId);

        /// <summary>
        /// Delete a template by entity template last version AND oxygen id
        /// </summary>        
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginDeleteTemplateLastVersion(DeleteOxygenEntityParameters<OxygenAdminTemplate> parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// DeleteOxygenEntityParameters is closed over OxygenAdminTemplate, while the result comes
        /// back as the non-generic DeleteOxygenEntityResult.
        /// </summary>
        AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteTemplateLastVersion(System.IAsyncResult ar);

        [OperationContract]
        bool CancelDeleteTemplateLastVersion(System.Guid taskId);

        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetTemplateByPage(GetTemplateParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<OxygenAdminTemplate> EndGetTemplateByPage(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetTemplateByPage(System.Guid taskId);
    }
}
