/*
 * Abstract base for page and zone properties: a named value tied to a property definition, with a
 * type string that subclasses use to choose list or plain XML output. Subclasses implement Clone
 * and may override WriteXml.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
namespace com.dranelio.oxygen.server {
    using com.dranelio.url.v6;
	/// <summary>
	/// A simple inheritable property in oxygen
	/// </summary>
	[XmlRoot("domainproperty")]
	[XmlInclude(typeof(OxygenServerPageFixedProperty))]
	[XmlInclude(typeof(OxygenServerPageInheritedProperty))]
	public abstract class OxygenServerProperty : BaseOxygenEntity, IXmlSerializable {
		/// <summary>
		/// Value of the property
		/// </summary>
		[XmlIgnore]
		public string Value { get; protected set; }

		[XmlIgnore]
		public int PropertyDefinitionId { get; protected set; }
		
		/// <summary>
		/// Property type, used for xslt processing
		/// </summary>
		[XmlIgnore]
		public string PropertyType { get; protected set; }


        #region Builders

        protected OxygenServerProperty() : base(OxygenDataType.Property) {
        }

        /// <summary>
        /// Copies definition id, value and name but not PropertyType; each subclass copy
        /// constructor sets that itself.
        /// </summary>
        protected OxygenServerProperty(OxygenServerProperty other) : this() {
			PropertyDefinitionId = other.PropertyDefinitionId;
			Value = other.Value;
			Name = other.Name;
		}
        #endregion
        public abstract OxygenServerProperty Clone();

        // external methods for serialization
		public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader) { }

        /// <summary>
        /// Writes into an element the caller has already opened: a name attribute followed by the
        /// value as text.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer) {
			writer.WriteAttributeString("name", Name);
			writer.WriteString(Value);
		}
	}
}
