/*
 * Carries the request's Origin header from AfterReceiveRequest to BeforeSendReply through the
 * dispatcher's correlation state. The reply is changed only when that state is a string. Matching
 * relies on the operation name that the web HTTP operation selector stores in the request
 * properties.
 */
namespace com.dranelio.url.v6.cors
{
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Adds the CORS origin headers to the replies of the operations marked [CorsEnabled], when
    /// the request's Origin is authorized (see CorsUtils).
    /// </summary>
    class CorsEnabledMessageInspector : IDispatchMessageInspector
    {
        private List<string> corsEnabledOperationNames;

        public CorsEnabledMessageInspector(List<OperationDescription> corsEnabledOperations)
        {
            // Only the names are kept. A request matches when its HTTP operation name is in this
            // list, compared with List.Contains.
            this.corsEnabledOperationNames = corsEnabledOperations.Select(o => o.Name).ToList();
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            HttpRequestMessageProperty httpProp = null;
            // Non-HTTP messages carry no request property, so httpProp stays null and no origin is
            // returned.
            if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
                httpProp = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];

            object operationName;
            // operationName stays null when no web HTTP selector has set the property.
            request.Properties.TryGetValue(WebHttpDispatchOperationSelector.HttpOperationNamePropertyName, out operationName);

            // The origin is handed to BeforeSendReply as the correlation state.
            if (httpProp != null && operationName != null && this.corsEnabledOperationNames.Contains((string)operationName))
                return httpProp.Headers[CorsConstants.Origin];

            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // A null state comes from a non-CORS operation or from a request with no Origin
            // header, and the reply is then left unchanged.
            string origin = correlationState as string;
            if (origin == null || reply == null)
                return;

            HttpResponseMessageProperty httpProp = null;
            // The reply may not carry a response property yet. Creating and adding one ensures the
            // headers reach the HTTP response.
            if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
            {
                httpProp = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
            }
            else
            {
                httpProp = new HttpResponseMessageProperty();
                reply.Properties.Add(HttpResponseMessageProperty.Name, httpProp);
            }

            CorsUtils.AddCorsOriginHeaders(httpProp.Headers, origin);
        }
    }
}
