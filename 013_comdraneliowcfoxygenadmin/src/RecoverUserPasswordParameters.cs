using System;
using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about recovering the password.
    /// </summary>
    [DataContract]
    public class RecoverUserPasswordParameters
    {
        /// <summary>
        /// Backup variables.
        /// </summary>
        private string _login;
        private string _mail;

        /// <summary>
        /// Public constructor of RecoverUserPasswordParameters class.
        /// </summary>
        /// <param name="login">
        /// The user login.
        /// </param>
        /// <param name="mail">
        /// The user mail.
        /// </param>
        public RecoverUserPasswordParameters(string login, string mail)
        {
            // Both setters reject null with ArgumentNullException; empty strings are accepted.
            this.Login = login;
            this.Mail = mail;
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
                // Only null is refused; an empty login passes.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._login = value;
            }
        }

        /// <summary>
        /// Gets or sets the user mail.
        /// </summary>
        [DataMember]
        public string Mail
        {
            get
            {
                return this._mail;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._mail = value;
            }
        }
    }
}
