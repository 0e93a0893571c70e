using System.Runtime.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.business.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about publishing a property on production.
    /// </summary>
    [DataContract]
    public class PublishPropertyParameters : PublishRestoreParameters
    {
        private OxygenAdminProperty _property;

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishPropertyParameters"/> class.
        /// </summary>
        /// <param name="property">
        /// The property.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public PublishPropertyParameters(OxygenAdminProperty property, AdminUserDate user) : base(user)
        {   
            // The field is set directly; a null property is stored without error.
            this._property = property;
        }

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        [DataMember]
        public OxygenAdminProperty Property
        {
            get
            {
                return this._property;
            }
            set
            {
                this._property = value;
            }
        }
    }
}
