/*
 * A property definition entity (description, type name, value and domain list) that can be turned
 * into a domain parameter table. The constructor types it as a property definition and starts it
 * with an empty domain list. It is marked both Serializable and as a data contract, so either
 * serializer can handle it.
 */
using System;
using com.dranelio.business.admin;
using System.Runtime.Serialization;
using com.dranelio.data;
using com.dranelio.oxygen.common;
using System.Data;
using System.Collections.Generic;

namespace com.dranelio.oxygen.admin
{
    [Serializable]
    [DataContract]
    public class OxygenAdminPropertyDefinition : OxygenAdminEntitySearchable, IOxygenDomainEntity, IPropertyDefinition
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string PropertyType { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Contextual default values for this definition
        /// </summary>
        [DataMember]
        public List<OxygenAdminDomain> Domains { get; set; }

        public OxygenAdminPropertyDefinition(AdminUserDate modificationInfo) : 
            base(OxygenDataType.PropertyDefinition, modificationInfo)
        {
            Domains = new List<OxygenAdminDomain>();
        }

        public DataTable GetDomainsDataTable()
        {

            // Returns null when Domains is null or empty. Otherwise it returns one row per domain
            // with its id and a null second column, the same shape OxygenAdminProperty produces.
            if (Domains != null && Domains.Count > 0)
            {
                object[][] rows = new object[Domains.Count][];
                int n = 0;
                foreach (OxygenAdminDomain d in Domains)
                    rows[n++] = new object[] { d.Id, null };

                return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, rows);
            }

            return null;
        }
    }
}
