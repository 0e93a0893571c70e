/*
 * Serializable container for a dashboard grid, holding the domain columns and the property rows.
 * The constructor starts both lists empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    [Serializable]
    public class DashboardProperties
    {
        [DataMember]
        public List<DashboardDomain> Domains { get; set; }
        [DataMember]
        public List<DashboardPropertyRow> Properties { get; set; }
        
        public DashboardProperties()
        {
            Domains = new List<DashboardDomain>(); 
            Properties = new List<DashboardPropertyRow>();
        }
    }
}
