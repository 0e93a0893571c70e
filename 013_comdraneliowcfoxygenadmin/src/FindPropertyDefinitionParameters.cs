using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about searching property definitions.
    /// </summary>
    [DataContract]
    public class FindPropertyDefinitionParameters : FindOxygenEntitiesParameters
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="FindPropertyDefinitionParameters"/> class.
        /// </summary>
        public FindPropertyDefinitionParameters() : base(OxygenDataType.PropertyDefinition)
        {            
        }

        /// <summary>
        /// Gets or sets the property type.
        /// </summary>
        [DataMember]        
        public string PropertyType { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The text is appended to the base output, giving for example ", PropertyType X" after
            // the data type and search string.
            return base.ToString() + string.Format(", PropertyType {0}", this.PropertyType);
        }
    }
}
