/*
 * Data contract for one property of an Ets zone, plus its conversion into an
 * ExternalZonePropertyDefinition bound to the owning zone.
 */
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class EtsZoneProperty
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "defaultValue")]
        public object DefaultValue { get; set; }
        
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "isShared")]
        public bool IsShared { get; set; }

        public virtual ExternalZonePropertyDefinition ToExternalEntity(ZoneProvider provider, EtsZone zone)
        {
            // An Id of 0 counts as missing and is replaced by the deterministic hash of Name, so
            // the same name always yields the same id. Name is qualified as "<zone name>.<property
            // name>": zone "Header" with property "Title" gives "Header.Title", while PublicKey
            // and NameInZone keep the bare name. DefaultValue of any type is kept as its ToString
            // text, and a null Type becomes "string".
            return new ExternalZonePropertyDefinition(provider)
            {
                    Id = Id != 0 ? Id : HashCodeHelper.GetHashCode(Name),
                    ZoneKey = new ExternalZoneKey(provider, zone.Id),
                    PublicKey = Name,
                    Name = zone.Name + "." + Name,
                    NameInZone = Name,
                    Description = Description,
                    InitialValue = (DefaultValue != null) ? DefaultValue.ToString() : null,
                    PropertyType = (Type ?? "string"),
                    DisplayOption = PropertyDisplayOption.None,
                    IsShared = IsShared
            };
        }
    }
}
