/*
 * A property definition that also carries a value. Conversion wraps the definition's external
 * entity in an ExternalZoneProperty and adds Value.
 */
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    [DataContract]
    public class TwilightZoneProperty : TwilightZonePropertyDefinition
    {
        [DataMember]
        public string Value { get; set; }

        public TwilightZoneProperty()
        {
                
        }
        /// <summary>
        /// Built from a bare definition, so Value starts null.
        /// </summary>
        public TwilightZoneProperty(TwilightZonePropertyDefinition source) : base(source)
        {
        }
        public TwilightZoneProperty(TwilightZoneProperty source) : base(source)
        {
            Value = source.Value;
        }

        /// <summary>
        /// This hides the base method rather than overriding it. It runs only when the object is
        /// typed as TwilightZoneProperty at the call site.
        /// </summary>
        public ExternalZoneProperty ToExternalEntity(ZoneProvider provider)
        {
            return new ExternalZoneProperty(base.ToExternalEntity(provider))
            {
                Value = Value
            };
        }
    }
}
