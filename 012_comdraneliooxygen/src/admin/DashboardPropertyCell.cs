/*
 * One dashboard cell: an optional main property item plus the items that apply only in given
 * contexts. Setters are private, so the main item is fixed at construction and the contextual list
 * starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class DashboardPropertyCell
    {
        [DataMember]
        public DashboardPropertyItem MainProperty { get; private set; }

        [DataMember]
        public List<DashboardPropertyItem> ContextualizedProperties { get; private set; }

        public DashboardPropertyCell(DashboardPropertyItem mainProperty = null)
        {
            MainProperty = mainProperty; 
            ContextualizedProperties = new List<DashboardPropertyItem>();
        }
    }
}
