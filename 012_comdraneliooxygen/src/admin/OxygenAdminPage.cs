/*
 * Admin model of a page, adding title, description, fragment, template, XSLT and property lists to
 * the searchable page. Two copy constructors rebuild a page from a full or a searchable source
 * under a new Context, and GetDomainsDataTable turns the page's domains and the fragment's
 * override names into a two-column parameter table for a query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.oxygen.common;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminPage : OxygenAdminPageSearchable, IOxygenDomainEntity
    {

        [DataMember]
        public string Title { get; set; }
        
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// liste les ids des propertyDefinitions non utilisé par le fragment de cette page
        /// </summary>
        [DataMember]
        public List<int> UnUsedPropertyDefinitions { get; set; }

        /// <summary>
        /// liste des propertyDefinitions's id et des valeurs statique des propriétés du fragment de cette page
        /// Utiliser par le proxy pour les fragments techniques
        /// </summary>
        [DataMember]
        public List<Tuple<int, string>> FixedPropertiesValues { get; set; }

        [DataMember]
        public OxygenPageFragment Fragment { get; set; }

        /// <summary>
        /// template actuelle de la page pour un domain donné
        /// </summary>
        [DataMember]
        public OxygenAdminTemplate Template { get; set; }

        [DataMember]
        public string Xslt { get; set; }
        
        public OxygenAdminPage(AdminUserDate modificationInfo) : base(modificationInfo)
        {
            Type = MimeType.Html;
            Domains = new List<OxygenAdminDomain>();
            UnUsedPropertyDefinitions = new List<int>();
            FixedPropertiesValues = new List<Tuple<int, string>>(); 
            ChangeLogs = new System.Collections.Generic.List<ChangeLog>();
        }

        /// <summary>
        /// Domains and fixed values are copied into fresh lists and the fragment is cloned, but
        /// Template and the Keywords collection are shared with the source, and unused definitions
        /// start empty. The source's Fragment must not be null.
        /// </summary>
        public OxygenAdminPage(OxygenAdminPage source, Context context) : this(source.ModificationInfo)
        {
            Description = source.Description;
            Name = source.Name;
            Template = source.Template;
            Title = source.Title;
            Type = source.Type;
            Domains.AddRange(source.Domains);
            FixedPropertiesValues.AddRange(source.FixedPropertiesValues); 
            Context = context; 
            Fragment = source.Fragment.Clone();
            Keywords = source.Keywords;
            Xslt = source.Xslt;
        }

        /// <summary>
        /// Takes only name, type, domains, context and the shared keywords, so Fragment stays null
        /// here.
        /// </summary>
        public OxygenAdminPage(OxygenAdminPageSearchable source, Context context) : this(source.ModificationInfo)
        {
            Name = source.Name;
            Type = source.Type;
            Domains.AddRange(source.Domains);
            Context = context;
            Keywords = source.Keywords;
        }

        /// <summary>
        /// Builds one row per domain in list order and needs Fragment set; e.g. domain 4 overridden
        /// as "Home" gives {4, "home"}, and a domain with no override gives {id, null}.
        /// </summary>
        public DataTable GetDomainsDataTable()
        {
            int index = 0;
            object[][] var = new object[Domains.Count][];

            foreach (OxygenAdminDomain d in Domains)
            {
                string overriden = Fragment.GetOverridenName(d.Id);
                if (overriden != null)
                {
                    overriden = overriden.ToLower();
                }
                var[index] = new object[] {d.Id, overriden};
                ++index;
            }
            return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, var);
        }
    }
}
