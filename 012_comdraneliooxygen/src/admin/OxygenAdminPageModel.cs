/*
 * A page-model entity, typed as a page model at construction, that pairs an optional template with
 * a free-text description; the constructor sets neither.
 */
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminPageModel : OxygenAdminEntitySearchable
    {
        [DataMember]
        public OxygenAdminTemplate Template { get; set; }

        [DataMember]
        public string Description { get; set; }

        public OxygenAdminPageModel(AdminUserDate modificationInfo)
            : base(OxygenDataType.PageModel, modificationInfo)
        {
        }
    }
}
