/*
 * PreflightOperationBehavior collects the HTTP methods allowed for a preflight operation. At
 * dispatch it swaps the operation's invoker for a PreflightOperationInvoker that shares the same
 * list instance, so methods added later still reach the invoker. The invoker takes the raw request
 * Message as its only input. It answers with an empty 200 reply under the operation's reply
 * action, and CorsUtils writes the CORS headers from the request headers and the allowed methods.
 */
namespace com.dranelio.url.v6.cors
{
    using System.Collections.Generic;
    using System.Net;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Behavior of the OPTIONS operation that CorsEnabled*ServiceHost adds beside each CORS
    /// enabled operation: the preflight request is answered by an empty reply carrying the CORS
    /// headers, without calling the service.
    /// </summary>
    class PreflightOperationBehavior : IOperationBehavior
    {
        OperationDescription preflightOperation;
        List<string> allowedMethods;

        public PreflightOperationBehavior(OperationDescription preflightOperation)
        {
            this.preflightOperation = preflightOperation;
            this.allowedMethods = new List<string>();
        }

        public void AddAllowedMethod(string httpMethod)
        {
            this.allowedMethods.Add(httpMethod);
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // Messages[1] is the output message description, whose action the reply must carry.
            // Messages[0] is the request.
            dispatchOperation.Invoker = new PreflightOperationInvoker(operationDescription.Messages[1].Action, this.allowedMethods);
        }

        public void Validate(OperationDescription operationDescription)
        {
        }
    }

    class PreflightOperationInvoker : IOperationInvoker
    {
        string replyAction;
        List<string> allowedHttpMethods;

        public PreflightOperationInvoker(string replyAction, List<string> allowedHttpMethods)
        {
            this.replyAction = replyAction;
            this.allowedHttpMethods = allowedHttpMethods;
        }

        public object[] AllocateInputs()
        {
            // One slot, because the preflight operation takes the whole request Message as its
            // single input.
            return new object[1];
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            Message input = (Message)inputs[0];
            // There are no out parameters, so outputs is null.
            outputs = null;
            return HandlePreflight(input);
        }

        public System.IAsyncResult InvokeBegin(object instance, object[] inputs, System.AsyncCallback callback, object state)
        {
            // IsSynchronous returns true, so the dispatcher uses Invoke and never reaches these
            // methods.
            throw new System.NotSupportedException("Only synchronous invocation");
        }

        public object InvokeEnd(object instance, out object[] outputs, System.IAsyncResult result)
        {
            throw new System.NotSupportedException("Only synchronous invocation");
        }

        public bool IsSynchronous
        {
            get { return true; }
        }

        Message HandlePreflight(Message input)
        {
            HttpRequestMessageProperty httpRequest = (HttpRequestMessageProperty)input.Properties[HttpRequestMessageProperty.Name];

            // MessageVersion.None builds a message without a SOAP envelope, as plain HTTP replies
            // need.
            Message reply = Message.CreateMessage(MessageVersion.None, replyAction);
            HttpResponseMessageProperty httpResponse = new HttpResponseMessageProperty();
            reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);

            // Suppressing the entity body sends the 200 with headers only.
            httpResponse.SuppressEntityBody = true;
            httpResponse.StatusCode = HttpStatusCode.OK;

            // The request headers are passed as well as the response headers, so CorsUtils can
            // read the preflight's own request headers.
            CorsUtils.AddCorsHeaders(httpRequest.Headers, httpResponse.Headers, allowedHttpMethods);

            return reply;
        }
    }
}
