/*
 * Declares a searchable entity tagged with the Ply_VideoPremiumGroup data type. Also declares a
 * small class tree that maps vignette configuration to both XML and data contracts:
 * VignettesConfig holds one smooth and one HLS group, and each group holds a list of Vignette
 * items with an id, type, description and URL.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminPlayerVideoPremiumGroupSearchable : AdminEntitySearchable {

        public AdminPlayerVideoPremiumGroupSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Ply_VideoPremiumGroup, language, modificationInfo) {
        }
    }

    /// <summary>
    /// XmlRoot is given no name, so XmlSerializer names the root element after the class,
    /// VignettesConfig.
    /// </summary>
    [Serializable()]
    [XmlRoot]
    [DataContractAttribute]
    public class VignettesConfig {
        [DataMember]
        [XmlElement(ElementName = "SmoothProductVignettes")]
        public SmoothProductVignettes smoothProductVignettes { get; set; }
        [DataMember]
        [XmlElement(ElementName = "HlsProductVignettes")]
        public HlsProductVignettes hlsProductVignettes { get; set; }
    }

    [Serializable()]
    [DataContractAttribute]
    public class SmoothProductVignettes {
        /// <summary>
        /// The list carries XmlElement rather than XmlArray, so XmlSerializer writes each item as a
        /// sibling Vignette element with no wrapping list element.
        /// </summary>
        [DataMember]
        [XmlElement(ElementName = "Vignette")]
        public List<Vignette> Vignettes { get; set; }
    }

    [Serializable()]
    [DataContractAttribute]
    public class HlsProductVignettes {
        [DataMember]
        [XmlElement(ElementName = "Vignette")]
        public List<Vignette> Vignettes { get; set; }
    }

    [Serializable()]
    [DataContractAttribute]
    public class Vignette {
        [DataMember]
        [XmlElement(ElementName = "Id")]
        public int Id { get; set; }
        [DataMember]
        [XmlElement(ElementName = "Type")]
        public int Type { get; set; }
        [DataMember]
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        [DataMember]
        [XmlElement(ElementName = "Url")]
        public string Url { get; set; }
    }
}
