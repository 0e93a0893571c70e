using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Search criterias for the Properties.
    /// </summary>
    [DataContract]
    public class GetPropertiesDashboardParameters
    {
        /// <summary>
        /// The lists are not initialized here, so DomainIds and PropertyDefinitionIds are null
        /// until the caller sets them.
        /// </summary>
        public GetPropertiesDashboardParameters()
        {
        }

        /// <summary>
        /// Get or set if the search will be made on the Dev database or the Prod database.
        /// </summary>
        [DataMember]
        public bool Production { get; set; }
        
        /// <summary>
        /// Gets or sets the domains id.
        /// </summary>
        [DataMember]
        public List<int> DomainIds { get; set; }

        /// <summary>
        /// Gets or sets the property definition ids.
        /// </summary>
        [DataMember]
        public List<int> PropertyDefinitionIds { get; set; }
    }
}
