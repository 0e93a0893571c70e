/*
 * Tests the CORS pieces of com.dranelio.url.v6.cors on WCF objects built by hand. The first test
 * adds preflight operations for the operations marked CorsEnabled and calls the Echo preflight's
 * invoker directly with a synthetic OPTIONS request. The second applies EnableCorsEndpointBehavior
 * to a fresh EndpointDispatcher and passes a request and a reply through its single message
 * inspector. Request supplies the HTTP method, the CORS request headers and, optionally, the
 * operation name.
 */
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using com.dranelio.url.v6.cors;
using Xunit;

namespace Enterprise.Tests.Part016
{
    [ServiceContract]
    public interface ICorsProbe
    {
        [OperationContract, CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "echo/{text}")]
        string Echo(string text);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ping")]
        string Ping();
    }

    // Mono's WCF cannot open the hosts of the CORS factories (no MetadataExporter.PolicyVersion,
    // and its dispatcher fails on the preflight operations, which have no method), so these tests
    // run the endpoint parts that CorsEnabledHttpServiceHost.OnOpening puts together on WCF
    // messages: the preflight operations and the CORS endpoint behavior.
    public class CorsTests
    {
        /// <summary>
        /// A const so that it can appear in the InlineData attribute below.
        /// </summary>
        private const string ORIGIN = "http://localhost:8080";

        private static ServiceEndpoint Endpoint()
        {
            var contract = ContractDescription.GetContract(typeof(ICorsProbe));
            return new ServiceEndpoint(contract, new WebHttpBinding(), new EndpointAddress("http://127.0.0.1/probe"));
        }

        /// <summary>
        /// The dispatcher gives a DispatchRuntime to hold the dispatch operation and the message
        /// inspectors under test.
        /// </summary>
        private static EndpointDispatcher Dispatcher(ServiceEndpoint endpoint)
        {
            return new EndpointDispatcher(endpoint.Address, endpoint.Contract.Name, endpoint.Contract.Namespace);
        }

        private static Message Request(string method, string operation)
        {
            var message = Message.CreateMessage(MessageVersion.None, "request");
            var http = new HttpRequestMessageProperty { Method = method };
            http.Headers[HttpRequestHeader.ContentType] = "text/plain";
            http.Headers["Origin"] = ORIGIN;
            http.Headers["Access-Control-Request-Method"] = "POST";
            http.Headers["Access-Control-Request-Headers"] = "content-type";
            message.Properties[HttpRequestMessageProperty.Name] = http;
            // The WebHttp operation selector normally sets the operation name property; here it is
            // set by hand so the inspector can tell Echo from Ping.
            if (operation != null)
                message.Properties[WebHttpDispatchOperationSelector.HttpOperationNamePropertyName] = operation;
            return message;
        }

        [Fact]
        public void AnswersPreflightOptionsWithCorsHeaders()
        {
            var endpoint = Endpoint();
            // Only Echo carries CorsEnabled, so only it gets a preflight; the absence of one for
            // Ping is asserted below.
            var corsOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
            CorsEnabledHttpServiceHost.AddPreflightOperations(endpoint, corsOperations);

            OperationDescription preflight = endpoint.Contract.Operations.Find("Echo_preflight_");
            Assert.Equal("OPTIONS", preflight.Behaviors.Find<WebInvokeAttribute>().Method);
            // The preflight template has the {text} segment of "echo/{text}" replaced by a
            // wildcard.
            Assert.Equal("echo/*", preflight.Behaviors.Find<WebInvokeAttribute>().UriTemplate);
            Assert.Null(endpoint.Contract.Operations.Find("Ping_preflight_"));

            var operation = new DispatchOperation(Dispatcher(endpoint).DispatchRuntime, preflight.Name, preflight.Messages[0].Action, preflight.Messages[1].Action);
            preflight.Behaviors.Find<PreflightOperationBehavior>().ApplyDispatchBehavior(preflight, operation);
            object[] outputs;
            // The invoker is called with no service instance, and the request is its only input.
            var reply = (Message)operation.Invoker.Invoke(null, new object[] { Request("OPTIONS", null) }, out outputs);

            var http = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
            Assert.Equal(HttpStatusCode.OK, http.StatusCode);
            // Allow-Origin and Allow-Headers repeat the request's Origin and
            // Access-Control-Request-Headers values.
            Assert.Equal(ORIGIN, http.Headers["Access-Control-Allow-Origin"]);
            Assert.Equal("POST,OPTIONS", http.Headers["Access-Control-Allow-Methods"]);
            Assert.Equal("content-type", http.Headers["Access-Control-Allow-Headers"]);
        }

        [Theory]
        [InlineData("Echo", ORIGIN)]
        [InlineData("Ping", null)]
        public void AddsOriginHeadersToAnswersOfCorsOperations(string operation, string allowedOrigin)
        {
            var endpoint = Endpoint();
            var dispatcher = Dispatcher(endpoint);
            new EnableCorsEndpointBehavior().ApplyDispatchBehavior(endpoint, dispatcher);
            // Single asserts that the behavior added exactly one inspector.
            IDispatchMessageInspector inspector = dispatcher.DispatchRuntime.MessageInspectors.Single();

            Message request = Request("POST", operation);
            // The value AfterReceiveRequest returns is passed to BeforeSendReply as the
            // correlation state.
            object state = inspector.AfterReceiveRequest(ref request, null, null);
            Message reply = Message.CreateMessage(MessageVersion.None, "reply");
            inspector.BeforeSendReply(ref reply, state);

            // A reply that got no HTTP property is read as an empty one, so its missing header
            // compares equal to null for Ping.
            HttpResponseMessageProperty http = reply.Properties.ContainsKey(HttpResponseMessageProperty.Name)
                ? (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name]
                : new HttpResponseMessageProperty();
            Assert.Equal(allowedOrigin, http.Headers["Access-Control-Allow-Origin"]);
        }
    }
}
