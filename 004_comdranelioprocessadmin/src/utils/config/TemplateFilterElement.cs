/*
 * Reads template filters, each pairing a required filter type with a required key string.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class TemplateFilterCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new TemplateFilterElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            // The element object itself serves as the key rather than its type or key attribute,
            // so several filters may share the same type or the same key.
            return element as TemplateFilterElement;
        }
    }

    internal class TemplateFilterElement : ConfigurationElement
    {
        [ConfigurationProperty ( "type", IsRequired = true )]
        public TemplateFilterType Type
        {
            get { return (TemplateFilterType) this["type"]; }
        }

        [ConfigurationProperty ( "key", IsRequired = true )]
        public string Key
        {
            get { return (string) this["key"]; }
        }
    }
}
