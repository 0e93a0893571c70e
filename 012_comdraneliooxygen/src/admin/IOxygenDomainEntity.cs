using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Represents entities that are inside a list of domains agreegated by a manager
    /// </summary>
    public interface IOxygenDomainEntity
    {
        /// <summary>
        /// Gets or sets the current domains
        /// </summary>
        [DataMember]
        System.Collections.Generic.List<OxygenAdminDomain> Domains { get; set; }

        /// <summary>
        /// Transform the list of domains into Tab for ADO.NET
        /// </summary>
        /// <returns>DataTable containing Domains ( ISO code / ISO Id )</returns>
        DataTable GetDomainsDataTable();
    }
}
