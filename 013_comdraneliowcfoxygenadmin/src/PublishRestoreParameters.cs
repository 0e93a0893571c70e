using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about publishing an entity on production.
    /// </summary>
    [DataContract]
    public class PublishRestoreParameters
    {
        /// <summary>
        /// Protected so that derived classes can reach the user directly; unlike LockParameters, no
        /// null check applies.
        /// </summary>
        protected AdminUserDate _user;

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishRestoreParameters"/> class.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        protected PublishRestoreParameters(AdminUserDate user)
        {
            // A null user is accepted here.
            this._user = user;
        }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        [DataMember]
        public AdminUserDate User
        {
            get
            {
                return this._user;
            }
            set
            {
                this._user = value;
            }
        }
    }
}
