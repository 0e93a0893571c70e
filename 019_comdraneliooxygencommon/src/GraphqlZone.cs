/*
 * Data contract for a zone from a GraphQL source, plus its conversion into ExternalZone. The zone
 * has no numeric id of its own. Setting Key computes Id as the deterministic hash of the key
 * string, so Id is 0 until Key is set. Each converted property takes its zone key from that Id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class GraphqlZone
    {
        private int id;
        private string key;

        public int Id
        {
            get { return id; }
        }

        [DataMember(Name = "key")]
        public string Key
        {
            get { return key; }
            // Id is recomputed on every assignment, so Key must be set before ToExternalEntity or
            // any property conversion reads Id.
            set { key = value; id = HashCodeHelper.GetHashCode(value); }
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "description")] 
        public string Description { get; set; }
        
        [DataMember(Name = "category")]
        public string Category { get; set; }

        [DataMember(Name = "contexts")]
        public List<TypeNu> Contexts { get; set; }

        [DataMember(Name = "properties")]
        public List<GraphqlZoneProperty> Properties { get; set; }

        public virtual ExternalZone ToExternalEntity(ZoneProvider provider)
        {
            // GraphQL zones map to non-head Classic zones in category "Graphql", with an empty
            // path, no query parameters and Graphql as their only MIME type. The source key
            // becomes PublicKey and the source category becomes SubCategory. Missing contexts and
            // properties become empty lists.
            return new ExternalZone
            {
                    Key = new ExternalZoneKey(provider, Id),
                    PublicKey = Key,
                    Name = Name,
                    Description = Description,
                    PathInfo = string.Empty,
                    IsHead = false,
                    SubCategory = (Category ?? string.Empty),
                    AcceptedMimeType = new List<MimeType> { MimeType.Graphql },
                    QueryParams = new List<string>(),
                    AvailableContexts = Contexts ?? new List<TypeNu>(),
                    Properties = (Properties ?? new List<GraphqlZoneProperty>()).Select(prop => prop.ToExternalEntity(provider, this)).ToList(),
                    Category = "Graphql",
                    ZoneType = ZoneType.Classic,
                    AggregatedProperty = AggregatedProperty.None
            };
        }
    }
}
