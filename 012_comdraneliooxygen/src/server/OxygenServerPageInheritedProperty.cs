/*
 * Property whose value is inherited from a domain, built from a database row with its publication
 * date. A zone variant also keeps the external zone key read from the same row. Copies give the
 * clone a Context built from the source's, and the zone subclass overrides Clone so cloned lists
 * keep both runtime types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
namespace com.dranelio.oxygen.server {
    using com.dranelio.url.v6;

	public class OxygenServerPageInheritedProperty : OxygenServerProperty, IOxygenContextualEntity {

        #region IOxygenContextualEntity

        [XmlIgnore]
        public Context Context { get; set; }
		
		#endregion
		
		#region IOxygenDomainDependentEntity

		[XmlIgnore]
	    public int DomainId { get; private set; }
		
		#endregion

        #region Builders

        /// <summary>
        /// Every other constructor chains here, so each instance starts with a fresh empty Context.
        /// </summary>
        public OxygenServerPageInheritedProperty(int domainId, int propDefId, string propertyType) : base() {
			Context = new Context();
			DomainId = domainId;
			PropertyDefinitionId = propDefId;
			PropertyType = propertyType;
		}
        /// <summary>
        /// Db constructor
        /// </summary>
        /// <param name="domainId"></param>
        /// <param name="propDefId"></param>
        /// <param name="propertyType"></param>
        /// <param name="row"></param>
        public OxygenServerPageInheritedProperty(int domainId, int propDefId, string propertyType, DataRow row) : this(domainId, propDefId, propertyType) {
            // The direct casts require ENT_NAME_CH and PPT_VALUE_CH to hold strings and OXYGEN_ID
            // an Int32; a DBNull in any of them throws InvalidCastException.
            Name = (string)row["ENT_NAME_CH"];
            Id = (int)row["OXYGEN_ID"];
            Value = (string)row["PPT_VALUE_CH"];
			if(row["PUBLICATION_DATE"] != DBNull.Value) {
				LastPublicated = (DateTime)row["PUBLICATION_DATE"];
			} else {
				// A missing publication date becomes DateTime.MinValue, so it never wins the
				// latest-date comparison in the page's GetLastUpdate.
				LastPublicated = DateTime.MinValue;
			}
        }
        /// <summary>
		/// Copy constructor
		/// </summary>
		public OxygenServerPageInheritedProperty(OxygenServerPageInheritedProperty other) : this(other.DomainId, other.PropertyDefinitionId, other.PropertyType) {
			// A new Context is built from the source's context, replacing the empty one the
			// chained constructor made.
			Context = new Context(other.Context);
			Id = other.Id;
			Name = other.Name;
			Value = other.Value;
			LastPublicated = other.LastPublicated;
		}

        #endregion
        
		[XmlIgnore]
		public DateTime LastPublicated { get; private set; }
		
		
		/// <summary>
		/// Replaces only Value from the other property; a null argument leaves it unchanged, and
		/// name, id and date stay as they were.
		/// </summary>
		public void UpdateValue(OxygenServerPageInheritedProperty other) {
			if(other != null) {
				Value = other.Value;
			}
		}

        public override OxygenServerProperty Clone() {
            return new OxygenServerPageInheritedProperty(this);
        }

        public override void WriteXml(XmlWriter writer) {
            // Same list splitting as the fixed property. A null PropertyType uses the base writer.
            if(PropertyType != null && PropertyType.StartsWith("List")) {
                var tmp = Value.Split(new[] {','});
                writer.WriteAttributeString("name", Name);
                foreach(var t in tmp) {
                    writer.WriteStartElement("item");
                    writer.WriteString(t);
                    writer.WriteEndElement();
                }
            } else {
                base.WriteXml(writer);
            }
        }

    }

	// an inherited property inside a page droplet
	public class OxygenServerZoneInheritedProperty : OxygenServerPageInheritedProperty {

        #region Builders

        /// <summary>
        /// PropertyType is passed as null, so WriteXml uses the base writer for this property. ZoneKey is
        /// read from the same row.
        /// </summary>
        public OxygenServerZoneInheritedProperty(int domainId, int propDefId, DataRow row) : base(domainId, propDefId, null, row) {
            // The zone key is derived from the same row that supplied name, id and value.
            ZoneKey = ExternalZoneKey.BuildFromPropertyDataRow(row);
        }

        /// <summary>
        /// Copy constructor 
        /// </summary>
        public OxygenServerZoneInheritedProperty(OxygenServerZoneInheritedProperty other)
            : base(other) {
            ZoneKey = other.ZoneKey;
        }

        #endregion

        public ExternalZoneKey ZoneKey {
            get;
            private set;
        }


        /// <summary>
        /// Clonemethod
        /// </summary>
        public override OxygenServerProperty Clone() {
            // Returns the zone subtype, so the ZoneKey survives cloning through an
            // OxygenServerProperty reference.
            return new OxygenServerZoneInheritedProperty(this);
        }
	}
}
