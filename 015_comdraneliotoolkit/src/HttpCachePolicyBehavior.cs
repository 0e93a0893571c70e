using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Endpoint behavior adding the cache headers of <see cref="WebServiceCachingModule"/> to the
    /// service's HTTP replies, through a <see cref="HttpCachePolicyMessageInspector"/>.
    /// </summary>
    public class HttpCachePolicyBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new HttpCachePolicyMessageInspector(this));
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
