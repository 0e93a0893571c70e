/*
 * A hosting factory that makes every service it creates use CorsEnabledHttpServiceHost, so the
 * endpoint and preflight setup runs without host code in each service.
 */
namespace com.dranelio.url.v6.cors
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    using com.dranelio.toolkit;

    class CorsEnabledHttpServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new CorsEnabledHttpServiceHost(serviceType, baseAddresses);
        }
    }
}
