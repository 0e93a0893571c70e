/*
 * Zone variant that carries a list of cookie strings and a second, dynamic ExternalZone alongside
 * its own zone data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalDualZone : ExternalZone
    {
        public ExternalDualZone()
        {
            Cookies = new List<string>();
        }

        public ExternalDualZone(ExternalZone source)
            : base(source)
        {
        }

        /// <summary>
        /// Cookies and DynamicZone are shared with the source by reference, while the base part is
        /// copied by the ExternalZone copy constructor.
        /// </summary>
        public ExternalDualZone(ExternalDualZone source)
            : base(source)
        {
            Cookies = source.Cookies;
            DynamicZone = source.DynamicZone;
        }

        /// <summary>
        /// Serialized to XML as a &lt;cookies&gt; element holding one &lt;cookie&gt; per entry.
        /// </summary>
        [DataMember]
        [XmlArray("cookies")]
        [XmlArrayItem("cookie")]
        public List<string> Cookies { get; set; }

        [DataMember]
        [XmlElement]
        public ExternalZone DynamicZone { get; set; }
    }
}
