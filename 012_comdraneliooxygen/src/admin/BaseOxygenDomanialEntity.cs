/*
 * Extends the contextual entity with the list of domains the entity belongs to. Both constructors
 * start Domains as an empty list, so callers can add to it at once; the typed constructor passes
 * data type and modification info up the chain.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    [KnownType(typeof(OxygenAdminPage))]
    [KnownType(typeof(OxygenAdminProperty))]
    public abstract class BaseOxygenDomanialEntity : BaseOxygenContextualEntity
    {
        [DataMember]
        public List<OxygenAdminDomain> Domains { get; set; }

        public BaseOxygenDomanialEntity()
        {
            Domains = new List<OxygenAdminDomain>();
        }
        
        public BaseOxygenDomanialEntity(OxygenDataType dataType, AdminUserDate modificationInfo) : base(dataType, modificationInfo)
        {
            Domains = new List<OxygenAdminDomain>();
        }

    }
}
