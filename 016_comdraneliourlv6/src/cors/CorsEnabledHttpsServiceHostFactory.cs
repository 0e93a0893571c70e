/*
 * Service host factory that creates a CorsEnabledHttpsServiceHost for the given service type and
 * base addresses.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace com.dranelio.url.v6.cors
{
    internal class CorsEnabledHttpsServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new CorsEnabledHttpsServiceHost(serviceType, baseAddresses);
        }
    }
}
