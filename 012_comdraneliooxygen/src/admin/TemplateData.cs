/*
 * A name-value pair stored as a "data" XML element, with name and value as child elements, and
 * also exposed as a data contract.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    [XmlRoot("data")]
    public class TemplateData
    {
        [DataMember]
        [XmlElement("name")]
        public string Name { get; set; }

        [DataMember]
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
