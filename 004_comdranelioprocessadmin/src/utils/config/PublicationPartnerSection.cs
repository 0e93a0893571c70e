/*
 * Reads the priorities a publication may take: a collection keyed by priority, where each entry
 * can flag itself as the default.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class PublicationPriorityCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new PublicationPriorityElement ();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            return ( element as PublicationPriorityElement ).Priority;
        }

    }

    internal class PublicationPriorityElement : ConfigurationElement
    {
        [ConfigurationProperty ( "priority", IsKey = true, IsRequired = true )]
        public AdminPagePriority Priority
        {
            get { return (AdminPagePriority) this["priority"]; }
        }

        /// <summary>
        /// Defaults to false when the attribute is absent, so only entries that set it explicitly
        /// count as default.
        /// </summary>
        [ConfigurationProperty ( "isdefault", DefaultValue = false ) ]
        public bool IsDefault
        {
            get { return (bool) this["isdefault"]; }
        }
    }
}
