using System;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting a template
    /// </summary>
    [DataContract]
    public class GetTemplateParameters : GetParameters
    {
        private AdminUserDate _user;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetTemplateParameters"/> class.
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
        public GetTemplateParameters(OxygenDataType dataType, int oxygenId, AdminUserDate user)
            : base(oxygenId, dataType)
        {
            // The base constructor has already checked the id and data type; this setter then
            // rejects a null user.
            this.User = user;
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
                // A null user throws ArgumentNullException, both at construction and on later
                // assignment.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._user = value;
            }
        }
    }
}
