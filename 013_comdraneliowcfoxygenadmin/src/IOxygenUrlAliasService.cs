/*
 * Declares the session-bound WCF contract for URL aliases: fetching all of them and saving one.
 * Each is an asynchronous Begin/End pair taking a Guid taskId, with a synchronous Cancel.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    [ServiceContract(
    SessionMode = SessionMode.Required)]
    public interface IOxygenUrlAliasService
    {
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetAllUrlAlias(System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// The full set comes back as an ObservableCollection, which a client can bind to directly
        /// and observe for additions and removals.
        /// </summary>
        AsyncWcfResult<ObservableCollection<OxygenUrlAlias>> EndGetAllUrlAlias(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetAllUrlAlias(System.Guid taskId);

        /// Save Url Alias
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginSaveUrlAlias(OxygenUrlAlias urlAlias, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<OxygenUrlAlias> EndSaveUrlAlias(System.IAsyncResult ar);

        [OperationContract]
        bool CancelSaveUrlAlias(System.Guid taskId);
    }
}
