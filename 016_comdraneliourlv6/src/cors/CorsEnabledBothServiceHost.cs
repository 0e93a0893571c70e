/*
 * Adds metadata endpoints, then one service endpoint for each scheme (http, https) found among the
 * base addresses, each with the web HTTP, cache-header and CORS behaviors. The contract and
 * CORS-options types are resolved once in the constructor. OnOpening reads the
 * CorsOptionsAttribute and passes it to the shared binding factory. The preflight operations are
 * attached through the first endpoint only. All endpoints are added before base.OnOpening runs.
 */
namespace com.dranelio.url.v6.cors
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    using com.dranelio.toolkit;

    /// <summary>
    /// Same as CorsEnabledHttpServiceHost, but the service and its metadata are served on each
    /// base address given: over HTTP on the http ones and over HTTPS on the https ones.
    /// </summary>
    class CorsEnabledBothServiceHost : ServiceHost
    {
        Type contractType;
        Type corsOptionType;

        public CorsEnabledBothServiceHost(Type serviceType, Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            contractType = CorsEnabledHttpServiceHost.GetContractType(serviceType);
            corsOptionType = CorsEnabledHttpServiceHost.GetCorsOptionsType(serviceType);
        }

        protected override void OnOpening()
        {
            bool hasHttp = BaseAddresses.Any(a => a.Scheme == Uri.UriSchemeHttp);
            bool hasHttps = BaseAddresses.Any(a => a.Scheme == Uri.UriSchemeHttps);

            AddMexEndPoints(hasHttp, hasHttps);

            // cors stays null when the service has no options type, or when that type lacks the
            // attribute. CreateBinding then receives null.
            CorsOptionsAttribute cors = null;
            if (corsOptionType != null)
                cors = (CorsOptionsAttribute)Attribute.GetCustomAttribute(corsOptionType, typeof(CorsOptionsAttribute));

            bool preflightAdded = false;
            // false comes first, so when both schemes are present the http endpoint is the one
            // that gets the preflight operations.
            foreach (var secure in new[] { false, true })
            {
                // The relative address "" only resolves against a base address of the binding's
                // scheme, so a pass with no such address is skipped.
                if ((secure && !hasHttps) || (!secure && !hasHttp))
                    continue;

                var binding = CorsEnabledHttpServiceHost.CreateBinding(cors);
                // Transport mode makes the web binding use https, which matches the https base
                // address.
                if (secure)
                    binding.Security.Mode = WebHttpSecurityMode.Transport;

                var endpoint = AddServiceEndpoint(contractType, binding, "");

                // Both endpoints share one contract description, so its preflight operations are
                // added once.
                if (!preflightAdded)
                {
                    var corsOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
                    CorsEnabledHttpServiceHost.AddPreflightOperations(endpoint, corsOperations);
                    preflightAdded = true;
                }

                // WebHttpBehavior installs the web HTTP operation selector, which stores the
                // operation name that CorsEnabledMessageInspector reads from each request.
                endpoint.Behaviors.Add(new WebHttpBehavior());

                endpoint.Behaviors.Add(new HttpCachePolicyBehavior());
                endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());
            }

            base.OnOpening();
        }

        /// <summary>
        /// A ServiceMetadataBehavior that already exists, for example from config, is kept as it
        /// is. Only a new one takes its HTTP/HTTPS get flags from the schemes present.
        /// </summary>
        void AddMexEndPoints(bool hasHttp, bool hasHttps)
        {
            var smb = this.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (smb == null)
            {
                smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = hasHttp;
                smb.HttpsGetEnabled = hasHttps;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                this.Description.Behaviors.Add(smb);
            }

            if (hasHttp)
                AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
            if (hasHttps)
                AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpsBinding(), "mex");
        }
    }
}
