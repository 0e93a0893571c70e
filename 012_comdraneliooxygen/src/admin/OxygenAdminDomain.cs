/*
 * Admin model of a domain: descriptive text, a domain type and category, production and
 * preproduction settings, one XSLT string per output format, default templates per MIME type, and
 * the pages and property definitions it holds. It is searchable through its base and is only built
 * with modification info. The constructor starts pages, property definitions and default templates
 * as empty collections and leaves the other references null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminDomain : OxygenAdminEntitySearchable
    {
        /// <summary>
        /// Display text made of Name followed by the type in parentheses; it is computed on each
        /// read and an assigned value has no effect.
        /// </summary>
        [DataMember]
        public string NameWithType
        {
            get
            {
                return string.Format("{0} ({1})", Name, Type.ToString()); 
            }
            set
            {
                // set must be present for markup
            }
        }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DomainType Type { get; set; }

        [DataMember]
        public OxygenDomainCategory Category { get; set; }

        /// <summary>
        /// Keys are unique, so each MIME type maps to at most one default template.
        /// </summary>
        [DataMember]
        public Dictionary<MimeType, OxygenAdminTemplate> DefaultTemplates { get; set; }

        [DataMember]
        public string Favicon { get; set; }

        [DataMember]
        public OxygenCharonDomain DomainProd { get; set; }
        [DataMember]
        public OxygenCharonDomain DomainPreprod { get; set; }

        [DataMember]
        public string XsltHtml { get; set; }
        [DataMember]
        public string XsltRss { get; set; }
        [DataMember]
        public string XsltXml { get; set; }
        [DataMember]
        public string XsltJson { get; set; }

        [DataMember]
        public ObservableCollection<OxygenAdminPage> Pages { get; set; }

        [DataMember]
        public ObservableCollection<OxygenAdminPropertyDefinition> PropertyDefinitions { get; set; }

        public OxygenAdminDomain(AdminUserDate modificationInfo) : base(OxygenDataType.Domain, modificationInfo)
        {
            Pages = new ObservableCollection<OxygenAdminPage>();
            PropertyDefinitions = new ObservableCollection<OxygenAdminPropertyDefinition>();
            DefaultTemplates = new Dictionary<MimeType, OxygenAdminTemplate>();
        }
        
    }
}
