/*
 * A zone that carries cookie names and a nested dynamic zone. Both are added on top of the base
 * conversion into an ExternalDualZone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class TwilightDualZone : TwilightZone
    {
        [DataMember, XmlArray("cookies"), XmlArrayItem("cookie")]
        public List<string> Cookies { get; set; }

        [DataMember, XmlElement]
        public TwilightZone DynamicZone { get; set; }

        public override ExternalZone ToExternalEntity(ZoneProvider provider)
        {
            // DynamicZone must be non-null because its own ToExternalEntity is called. The Cookies
            // list is shared by reference, not copied.
            return new ExternalDualZone(base.ToExternalEntity(provider))
            {
                Cookies = Cookies,
                DynamicZone = DynamicZone.ToExternalEntity(provider)
            };
        }
    }

}
