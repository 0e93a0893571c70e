/*
 * Property definition together with a concrete string Value, for a property as set on a zone
 * rather than only declared.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class ExternalZoneProperty : ExternalZonePropertyDefinition
    {
        [DataMember]
        public string Value { get; set; }

        public ExternalZoneProperty()
        {
        }

        public ExternalZoneProperty(ZoneProvider provider)
            : base(provider)
        { 
        }

        /// <summary>
        /// Builds from a bare definition, leaving Value null.
        /// </summary>
        public ExternalZoneProperty(ExternalZonePropertyDefinition source)
            : base(source)
        {           
        }

        /// <summary>
        /// Copies the definition fields through the base, then the value.
        /// </summary>
        public ExternalZoneProperty(ExternalZoneProperty source)
            : base(source)
        {
            Value = source.Value;
        }
    }
}
