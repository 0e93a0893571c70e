/*
 * Data contract for a zone from the Ets source, plus its conversion into the common ExternalZone
 * model. ToExternalEntity builds the zone key from the provider and Id and fills defaults for
 * missing lists and category. It converts each EtsZoneProperty through that property's own
 * ToExternalEntity, passing this zone so the property can derive its zone key and qualified name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class EtsZone
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        
        [DataMember(Name = "name")]
        public string Name { get; set; }
        
        [DataMember(Name = "description")] 
        public string Description { get; set; }
        
        [DataMember(Name = "path")]
        public string Path { get; set; }

        [DataMember(Name = "category")]
        public string Category { get; set; }

        [DataMember(Name = "contexts")]
        public List<TypeNu> Contexts { get; set; }

        [DataMember(Name = "queryParams")]
        public List<string> QueryParams { get; set; }

        [DataMember(Name = "properties")]
        public List<EtsZoneProperty> Properties { get; set; }

        public virtual ExternalZone ToExternalEntity(ZoneProvider provider)
        {
            // Every Ets zone becomes a non-head Classic zone in the fixed category "Ets". It
            // accepts Html and React and aggregates nothing, and the source category goes to
            // SubCategory. Null lists are replaced by empty ones. Non-null QueryParams and
            // Contexts are handed over as the same list instances, not copied.
            return new ExternalZone
            {
                    Key = new ExternalZoneKey(provider, Id),
                    Name = Name,
                    Description = Description,
                    PathInfo = Path,
                    IsHead = false,
                    SubCategory = (Category ?? string.Empty),
                    AcceptedMimeType = new List<MimeType> { MimeType.Html, MimeType.React },
                    QueryParams = QueryParams ?? new List<string>(),
                    AvailableContexts = Contexts ?? new List<TypeNu>(),
                    Properties = (Properties ?? new List<EtsZoneProperty>()).Select(prop => prop.ToExternalEntity(provider, this)).ToList(),
                    Category = "Ets",
                    ZoneType = ZoneType.Classic,
                    AggregatedProperty = AggregatedProperty.None,
            };
        }
    }
}
