using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.admin;
using com.dranelio.url.v6;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about searching page metadata.
    /// </summary>
    [DataContract]
    public class FindPageMetadataParameters: FindOxygenEntitiesParameters
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        [DataMember]
        public Context Context { get; set; }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        [DataMember]
        public OxygenAdminDomain Domain { get; set; }

        /// <summary>
        /// Gets or sets the domain type.
        /// </summary>
        [DataMember]
        public DomainType DomainType { get; set; }

        /// <summary>
        /// Gets or sets the domain category.
        /// </summary>
        [DataMember]
        public OxygenDomainCategory DomainCategory { get; set; }

        /// <summary>
        /// Gets or sets the page technical fragment.
        /// </summary>
        [DataMember]
        public OxygenPageTechnicalFragment Fragment { get; set; }

        /// <summary>
        /// Gets or sets customer fragment.
        /// </summary>
        [DataMember]
        public string CustomFragment { get; set; }

        /// <summary>
        /// Gets or sets the list of ids.
        /// </summary>
        [DataMember]
        public List<int> Ids { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FindPageMetadataParameters"/> class.
        /// </summary>
        public FindPageMetadataParameters() : base(OxygenDataType.PageMetadata)
        {
        }
    }
}
