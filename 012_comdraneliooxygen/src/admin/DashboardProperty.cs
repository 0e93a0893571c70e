/*
 * Plain holder for one stored property value, tying the value to its own id, a domain id and a
 * property definition id; the constructor sets all four.
 */
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    public class DashboardProperty
    {
        public int Id { get; set; }
        public int DomainId { get; set; }
        public int PropertyDefinitionId { get; set; }
        public string Value { get; set; }

        public DashboardProperty(int id, int domainId, int propertyDefinitionId, string value)
        {
            Id = id;
            DomainId = domainId;
            PropertyDefinitionId = propertyDefinitionId;
            Value = value;
        }
    }
}
