/*
 * Serves the service on a single transport-secured endpoint at the base address, with a "mex"
 * metadata endpoint beside it. Both relative addresses must resolve against an https base address.
 * OnOpening attaches the preflight operations, then the web HTTP, cache-header and CORS behaviors,
 * all before base.OnOpening.
 */
namespace com.dranelio.url.v6.cors
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    using com.dranelio.toolkit;

    /// <summary>
    /// Same as CorsEnabledHttpServiceHost, but the service and its metadata are served over HTTPS
    /// (transport security).
    /// </summary>
    class CorsEnabledHttpsServiceHost : ServiceHost
    {
        Type contractType;
        Type corsOptionType;

        public CorsEnabledHttpsServiceHost(Type serviceType, Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            contractType = CorsEnabledHttpServiceHost.GetContractType(serviceType);
            corsOptionType = CorsEnabledHttpServiceHost.GetCorsOptionsType(serviceType);
        }

        protected override void OnOpening()
        {
            AddMexEndPoint();

            // A null cors value, meaning there is no options type or no attribute on it, is still
            // passed to CreateBinding.
            CorsOptionsAttribute cors = null;
            if (corsOptionType != null)
                cors = (CorsOptionsAttribute)Attribute.GetCustomAttribute(corsOptionType, typeof(CorsOptionsAttribute));

            var binding = CorsEnabledHttpServiceHost.CreateBinding(cors);
            binding.Security.Mode = WebHttpSecurityMode.Transport;

            var endpoint = AddServiceEndpoint(contractType, binding, "");
            // Only operations carrying a CorsEnabledAttribute behavior get a preflight OPTIONS
            // counterpart.
            var corsOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
            CorsEnabledHttpServiceHost.AddPreflightOperations(endpoint, corsOperations);

            endpoint.Behaviors.Add(new WebHttpBehavior());

            endpoint.Behaviors.Add(new HttpCachePolicyBehavior());
            endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());

            base.OnOpening();
        }

        void AddMexEndPoint()
        {
            // An existing metadata behavior is left untouched. A new one enables metadata GET over
            // HTTPS only.
            var smb = this.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (smb == null)
            {
                smb = new ServiceMetadataBehavior();
                smb.HttpsGetEnabled = true;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                this.Description.Behaviors.Add(smb);
            }

            var binding = MetadataExchangeBindings.CreateMexHttpsBinding();
            AddServiceEndpoint(typeof(IMetadataExchange), binding, "mex");
        }
    }
}
