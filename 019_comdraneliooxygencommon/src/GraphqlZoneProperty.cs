/*
 * Data contract for one property of a GraphQL zone, plus its conversion into a property definition
 * bound to the owning GraphqlZone.
 */
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class GraphqlZoneProperty
    {
        [DataMember(Name = "key")]
        public string Key { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
        
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }
        
        [DataMember(Name = "defaultValue")]
        public object DefaultValue { get; set; }

        public virtual ExternalZonePropertyDefinition ToExternalEntity(ZoneProvider provider, GraphqlZone zone)
        {
            // Unlike Ets properties, the id always comes from hashing Key, and the definition is
            // never marked shared. Name is qualified with the zone name: zone "Menu" with property
            // "depth" gives "Menu.depth". The zone key reuses the zone's hashed Id, so the zone's
            // Key must already be set. A null Type becomes "string", and DefaultValue is kept as
            // its ToString text.
            return new ExternalZonePropertyDefinition(provider)
            {
                    Id = HashCodeHelper.GetHashCode(Key),
                    ZoneKey = new ExternalZoneKey(provider, zone.Id),
                    PublicKey = Key,
                    Name = zone.Name + "." + Name,
                    NameInZone = Name,
                    Description = Description,
                    InitialValue = (DefaultValue != null) ? DefaultValue.ToString() : null,
                    PropertyType = (Type ?? "string"),
                    DisplayOption = PropertyDisplayOption.None,
                    IsShared = false
            };
        }
    }
}
