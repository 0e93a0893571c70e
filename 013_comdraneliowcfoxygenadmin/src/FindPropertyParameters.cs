using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.admin;
using com.dranelio.url.v6;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// This class inherits PropertyType and SearchString from the property definition search but
    /// narrows the data type to Property.
    /// </summary>
    [DataContract]
    public class FindPropertyParameters : FindPropertyDefinitionParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FindPropertyParameters"/> class.
        /// </summary>
        public FindPropertyParameters()
        {
            // The base constructor first sets PropertyDefinition; this replaces it with Property,
            // so the order of the two assignments decides the filter.
            DataTypeFilter = OxygenDataType.Property;
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        [DataMember]
        public Context Context { get; set; }

        /// <summary>
        /// Gets or sets the property definition id.
        /// </summary>
        [DataMember]
        public int? PropertyDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the zone property id.
        /// </summary>
        [DataMember]
        public int? ZonePropertyId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [search page PPTY].
        /// </summary>
        [DataMember]
        public bool SearchPagePpty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [search zone PPTY].
        /// </summary>
        [DataMember]
        public bool SearchZonePpty { get; set; }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        [DataMember]
        public OxygenAdminDomain Domain { get; set; }

        /// <summary>
        /// Gets or sets the zone.
        /// </summary>
        [DataMember]
        public ExternalZone Zone { get; set; }

        /// <summary>
        /// Gets or sets the list of ids.
        /// </summary>
        [DataMember]
        public List<int> Ids { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only Context is appended; the other criteria are not part of the text.
            return base.ToString() + string.Format(", Context {0}", this.Context);
        }
    }
}
