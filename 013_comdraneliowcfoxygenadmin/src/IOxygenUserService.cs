/*
 * Declares the session-bound WCF contract for Oxygen users, adding login, fetch by id, save,
 * preference save and password recovery to the base entity contract for OxygenUser. Each operation
 * is an asynchronous Begin/End pair taking a caller-chosen Guid taskId, with a synchronous Cancel
 * that accepts a Guid. Because the session mode is Required, all calls through one proxy share one
 * session.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    [ServiceContract(
    SessionMode = SessionMode.Required)]
    public interface IOxygenUserService : IBaseOxygenEntityService<OxygenUser>
    {
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginLogin(LoginParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<OxygenUser> EndLogin(System.IAsyncResult ar);

        [OperationContract]
        bool CancelLogin(System.Guid taskId);

        /// <summary>
        /// Gets the entity row by id.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGet(int id, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Login and Get both answer with an OxygenUser; Get looks the user up by integer id.
        /// </summary>
        AsyncWcfResult<OxygenUser> EndGet(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGet(System.Guid taskId);

        /// <summary>
        /// Save the entity row.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginSave(OxygenUser oxygenUser, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Save reports a bool, while SavePreferences reports an int, although both take the same
        /// OxygenUser argument.
        /// </summary>
        AsyncWcfResult<bool> EndSave(System.IAsyncResult ar);

        [OperationContract]
        bool CancelSave(System.Guid taskId);

        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginSavePreferences(OxygenUser oxygenUser, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// SavePreferences carries no NetDataContractFormat attribute, unlike the other user
        /// operations in this contract.
        /// </summary>
        AsyncWcfResult<int> EndSavePreferences(System.IAsyncResult ar);

        [OperationContract]
        bool CancelSavePreferences(System.Guid taskId);

        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginRecoverUserPassword(RecoverUserPasswordParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Password recovery takes a dedicated parameter object and reports only a bool.
        /// </summary>
        AsyncWcfResult<bool> EndRecoverUserPassword(System.IAsyncResult ar);

        [OperationContract]
        bool CancelRecoverUserPassword(System.Guid taskId);
    }
}
