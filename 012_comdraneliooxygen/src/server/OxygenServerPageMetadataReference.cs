/*
 * Reference to a page's metadata (title, description, keywords and H1) for one fragment of a
 * domain, loaded from a database row. Its LastPublicated is the later of the publication date and
 * the fragment's last modification. The copy constructor shares Context and Domain with the
 * source.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
namespace com.dranelio.oxygen.server {
    using com.dranelio.url.v6;
	public class OxygenServerPageMetadataReference : BaseOxygenEntity, IOxygenContextualEntity {
						
		#region IOxygenContextualEntity

		public Context Context {
			get;
			set;
		}
		
		#endregion
		
		#region IOxygenDomainDependentEntity

	    [XmlIgnore]
	    public int DomainId { get; private set; }
		
		[XmlIgnore]
	    public OxygenCharonDomain Domain { get; set; }
		
		#endregion
				
		#region Builders

		/// <summary>
		/// Used by subclasses; leaves Context null and DomainId zero.
		/// </summary>
		protected OxygenServerPageMetadataReference() : base(OxygenDataType.PageMetadata) {
		}

		public OxygenServerPageMetadataReference(int domainId, string fragment) : base(OxygenDataType.PageMetadata) {
			Context = new Context();
			DomainId = domainId;
			Fragment = fragment;
		}

		public OxygenServerPageMetadataReference(int domainId, string fragment, DataRow row) : this(domainId, fragment) {
			Name = (string)row["ENT_NAME_CH"];
			Id = (int)row["OXYGEN_ID"];
            // The technical fragment id stays null when FRA_ID is missing.
            if(row["FRA_ID"] != DBNull.Value) TechnicalFragmentId = (int)row["FRA_ID"];
			if(row["PUBLICATION_DATE"] != DBNull.Value) {
				var last = (DateTime)row["PUBLICATION_DATE"];
				if(row["FRA_LAST_MODIFIED_DT"] != DBNull.Value) {
                    var fra_last=(DateTime)row["FRA_LAST_MODIFIED_DT"];
					// Keeps the later of the two dates; when they are equal the fragment date is
					// taken, which is the same value.
					if (last > fra_last) LastPublicated = last; else LastPublicated = fra_last;
				} else {
					LastPublicated = last;
				}
			} else {
				// Without a publication date the fragment modification date is ignored and
				// MinValue is used.
				LastPublicated = DateTime.MinValue;
			}
			// Each metadata text stays null when its column is DBNull.
			if(row["PAM_TITLE_CH"] != DBNull.Value) Title = (string)row["PAM_TITLE_CH"];
			if(row["PAM_DESCRIPTION_CH"] != DBNull.Value) Description = (string)row["PAM_DESCRIPTION_CH"];
			if(row["PAM_KEYWORDS_CH"] != DBNull.Value) Keywords = (string)row["PAM_KEYWORDS_CH"];
			if(row["PAM_HONE_CH"] != DBNull.Value) H1 = (string)row["PAM_HONE_CH"];
		}

		public OxygenServerPageMetadataReference(OxygenServerPageMetadataReference other) : base(OxygenDataType.PageMetadata) {
			Id = other.Id;
			Name = other.Name;
			DomainId = other.DomainId;
			Domain = other.Domain;
			Fragment = other.Fragment;
			LastPublicated = other.LastPublicated;
			Title = other.Title;
			Description = other.Description;
			Keywords = other.Keywords;
			H1 = other.H1;
			Context = other.Context;
		}

        #endregion

        [XmlIgnore]
        public string Fragment { get; private set; }

		[XmlIgnore]
		public DateTime LastPublicated { get; private set; }
				
		[XmlIgnore]
		public int? TechnicalFragmentId { get; private set; }
			
		public string Title { get; private set; }
		
		public string Description { get; private set; }
		
		public string Keywords { get; private set; }
		
		public string H1 { get; private set; }
	}
}
