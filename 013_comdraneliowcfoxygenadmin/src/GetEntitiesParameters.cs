using System.Runtime.Serialization;
using com.dranelio.oxygen.common;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting entities by url and domain type.
    /// </summary>
    [DataContract]
    public class GetEntitiesParameters
    {
        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the domain type.
        /// </summary>
        [DataMember]
        public DomainType DomainType { get; set; }
    }
}
