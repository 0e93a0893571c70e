using System;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.tools.helper
{
    /// <summary>
    /// Creates the WCF clients of the Oxygen services (each from its endpoint in App.config) with
    /// the credentials of the signed-in user, and closes them.
    /// </summary>
    public static class OxygenClientHelper<T> where T : class, ISecuredClient, new()
    {
        /// <summary>
        /// A new client, carrying the user name and password kept in
        /// <see cref="ServiceClients.Repository"/> when there are some.
        /// </summary>
        public static T GetClient()
        {
            T client = new T();

            UserNameSecurityToken credentials = ServiceClients.Repository.Credentials;
            if (credentials != null)
            {
                client.ClientCredentials.UserName.UserName = credentials.UserName;
                client.ClientCredentials.UserName.Password = credentials.Password;
            }

            return client;
        }

        /// <summary>
        /// Closes the client; a faulted channel, or one that fails to close, is aborted. A null
        /// client is ignored.
        /// </summary>
        public static void CloseClient(T client)
        {
            if (client == null)
                return;

            try
            {
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else if (client.State != CommunicationState.Closed)
                    client.Close();
            }
            catch (Exception)
            {
                client.Abort();
            }
        }
    }
}
