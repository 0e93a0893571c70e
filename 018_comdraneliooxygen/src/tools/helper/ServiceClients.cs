using System.IdentityModel.Tokens;

namespace com.dranelio.oxygen.tools.helper
{
    /// <summary>
    /// What the service clients share for the session.
    /// </summary>
    public static class ServiceClients
    {
        /// <summary>
        /// The credentials given at log in; <see cref="OxygenClientHelper{T}"/> puts them on every
        /// client it creates.
        /// </summary>
        public static class Repository
        {
            public static UserNameSecurityToken Credentials { get; set; }
        }
    }
}
