/*
 * An endpoint behavior that, at dispatch time, collects the contract operations carrying
 * CorsEnabledAttribute and adds a CorsEnabledMessageInspector built from that list to the
 * endpoint's dispatch runtime. Its other IEndpointBehavior members do nothing.
 */
namespace com.dranelio.url.v6.cors
{
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    class EnableCorsEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {}

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {}

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            List<OperationDescription> corsOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
            // The inspector is added even when the list is empty.
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsEnabledMessageInspector(corsOperations));
        }

        public void Validate(ServiceEndpoint endpoint)
        {}
    }
}
