/*
 * Declares the session-bound WCF contract for listing contextual entities for publication and then
 * publishing, unpublishing, restoring or deleting them from production. Unlike the neighbouring
 * contracts, it extends no base entity contract. Every operation is a Begin/End pair with a
 * caller-chosen Guid taskId and a synchronous Cancel counterpart. The four write operations return
 * AsyncWcfResult<object>, so none of them declares a typed payload.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit;
using System.Collections.Generic;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    [ServiceContract(
        SessionMode = SessionMode.Required)]
    public interface IOxygenPublicationRestoreService
    {
        /// <summary>
        /// Gets the publication entities.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetPublicationEntities(GetPublishRestoreParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Items are typed as the base class BaseOxygenContextualEntity, so one list can hold
        /// instances of any type derived from it.
        /// </summary>
        AsyncWcfResult<List<BaseOxygenContextualEntity>> EndGetPublicationEntities(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetPublicationEntities(System.Guid taskId);

        /// <summary>
        /// Publish the entity.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginPublishEntities(PublishEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// The payload type is object, so callers should not expect a typed entity back from
        /// publishing.
        /// </summary>
        AsyncWcfResult<object> EndPublishEntities(System.IAsyncResult ar);

        [OperationContract]
        bool CancelPublishEntities(System.Guid taskId);

        /// <summary>
        /// Unpublish the entity.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginUnpublishEntities(UnpublishEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<object> EndUnpublishEntities(System.IAsyncResult ar);

        [OperationContract]
        bool CancelUnpublishEntities(System.Guid taskId);

        /// <summary>
        /// Restore the entity.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginRestoreEntities(RestoreEntitiesParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<object> EndRestoreEntities(System.IAsyncResult ar);

        [OperationContract]
        bool CancelRestoreEntities(System.Guid taskId);

        /// <summary>
        /// Deletion from production has the same Begin/End/Cancel shape as the other write
        /// operations, with its own DeleteFromProdParameters request type.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginDeleteFromProdEntities(DeleteFromProdParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<object> EndDeleteFromProdEntities(System.IAsyncResult ar);

        [OperationContract]
        bool CancelDeleteFromProdEntities(System.Guid taskId);
    }
}
