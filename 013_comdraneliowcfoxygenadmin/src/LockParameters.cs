using System;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about locking a resource.
    /// </summary>
    [DataContract]
    public class LockParameters : GetParameters
    {
        private AdminUserContactable _user;

        /// <summary>
        /// Initializes a new instance of the <see cref="LockParameters"/> class.
        /// </summary>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        /// <param name="oxygenId">
        /// The oxygen id.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public LockParameters(OxygenDataType dataType, int oxygenId, AdminUserContactable user)
            : base(oxygenId, dataType)
        {
            // Runs after the base constructor has validated the id and data type; a null user
            // throws ArgumentNullException.
            this.User = user;
        }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        [DataMember]
        public AdminUserContactable User
        {
            get
            {
                return this._user;
            }

            set
            {
                // A lock always needs the user who holds it, so null is rejected here and on every
                // later assignment.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._user = value;
            }
        }
    }
}
