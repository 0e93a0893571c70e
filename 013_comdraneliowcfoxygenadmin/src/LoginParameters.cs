using System;
using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about login.
    /// </summary>
    [DataContract]
    public class LoginParameters
    {
        /// <summary>
        /// Backup variables.
        /// </summary>
        private string _login;
        private string _password;
        private string _version;

        /// <summary>
        /// Public constructor of LoginParameters class.
        /// </summary>
        /// <param name="login">
        /// The user login.
        /// </param>
        /// <param name="password">
        /// The user password.
        /// </param>
        /// <param name="version">
        /// The oxygen version.
        /// </param>
        public LoginParameters(string login, string password, string version)
        {
            // Login and password must not be null and throw ArgumentNullException otherwise; the
            // version may be null.
            this.Login = login;
            this.Password = password;
            this.OxygenVersion = version;
        }

        /// <summary>
        /// Gets or sets the user login.
        /// </summary>
        [DataMember]
        public string Login
        {
            get
            {
                return this._login;
            }

            set
            {
                // Empty strings pass this check; only null throws.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._login = value;
            }
        }

        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        [DataMember]
        public string Password
        {
            get
            {
                return this._password;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._password = value;
            }
        }

        /// <summary>
        /// Gets or sets the oxygen version.
        /// </summary>
        [DataMember]
        public string OxygenVersion
        {
            get
            {
                return this._version;
            }

            // No validation, so a null version is stored.
            set
            {
                this._version = value;
            }
        }        
    }
}
