using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Containing the search criterias.
    /// </summary>
    [DataContract]
    public class FindOxygenEntitiesParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FindOxygenEntitiesParameters"/> class.
        /// </summary>
        public FindOxygenEntitiesParameters()
        {
            // With no filter given, DataTypeFilter takes the enum's default value.
            this.DataTypeFilter = default(OxygenDataType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FindOxygenEntitiesParameters"/> class.
        /// </summary>
        /// <param name="dataTypeFilter">
        /// The data type filter.
        /// </param>
        public FindOxygenEntitiesParameters(OxygenDataType dataTypeFilter)
        {
            // Derived searches call this to fix their entity type; nothing prevents All here,
            // unlike GetParameters.
            this.DataTypeFilter = dataTypeFilter;            
        }

        /// <summary>
        /// Gets or sets the date type filter.
        /// </summary>
        [DataMember]
        public OxygenDataType DataTypeFilter { get; set; }

        /// <summary>
        /// Gets or sets the search string.
        /// </summary>
        [DataMember]
        public string SearchString { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A null SearchString is formatted as an empty string.
            return string.Format("FindOxygenEntitiesParameters : DataType {0}, SearchString {1}", this.DataTypeFilter.ToString(), this.SearchString);
        }
    }
}
