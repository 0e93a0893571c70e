/*
 * Carries a page's metadata (title, description, link fragment, meta keywords, a heading text and
 * a localized label for each) together with the domains it applies to. It can turn those domains
 * into a parameter table for a query. Two copy constructors build a new instance bound to a given
 * context: one from a full metadata object, one from the lighter searchable base. Both chain to
 * the main constructor first so that Domains and ChangeLogs exist before anything is added to
 * them.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.url.v6;
using System.Diagnostics.CodeAnalysis;


namespace com.dranelio.oxygen.admin
{
    [DataContract]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "profile couple at page metadata level")]
    public class OxygenAdminPageMetadata : OxygenAdminPageMetadataSearchable, IOxygenDomainEntity
    {
        #region Contructor
        public OxygenAdminPageMetadata(AdminUserDate modificationInfo) :
            base(modificationInfo)
        {
            Domains = new List<OxygenAdminDomain>();

            this.ChangeLogs = new List<ChangeLog>();
        }

        /// <summary>
        /// The source's domains are appended to this instance's own new list, and the context
        /// argument replaces the source's context. Fragment is passed through Clone instead of
        /// being assigned directly.
        /// </summary>
        public OxygenAdminPageMetadata(OxygenAdminPageMetadata source, Context context) : this(source.ModificationInfo)
        {
            Description = source.Description;
            Name = source.Name;
            Title = source.Title;
            Domains.AddRange(source.Domains);
            Context = context;
            Fragment = source.Fragment.Clone();
            Keywords = source.Keywords;
            MetaKeywords = source.MetaKeywords;
            HOne = source.HOne;
        }

        /// <summary>
        /// Title, Description, Fragment, MetaKeywords and HOne are not copied here and stay at
        /// their defaults.
        /// </summary>
        public OxygenAdminPageMetadata(OxygenAdminPageMetadataSearchable source, Context context) : this(source.ModificationInfo)
        {
            Name = source.Name;
            Domains.AddRange(source.Domains);
            Context = context;
            Keywords = source.Keywords;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity will decrease in the future, by using protobuff")]
        public DataTable GetDomainsDataTable()
        {
            // Builds one row per domain in list order, holding the domain id and Fragment's
            // overridden name for it, lower-cased when present and null otherwise. For example,
            // domain 4 overridden as "Shop" becomes {4, "shop"}, and a domain with no override
            // becomes {id, null}. With no domains, an empty row array is still passed on.
            int n = 0;
            object[][] rows = new object[Domains.Count][];
            foreach (OxygenAdminDomain d in Domains)
            {
                string overridenname = Fragment.GetOverridenName(d.Id);
                if (overridenname != null)
                {
                    overridenname = overridenname.ToLower();
                }
                rows[n] = new object[] { d.Id, overridenname  };
                n = n + 1;
            }
            return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, rows);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The title of the page which is also printed at the begining of the search's results
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// the description of the page which is also printed at the begining of the search's results
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Fragment link to this page
        /// </summary>
        [DataMember]
        public OxygenPageFragment Fragment { get; set; }

        [DataMember]
        public string MetaKeywords { get; set; }

        [DataMember]
        public string HOne { get; set; }

        #endregion

        [DataMember]
        public IAdminLocalized TitleLabel { get; set; }

        [DataMember]
        public IAdminLocalized DescriptionLabel { get; set; }

        [DataMember]
        public IAdminLocalized MetaKeywordsLabel { get; set; }

        [DataMember]
        public IAdminLocalized HOneLabel { get; set; }
    }
}
