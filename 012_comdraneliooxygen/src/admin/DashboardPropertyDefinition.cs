/*
 * Header of one dashboard property row: definition id, name and default value, all set by the
 * constructor.
 */
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class DashboardPropertyDefinition 
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DefaultValue { get; set; }

        public DashboardPropertyDefinition(int id, string name, string defaultValue)
        {
            Id = id;
            Name = name; 
            DefaultValue = defaultValue; 
        }
    }
}
