using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
namespace com.dranelio.oxygen.server {
    using com.dranelio.url.v6;
    public class OxygenServerPageFixedProperty : OxygenServerProperty {

		public OxygenServerPageFixedProperty(OxygenAdminPropertyDefinition propDef, string value) {
			PropertyDefinitionId = propDef.Id;
			Value = value;
			PropertyType = propDef.PropertyType;
			Name = propDef.Name;
		}
		
		/// <summary>
		/// Name is left unset. Subclasses such as the zone fixed property assign it.
		/// </summary>
		public OxygenServerPageFixedProperty(int propDefId, string value, string propertyType) {
			PropertyDefinitionId = propDefId;
			Value = value;
			PropertyType = propertyType;
		}

        /// <summary>
        /// Copy constructor 
        /// </summary>
        public OxygenServerPageFixedProperty(OxygenServerPageFixedProperty other) 
            : base(other) {
            PropertyType = other.PropertyType;
        }

        /// <summary>
        /// Clone method
        /// </summary>
        public override OxygenServerProperty Clone() {
            return new OxygenServerPageFixedProperty(this);
        }

        public override void WriteXml(XmlWriter writer) {
            // List-typed values are written as one item element per comma-separated part. For
            // example, "a,b" gives two items, and an empty value gives one empty item. A null
            // PropertyType uses the base writer.
            if(PropertyType != null && PropertyType.StartsWith("List")) {
                var tmp = Value.Split(new[] {','});
                writer.WriteAttributeString("name", Name);
                foreach (var t in tmp) {
                    writer.WriteStartElement("item");
                    writer.WriteString(t);
                    writer.WriteEndElement();
                }
            } else {
                base.WriteXml(writer);
            }
        }

    }
	
	// a fixed property inside a standard page droplet
	public class OxygenServerZoneFixedProperty : OxygenServerPageFixedProperty {

		/// <summary>
		/// PropertyType is null, so WriteXml uses the base writer for this property.
		/// </summary>
		public OxygenServerZoneFixedProperty(int propDefId, string propertyDefinitionName, string value) : base(propDefId, value, null) {
			Name = propertyDefinitionName;
		}

        /// <summary>
        /// Copy constructor 
        /// </summary>
        public OxygenServerZoneFixedProperty(OxygenServerZoneFixedProperty other) 
            : base(other) {
        }

        /// <summary>
        /// Clone method
        /// </summary>
        public override OxygenServerProperty Clone() {
            return new OxygenServerZoneFixedProperty(this);
        }
	}
}
