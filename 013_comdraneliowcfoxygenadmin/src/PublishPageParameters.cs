using System.Runtime.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.business.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about publishing a page on production.
    /// </summary>
    [DataContract]
    public class PublishPageParameters : PublishRestoreParameters
    {
        private OxygenAdminPage _page;

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishPageParameters"/> class.
        /// </summary>
        /// <param name="page">
        /// The page.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public PublishPageParameters(OxygenAdminPage page, AdminUserDate user) : base(user)
        {   
            // This assigns the field directly, so no check applies and a null page is accepted.
            this._page = page;
        }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        [DataMember]
        public OxygenAdminPage Page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }
    }
}
