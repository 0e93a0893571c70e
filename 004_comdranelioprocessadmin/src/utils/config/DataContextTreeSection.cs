/*
 * Maps a recursive configuration tree of data types. The section holds a collection of child
 * elements, and each child holds a nested collection of the same kind, so the XML can nest to any
 * depth. Every level is keyed by its data type, so within one collection a type names a single
 * entry.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class ContextChildElement : ConfigurationElement
    {
        [ConfigurationProperty ( "type", IsKey = true, IsRequired = true )]
        public AdminDataType Type
        {
            get { return (AdminDataType) this["type"]; }
        }

        /// <summary>
        /// The empty name plus the default collection lets nested children sit directly inside this
        /// element, with no wrapping node.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection ( typeof ( ContextChildrenCollection ) )]
        public ContextChildrenCollection Children
        {
            get { return this[""] as ContextChildrenCollection; }
        }
    }

    internal class ContextChildrenCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement ()
        {
            return new ContextChildElement();
        }

        protected override object GetElementKey ( ConfigurationElement element )
        {
            return ( element as ContextChildElement ).Type;
        }
    }

    internal class ContextSection : ConfigurationSection
    {
        internal const string SECTION_NODE = "context";

        [ConfigurationProperty ( "", IsDefaultCollection = true )]
        [ConfigurationCollection ( typeof ( ContextChildrenCollection ) )]
        public ContextChildrenCollection ContextTree
        {
            get { return this[""] as ContextChildrenCollection; }
        }
    }
}
