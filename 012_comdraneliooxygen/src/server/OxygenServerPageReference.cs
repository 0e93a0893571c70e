/*
 * Lightweight page record for a domain fragment, loaded from a database row with its name, id,
 * XSLT, MIME type, technical fragment id and publication date. OxygenServerPage extends it with
 * properties and XML rendering. The copy constructor deep-copies the template but shares the
 * context, the inherited property id list and the fixed property list with the source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
namespace com.dranelio.oxygen.server {
    using com.dranelio.url.v6;
    /// <summary>
	/// An empty shell without template or zones used to reference pages
	/// </summary>
	public class OxygenServerPageReference : BaseOxygenEntity, IOxygenContextualEntity {

        #region IOxygenContextualEntity

        [XmlIgnore]
        public virtual Context Context { get; set; }
		
		#endregion
		
		#region IOxygenDomainDependentEntity

	    [XmlIgnore]
	    public int DomainId { get; private set; }
		
		[XmlIgnore]
	    public OxygenCharonDomain Domain { get; set; }

		#endregion

        #region Builders

        /// <summary>
        /// Leaves the lists, Context and Template null; only subclasses call it.
        /// </summary>
        protected OxygenServerPageReference() : base(OxygenDataType.Page) {
		}

        /// <summary>
        /// Starts with empty inherited-definition and fixed-property lists and a fresh Context;
        /// Template stays null until assigned.
        /// </summary>
        public OxygenServerPageReference(int domainId, string fragment) : base(OxygenDataType.Page) {
			InheritedPropertyDefinitionIds = new List<int>();
			FixedProperties = new List<OxygenServerPageFixedProperty>();
			Context = new Context();
			DomainId = domainId;
            Fragment = fragment;
        }

        public OxygenServerPageReference(int domainId, string fragment, DataRow row) : this(domainId, fragment) {
            Name = (string)row["ENT_NAME_CH"];
            Id = (int)row["OXYGEN_ID"];
            if (row["PAG_XSLT_CH"] != DBNull.Value) Xslt = (string)row["PAG_XSLT_CH"];
            
            if (row["FRA_ID"] != DBNull.Value) TechnicalFragmentId = (int)row["FRA_ID"];
            // The page type id is unboxed as Int32 and then cast to MimeType; with a null column
            // Type keeps the enum default.
            if (row["PAG_TYP_ID"] != DBNull.Value) Type = (MimeType)(int)row["PAG_TYP_ID"];
            if(row["PUBLICATION_DATE"] != DBNull.Value) {
                var last = (DateTime)row["PUBLICATION_DATE"];
                if(row["FRA_LAST_MODIFIED_DT"] != DBNull.Value) {
                    var fra_last=(DateTime)row["FRA_LAST_MODIFIED_DT"];
                    // LastPublicated is the later of the page publication date and the fragment's
                    // last modification, so a change to either moves it forward. Without a
                    // publication date it is MinValue even if the fragment date exists.
                    if (last > fra_last) LastPublicated = last; else LastPublicated = fra_last;
                } else {
                    LastPublicated = last;
                }
            } else {
                LastPublicated = DateTime.MinValue;
            }
        }

       public OxygenServerPageReference(OxygenServerPageReference other) : base(OxygenDataType.Page) {
			Id = other.Id;
			Name = other.Name;
	       DomainId = other.DomainId;
	       Domain = other.Domain;
			Fragment = other.Fragment;
			// The template is rebuilt through its copy constructor, which reads the source
			// Template's members and so needs it set.
			Template = new OxygenServerTemplate(other.Template);
			LastPublicated = other.LastPublicated;
			Xslt = other.Xslt;
			Type = other.Type;
			// These lists and the Context are the same instances as the source's, so changes made
			// through either page show in both.
			InheritedPropertyDefinitionIds = other.InheritedPropertyDefinitionIds;
			Context = other.Context;
	       FixedProperties = other.FixedProperties;
	    }
        #endregion

        #region Properties
        /// <summary>
        /// Unique fragment
        /// </summary>
        [XmlIgnore]
        public string Fragment { get; private set; }
        /// <summary>
        /// Last update date, for cache purpose
        /// </summary>
        [XmlIgnore]
        public DateTime LastPublicated { get; private set; }
        /// <summary>
        /// Technical fragment id, linked to an external service for datafeeding
        /// </summary>
        [XmlIgnore]
        public int? TechnicalFragmentId { get; private set; }
		        
		/// <summary>
		/// template
		/// </summary>
		[XmlElement("template")]
        public OxygenServerTemplate Template { get; set; }
		/// <summary>
		/// Mimetype
		/// </summary>
		[XmlIgnore]
		public MimeType Type { get; set; }		
		/// <summary>
		/// Xslt for xml pages
		/// </summary>
		[XmlIgnore]
		public string Xslt { get; private set; }
		/// <summary>
		/// Property definitions used to access inherited domain properties (used to retrieve the parents)
		/// </summary>
		[XmlIgnore]
		public List<int> InheritedPropertyDefinitionIds { get; set; }
		/// <summary>
		/// Fixed properties
		/// </summary>
		[XmlIgnore]
		public List<OxygenServerPageFixedProperty> FixedProperties { get; set; }

        #endregion
    }
}
