/*
 * A WCF service host that builds its own endpoints when it opens. The constructor resolves the
 * service contract interface and, if present, a type carrying CorsOptionsAttribute. OnOpening then
 * adds a metadata exchange endpoint and one WebHttpBinding endpoint at the base address. For each
 * CORS-enabled two-way operation it adds an OPTIONS preflight operation to the contract, and then
 * attaches web, cache and CORS endpoint behaviors. Operations whose normalized URI templates match
 * share one preflight operation, which collects every HTTP method they use.
 */
namespace com.dranelio.url.v6.cors
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Web;

    using com.dranelio.toolkit;

    class CorsEnabledHttpServiceHost : ServiceHost
    {
        /// <summary>
        /// Always set after construction: if neither the service type nor any of its interfaces has
        /// ServiceContractAttribute, the constructor throws InvalidOperationException.
        /// </summary>
        Type contractType;
        /// <summary>
        /// Null when no CorsOptionsAttribute is found; the binding then keeps its defaults.
        /// </summary>
        Type corsOptionType;

        public CorsEnabledHttpServiceHost(Type serviceType, Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            contractType = GetContractType(serviceType);
            corsOptionType = GetCorsOptionsType(serviceType);
        }

        protected override void OnOpening()
        {
            AddMexEndPoint();

            CorsOptionsAttribute cors = null;
            if (corsOptionType != null)
                cors = (CorsOptionsAttribute)Attribute.GetCustomAttribute(corsOptionType, typeof(CorsOptionsAttribute));

            var binding = CreateBinding(cors);

            // An empty relative address places the service endpoint at the base address itself,
            // next to "mex".
            var endpoint = AddServiceEndpoint(contractType, binding, "");
            // ToList takes a snapshot before AddPreflightOperations adds new operations to this
            // same contract, so the collection is not enumerated while it changes.
            var corsOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
            AddPreflightOperations(endpoint, corsOperations);

            endpoint.Behaviors.Add(new WebHttpBehavior());

            endpoint.Behaviors.Add(new HttpCachePolicyBehavior());
            endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());

            // Called last, so the endpoints, preflight operations and behaviors added above are
            // already in the description when the host opens.
            base.OnOpening();
        }

        /// <summary>
        /// Takes only MaxReceivedMessageSize from the options; null options or an unset size leave
        /// the WebHttpBinding defaults.
        /// </summary>
        internal static WebHttpBinding CreateBinding(CorsOptionsAttribute options)
        {
            var binding = new WebHttpBinding();

            if (options != null)
                if (options.MaxReceivedMessageSize != null)
                    binding.MaxReceivedMessageSize = options.MaxReceivedMessageSize.Value;

            return binding;
        }

        void AddMexEndPoint()
        {
            // An existing ServiceMetadataBehavior is kept unchanged; a new one is created with
            // HTTP GET and Policy 1.5 export only when none is present.
            var smb = this.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (smb == null)
            {
                smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = true;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                this.Description.Behaviors.Add(smb);
            }

            var binding = MetadataExchangeBindings.CreateMexHttpBinding();
            AddServiceEndpoint(typeof(IMetadataExchange), binding, "mex");
        }

        internal static Type GetContractType(Type serviceType)
        {
            return FindTypeByAttribute(serviceType, typeof(ServiceContractAttribute), isMandatory: true);
        }

        internal static Type GetCorsOptionsType(Type serviceType)
        {
            return FindTypeByAttribute(serviceType, typeof(CorsOptionsAttribute));
        }

        /// <summary>
        /// The service type itself is checked first, so a class carrying the attribute wins over
        /// its interfaces. Otherwise exactly one interface may carry it: two such interfaces throw,
        /// and none throws only when isMandatory is set, else null is returned.
        /// </summary>
        static Type FindTypeByAttribute(Type serviceType, Type attributeType, bool isMandatory = false)
        {
            // Find item in interfaces with the given attribute.
            // Here we can have only one interface with this
            // attribute.
            if (HasAttribute(serviceType, attributeType))
                return serviceType;

            var interfaces = serviceType.GetInterfaces()
                .Where(i => HasAttribute(i, attributeType))
                .ToArray();

            switch (interfaces.Length)
            {
                case 0:
                    // In case we don't have attribute on any interface
                    if (isMandatory)
                        throw new InvalidOperationException("Service type " + serviceType.FullName + " does not implement any interface decorated with the ServiceContractAttribute.");
                    else
                        break;

                case 1:

                    // Exactly one interface with this attribute - just return it.
                    return interfaces[0];

                default:

                    // We have multiple interfaces with this attribute.
                    // We don't support this.
                    throw new InvalidOperationException("Service type " + serviceType.FullName + " implements multiple interfaces decorated with the " + attributeType.ToString() + ", not supported by this factory.");
            }

            // Not found :(
            return null;
        }

        static bool HasAttribute(Type serviceType, Type attributeType)
        {
            // Passing false for inherit means the attribute must be declared on this exact type
            // and not only on a base class.
            return Attribute.IsDefined(serviceType, attributeType, false);
        }

        /// <summary>
        /// One-way operations are skipped, because a preflight needs the operation's output
        /// message. Templates are grouped ignoring case. An operation without WebInvokeAttribute or
        /// without a UriTemplate uses its operation name as the template, and the method defaults
        /// to POST.
        /// </summary>
        internal static void AddPreflightOperations(ServiceEndpoint endpoint, List<OperationDescription> corsOperations)
        {
            var rootOperations = new Dictionary<string, PreflightOperationBehavior>(StringComparer.OrdinalIgnoreCase);

            foreach (OperationDescription corsOperation in corsOperations.Where(corsOperation => corsOperation.IsOneWay == false))
            {
                WebInvokeAttribute webAttribute;
                string template;
                string method;

                webAttribute = corsOperation.Behaviors.Find<WebInvokeAttribute>();
                if ((webAttribute) != null && (webAttribute.UriTemplate != null))
                {
                    template = NormalizeTemplate(webAttribute.UriTemplate);
                }
                else
                {
                    template = corsOperation.Name;
                }
                method = (webAttribute != null) ? (webAttribute.Method ?? "POST") : "POST";

                if (rootOperations.ContainsKey(template))
                {
                    rootOperations[template].AddAllowedMethod(method);
                    continue;
                }

                ContractDescription contract = corsOperation.DeclaringContract;

                OperationDescription operation;
                operation = new OperationDescription(corsOperation.Name + "_preflight_", contract);

                MessageDescription inMessage;
                // Messages[0] is the input message and Messages[1] the output message of the
                // source operation; both actions get the "_preflight_" suffix so they differ from
                // the original actions.
                inMessage = new MessageDescription(corsOperation.Messages[0].Action + "_preflight_",
                    MessageDirection.Input);

                // The body is typed as a raw Message, so no parameters are deserialized from the
                // OPTIONS request.
                inMessage.Body.Parts.Add(new MessagePartDescription("input", contract.Namespace)
                {
                    Index = 0,
                    Type = typeof(Message),
                });

                operation.Messages.Add(inMessage);

                MessageDescription outMessage;
                outMessage = new MessageDescription(corsOperation.Messages[1].Action + "_preflight_",
                    MessageDirection.Output);

                outMessage.Body.ReturnValue = new MessagePartDescription(operation.Name + "Return",
                    contract.Namespace)
                {
                    Type = typeof(Message),
                };

                operation.Messages.Add(outMessage);

                // Registers the preflight under the OPTIONS verb on the normalized template, so an
                // OPTIONS request to that path is dispatched to this operation.
                var options = new WebInvokeAttribute();
                options.UriTemplate = template;
                options.Method = "OPTIONS";
                operation.Behaviors.Add(options);

                operation.Behaviors.Add(new DataContractSerializerOperationBehavior(operation));

                var preflight = new PreflightOperationBehavior(operation);
                preflight.AddAllowedMethod(method);
                operation.Behaviors.Add(preflight);

                // The preflight behavior is kept by template so later operations on the same path
                // can add their methods to it.
                rootOperations.Add(template, preflight);

                contract.Operations.Add(operation);
            }
        }

        static string NormalizeTemplate(string uriTemplate)
        {
            // OPTIONS request doesn't have any parameters - we need to replace them
            // with wildcards ("*").

            int endOfPath = uriTemplate.IndexOf('?');
            if (endOfPath >= 0)
                uriTemplate = uriTemplate.Substring(0, endOfPath);

            int paramStart = uriTemplate.IndexOf('{');
            while (paramStart >= 0)
            {
                int paramEnd = uriTemplate.IndexOf('}', paramStart);
                if (paramEnd >= 0)
                    uriTemplate = uriTemplate.Substring(0, paramStart) + "*" + uriTemplate.Substring(paramEnd + 1);

                paramStart = uriTemplate.IndexOf('{');
            }

            return uriTemplate;
        }
    }
}
