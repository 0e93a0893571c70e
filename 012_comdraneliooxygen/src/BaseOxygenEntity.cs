/*
 * Shared base for entities that carry a name, an id and a data type. All three are data-contract
 * members hidden from XmlSerializer, and both constructors leave Id at -1.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace com.dranelio.oxygen {
    [DataContract]
	public class BaseOxygenEntity : IOxygenEntity {
				
		#region IName

		[DataMember]
		[XmlIgnore]
        public string Name { get; set; }
		
		#endregion
		
		#region IIdentifiable
		
		[DataMember]
		[XmlIgnore]
	    public int Id { get; set; } // the unique oxygen id
		
		#endregion

		[DataMember]
        [XmlIgnore]
        public OxygenDataType DataType { get; private set; }

        public BaseOxygenEntity(OxygenDataType dataType)
            : this() {
            DataType = dataType;
        }

        public BaseOxygenEntity() {
            Id = -1;
        }

		#region Debug / trace

		public override string ToString() {
			// For example, a page with Id 12 and name Home gives "OxygenServerPage Id 12 Name
			// Home".
			return string.Format("{0} Id {1} Name {2}", GetType().Name, Id, Name);
		}

		#endregion
	}
}
