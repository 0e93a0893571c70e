/*
 * Identifies a zone by the pair of provider and provider-side id, with value equality, a copy
 * constructor and builders from database rows. Property definitions use an id of -1 before a real
 * zone is known, and IsShared reports that case.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalZoneKey
    {
        [DataMember]
        [XmlElement]
        public ZoneProvider Provider { get; set; }

        [DataMember]
        [XmlElement]
        public int Id { get; set; }

        /// <summary>
        /// Used by ExternalZonePropertyDefinition.PublicName to tell a definition bound to a zone
        /// from an unbound one.
        /// </summary>
        public bool IsShared { get { return Id == -1; } }

        /// <summary>
        /// Parameterless for XML serialization; Provider and Id keep their default values.
        /// </summary>
        public ExternalZoneKey() { }
        
        public ExternalZoneKey(ZoneProvider provider, int id)
        {
            Provider = provider;
            Id = id;
        }

        public ExternalZoneKey(ExternalZoneKey source)
        {
            Provider = source.Provider;
            Id = source.Id;
        }

        public override bool Equals(object obj)
        {
            var zoneKey = obj as ExternalZoneKey;
            return (zoneKey != null) && (Id == zoneKey.Id) && (Provider == zoneKey.Provider);
        }

        public override int GetHashCode()
        {
            // Mixes both fields with different multipliers, wrapping on overflow. For example, Id
            // 5 with a provider whose hash is 2 gives 7*5 + 13*2 = 61.
            return 7 * Id.GetHashCode() + 13 * Provider.GetHashCode();
        }
        
        /// <summary>
        /// Reads the provider and provider zone id columns. The unboxing casts throw if a column
        /// holds DBNull or a value of another type.
        /// </summary>
        public static ExternalZoneKey BuildFromZoneDataRow(DataRow row)
        {
            var provider = (ZoneProvider)row["ZON_PROVIDER_ID"];
            var zoneId = (int)row["ZON_PROVIDER_ZONE_ID"];
            return new ExternalZoneKey(provider, zoneId);
        }

        /// <summary>
        /// Reads the same two columns from a property row.
        /// </summary>
        public static ExternalZoneKey BuildFromPropertyDataRow(DataRow row)
        {
            var provider = (ZoneProvider)row["ZON_PROVIDER_ID"];
            var zoneId = (int)row["ZON_PROVIDER_ZONE_ID"];
            return new ExternalZoneKey(provider, zoneId);
        }
    }
}
