using System.Runtime.Serialization;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about searching templates.
    /// </summary>
    [DataContract]
    public class FindTemplateParameters : FindOxygenEntitiesParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FindTemplateParameters"/> class.
        /// </summary>
        public FindTemplateParameters() : base(OxygenDataType.Template)
        {   
        }

        /// <summary>
        /// Gets or sets the page type.
        /// </summary>
        [DataMember]
        public MimeType PageType { get; set; }

        /// <summary>
        /// Gets or sets the region names.
        /// </summary>
        [DataMember]
        public string RegionNames { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The base prefix lists the data type and search string; this adds PageType and
            // RegionNames, which prints empty when RegionNames is null.
            return base.ToString() + string.Format(", PageType {0}, RegionNames {1}", this.PageType, this.RegionNames);
        }
    }
}
