/*
 * Serializable admin data contract holding a description and a geo path string, deriving from
 * BaseAdminPropertyChanged.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminGeoBlocking : BaseAdminPropertyChanged {
        public AdminGeoBlocking() { }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string GeoPath { get; set; }
    }
}
