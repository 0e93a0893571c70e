/*
 * Describes partner settings read from configuration. Partner entries are keyed by code and carry
 * a name and a default visibility. Per-language entries each hold a default collection of data
 * types. The section exposes a default collection of categories at its root node, so those
 * children sit directly under the partner element.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class PartnerCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new PartnerElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            // Code is the key, so within one collection each partner code names a single entry.
            return ( element as PartnerElement ).Code;
        }
    }

    internal class PartnerElement : ConfigurationElement
    {
        [ConfigurationProperty ( "code", IsKey = true, IsRequired = true )]
        public string Code
        {
            get { return (string) this["code"]; }
        }

        [ConfigurationProperty ( "name", IsRequired = true )]
        public string Name
        {
            get { return (string) this["name"]; }
        }
        /// <summary>
        /// When the attribute is missing, Visible applies; otherwise the attribute text is read as
        /// the Visibility enum.
        /// </summary>
        [ConfigurationProperty("defaultvisibility", DefaultValue = "Visible")]
        public Visibility DefaultVisibility
        {
            get { return (Visibility)this["defaultvisibility"]; }
        }
    }

    internal class PartnerLanguageCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new PartnerLanguageElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            // Keyed by language, so each language appears once per collection and its data types
            // are grouped under it.
            return ( element as PartnerLanguageElement ).Language;
        }
    }

    internal class PartnerLanguageElement : ConfigurationElement
    {
        [ConfigurationProperty ( "language", IsKey = true, IsRequired = true )]
        public AdminLanguage Language
        {
            get { return (AdminLanguage) this["language"]; }
        }

        [ConfigurationProperty ( "", IsDefaultCollection = true )]
        [ConfigurationCollection ( typeof ( PartnerDataTypeCollection ) )]
        public PartnerDataTypeCollection DataTypes
        {
            get { return this[""] as PartnerDataTypeCollection; }
        }
    }

    internal class PartnerSection : ConfigurationSection
    {
        internal const string SECTION_NODE = "partner";


        [ConfigurationProperty ( "", IsDefaultCollection = true )]
        [ConfigurationCollection ( typeof ( PartnerCategoryCollection ) )]
        public PartnerCategoryCollection Categories
        {
            get { return this[""] as PartnerCategoryCollection; }
        }

    }
}
