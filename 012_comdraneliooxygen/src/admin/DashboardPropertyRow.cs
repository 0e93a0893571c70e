/*
 * One dashboard row: a property definition and its cells keyed by domain id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class DashboardPropertyRow
    {
        [DataMember]
        public DashboardPropertyDefinition PropertyDefinition { get; private set; }

        [DataMember]
        public Dictionary<int, DashboardPropertyCell> Cells { get; private set; }

        public DashboardPropertyRow(DashboardPropertyDefinition propertyDefinition)
        {
            PropertyDefinition = propertyDefinition; 
            Cells = new Dictionary<int, DashboardPropertyCell>();
        }

        /// <summary>
        /// Adds the cell only if the domain has none yet; a second cell for the same domain id is
        /// silently dropped, so the first one added wins.
        /// </summary>
        public void AddCell(int domainId, DashboardPropertyCell cell)
        { 
            if(!Cells.ContainsKey(domainId))
            {
                Cells.Add(domainId, cell); 
            }
        }
    }
}
