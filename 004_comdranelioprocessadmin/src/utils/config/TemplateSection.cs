/*
 * Describes the template configuration. The section holds template types keyed by data type, each
 * type holds templates keyed by name, and each template carries required partner, priority and
 * filter collections under named child nodes. A generic key element and collection at the end hold
 * single typed keys and offer a membership test. Values are read straight from the parsed
 * attributes; nothing is cached or transformed here.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class TemplateCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new TemplateElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            // Name is the key, so template names must differ within one collection.
            return ( element as TemplateElement ).Name;
        }
    }

    internal class TemplateElement : ConfigurationElement
    {
        [ConfigurationProperty ( "name", IsKey=true, IsRequired = true )]
        public string Name
        {
            get { return (string) this["name"]; }
        }

        /// <summary>
        /// Unlike the default collections elsewhere in this file, these three collections each need
        /// their own named child node, and all three are required.
        /// </summary>
        [ConfigurationProperty ( "partners", IsRequired = true )]
        [ConfigurationCollection ( typeof ( PublicationPartnerCollection ) )]
        public PublicationPartnerCollection Partners
        {
            get { return this["partners"] as PublicationPartnerCollection; }
        }

        [ConfigurationProperty ( "priorities", IsRequired = true )]
        [ConfigurationCollection ( typeof ( PublicationPriorityCollection ) )]
        public PublicationPriorityCollection Priorities
        {
            get { return this["priorities"] as PublicationPriorityCollection; }
        }

        [ConfigurationProperty ( "filters", IsRequired = true )]
        [ConfigurationCollection ( typeof ( TemplateFilterCollection ) )]
        public TemplateFilterCollection Filters
        {
            get { return this["filters"] as TemplateFilterCollection; }
        }
    }

    internal class TemplateSection : ConfigurationSection
    {
        internal const string SECTION_NODE = "templatetypes";

        [ConfigurationProperty ( "", IsDefaultCollection = true )]
        [ConfigurationCollection ( typeof ( TemplateTypeCollection ) )]
        public TemplateTypeCollection TemplatesTypes
        {
            get { return this[""] as TemplateTypeCollection; }
        }
    }

    internal class TemplateTypeCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new TemplateTypeElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            return ( element as TemplateTypeElement ).Type;
        }
    }

    /// <summary>
    /// This type is both an element with a type attribute and a collection itself, creating
    /// TemplateElement entries and keying them by name, while also exposing a default collection
    /// named templates.
    /// </summary>
    internal class TemplateTypeElement : ConfigurationElementCollection
    {
        [ConfigurationProperty ( "type", IsKey = true, IsRequired = true )]
        public AdminDataType Type
        {
            get { return (AdminDataType) this["type"]; }
        }

        protected override ConfigurationElement CreateNewElement ()
        {
            return new TemplateElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            return ( element as TemplateElement ).Name;
        }

        [ConfigurationProperty ( "templates", IsDefaultCollection = true )]
        [ConfigurationCollection ( typeof ( TemplateCollection ) )]
        public TemplateCollection Templates
        {
            get { return this["templates"] as TemplateCollection; }
        }
    }

    internal class KeyElement<T> : ConfigurationElement
    {
        [ConfigurationProperty ( "key", IsKey = true, IsRequired = true )]
        public T Key
        {
            // The key attribute is read as T by the configuration system and then cast.
            get { return (T) this["key"]; }
        }
    }

    internal class KeyCollection<T> : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new KeyElement<T>();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            return ( element as KeyElement<T> ).Key;
        }

        /// <summary>
        /// Walks the elements in order and compares keys with Equals, returning at the first match;
        /// an empty collection gives false. Example: with keys 1 and 3, Contains(3) checks 1, then
        /// matches 3 and returns true.
        /// </summary>
        public bool Contains ( T key )
        {
            foreach(KeyElement<T> element in this)
            {
                if(element.Key.Equals(key))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
