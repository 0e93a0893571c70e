/*
 * WCF service host factory that, when a service is activated, creates a CorsEnabledBothServiceHost
 * for the requested service type and base addresses.
 */
#region NameSpaces
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
#endregion NameSpaces

namespace com.dranelio.url.v6.cors
{
    internal class CorsEnabledBothServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new CorsEnabledBothServiceHost(serviceType, baseAddresses);
        }
    }
}
