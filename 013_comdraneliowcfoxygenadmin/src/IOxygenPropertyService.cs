/*
 * Declares the session-bound WCF contract for property entities, extending the base entity
 * contract for OxygenAdminProperty with five more asynchronous operations. Each has the same
 * shape: a Begin method taking a request object or id, a caller-chosen Guid taskId, a callback and
 * a state object. An End method turns the IAsyncResult back into an AsyncWcfResult. A synchronous
 * Cancel takes a Guid and returns a bool. Most operations take a dedicated parameter type rather
 * than loose arguments.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit;
using System.Collections.Generic;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    [ServiceContract(
    SessionMode = SessionMode.Required)]
    public interface IOxygenPropertyService : IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminProperty>
    {
        /// <summary>
        /// Retrieve a Property by url alias or by id
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetProperty(GetPropertyParameters parameters, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// The result is wrapped as GetEntityByUrlResult rather than returned as an
        /// OxygenAdminProperty, unlike the other results in this contract.
        /// </summary>
        AsyncWcfResult<GetEntityByUrlResult> EndGetProperty(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetProperty(System.Guid taskId);


        /// <summary>
        /// Publish a Property
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginPublishProperty(PublishPropertyParameters parameter, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Publishing answers with an AdminUserDate from the business admin namespace, not with the
        /// published property.
        /// </summary>
        AsyncWcfResult<com.dranelio.business.admin.AdminUserDate> EndPublishProperty(System.IAsyncResult ar);

        [OperationContract]
        bool CancelPublishProperty(System.Guid taskId);

        /// <summary>
        /// Check if exists a property in oxygen 
        /// which has the same property definition and same parent than the property passed in parameter
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginCheckProperty(com.dranelio.oxygen.admin.OxygenAdminProperty property, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// A whole OxygenAdminProperty is sent as the request, and the answer is a list of
        /// properties, so zero, one or several matches can come back.
        /// </summary>
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminProperty>> EndCheckProperty(System.IAsyncResult ar);

        [OperationContract]
        bool CancelCheckProperty(System.Guid taskId);

        /// <summary>
        /// Get a list of properties for a parent and a property definition id
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetListPropertyByPropertyDefinition(GetListPropertyByPropertyDefinitionParameters parameter, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminProperty>> EndGetListPropertyByPropertyDefinition(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetListPropertyByPropertyDefinition(System.Guid taskId);

        /// <summary>
        /// Get property check
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetPropertyCheckByPropertyDefinition(int propertyDefinitionId, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Takes only a property definition id, whereas GetListPropertyByPropertyDefinition wraps
        /// its criteria in a parameter object; both return the same list type.
        /// </summary>
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminProperty>> EndGetPropertyCheckByPropertyDefinition(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetPropertyCheckByPropertyDefinition(System.Guid taskId);
    }
}
