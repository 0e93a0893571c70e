/*
 * Declares the WCF session contract for reading property definitions, adding six lookups to the
 * base entity contract for OxygenAdminPropertyDefinition. Each lookup is a Begin/End pair under
 * the asynchronous programming model, plus a separate Cancel operation. The caller picks a Guid
 * taskId and passes it to Begin, which returns an IAsyncResult. The caller later hands that
 * IAsyncResult to the matching End to get an AsyncWcfResult. The Cancel operations are plain
 * synchronous calls that take a Guid and return a bool.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit;
using System.Collections.Generic;
using System.ServiceModel;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// SessionMode.Required makes WCF reject a binding that cannot hold a session, so every call
    /// through one proxy runs within the same session.
    /// </summary>
    [ServiceContract(
    SessionMode = SessionMode.Required)]
    public interface IOxygenPropertyDefinitionService : IBaseOxygenEntityService<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>
    {
        /// <summary>
        /// With AsyncPattern = true, WCF exposes this Begin/End pair as one operation named without
        /// the Begin prefix. A failure may reach the client as a typed fault carrying
        /// ExceptionFault.
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetListPropertiesDefinitionByDomain(int domainId, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// The End method has no OperationContract, as the asynchronous pattern requires, and must
        /// receive the IAsyncResult returned by its own Begin call.
        /// </summary>
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetListPropertiesDefinitionByDomain(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetListPropertiesDefinitionByDomain(System.Guid taskId);

        /// <summary>
        /// Return all Properties definitions for specified domains
        /// and properties definitions bu Entity parent
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetMergedListPropertiesDefinitionByDomains(List<int> domainIds, System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// Takes a list of domain ids rather than one, yet returns the same list-of-definitions
        /// type as the single-domain lookup.
        /// </summary>
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetMergedListPropertiesDefinitionByDomains(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetMergedListPropertiesDefinitionByDomains(System.Guid taskId);

        /// <summary>
        /// Get list of properties defintion which retaining only those which are present in all entities parent of domains selected
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetCommonListPropertiesDefinitionByDomains(List<int> domainIds, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetCommonListPropertiesDefinitionByDomains(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetCommonListPropertiesDefinitionByDomains(System.Guid taskId);

        /// <summary>
        /// Return a list of property definition types
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetListPropertyDefinitionType(System.Guid taskId, System.AsyncCallback callback, object state);
        /// <summary>
        /// This is the only lookup here whose result is a list of strings rather than definition
        /// objects. Like GetPropertyDefinitionList, it takes no input beyond the taskId.
        /// </summary>
        AsyncWcfResult<List<string>> EndGetListPropertyDefinitionType(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetListPropertyDefinitionType(System.Guid taskId);

        /// <summary>
        /// Return a list of all property definitions
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetPropertyDefinitionList(System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<List<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition>> EndGetPropertyDefinitionList(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetPropertyDefinitionList(System.Guid taskId);

        /// <summary>
        /// Return a property definition
        /// with all children properties defintions
        /// </summary>
        [FaultContract(typeof(ExceptionFault))]
        [OperationContract(AsyncPattern = true)]
        [NetDataContractFormat]
        System.IAsyncResult BeginGetPropertyDefinition(int propDefId, System.Guid taskId, System.AsyncCallback callback, object state);
        AsyncWcfResult<com.dranelio.oxygen.admin.OxygenAdminPropertyDefinition> EndGetPropertyDefinition(System.IAsyncResult ar);

        [OperationContract]
        bool CancelGetPropertyDefinition(System.Guid taskId);
    }
}
