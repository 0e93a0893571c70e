using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.admin;
using com.dranelio.url.v6;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about searching pages.
    /// </summary>
    [DataContract]
    public class FindPageParameters : FindOxygenEntitiesParameters
    {
        /// <summary>
        /// Starts at -1, which stands for no template filter; unlike other ids, negative values are
        /// not rejected.
        /// </summary>
        [DataMember]
        public int TemplateID
        {
            get
            {
                return this._templateId;
            }

            set
            {
                this._templateId = value;
            }
        }

        /// <summary>
        /// A null value puts no constraint on the template version.
        /// </summary>
        [DataMember]
        public int? TemplateVersion { get; set; }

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
        /// Gets or sets the url.
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the zone property.
        /// </summary>
        [DataMember]
        public ExternalZonePropertyDefinition ZoneProperty { get; set; }

        /// <summary>
        /// Gets or sets the page property value.
        /// </summary>
        [DataMember]
        public string ZonePropertyValue { get; set; }

        /// <summary>
        /// Gets or sets the zone value.
        /// </summary>
        [DataMember]
        public ExternalZone Zone { get; set; }
        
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
        /// Gets or sets a value indicating whether the page contains ZONE fragment.
        /// </summary>
        [DataMember]
        public bool IsContainZone { get; set; }
        
        /// <summary>
        /// The -1 default is set by the field initializer before the constructor runs, so every new
        /// instance starts with it.
        /// </summary>
        private int _templateId = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindPageParameters"/> class.
        /// </summary>
        public FindPageParameters() : base(OxygenDataType.Page)
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only TemplateID is added after the base data type and search string; the other
            // criteria do not appear.
            return base.ToString() + string.Format(", TemplateId {0}", this.TemplateID);
        }
    }
}
