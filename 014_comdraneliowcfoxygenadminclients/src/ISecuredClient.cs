/*
 * Exposes a WCF client's credentials together with its open and close lifecycle.
 */
namespace com.dranelio.wcf.oxygen.admin.clients
{
    using System.ServiceModel.Description;
    
    public interface ISecuredClient : System.ServiceModel.ICommunicationObject
    {
        ClientCredentials ClientCredentials { get; }
    }
}
