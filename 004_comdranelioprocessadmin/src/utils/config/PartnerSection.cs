using System.Configuration;

using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Define a partner publication element
    /// </summary>
    internal class PublicationPartnerElement : ConfigurationElement
    {
        /// <summary>
        /// Get a publication partner key
        /// </summary>
        [ConfigurationProperty("key", IsKey = true, IsRequired = true)]
        public string Key
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (string)this["key"]; }
        }

        /// <summary>
        /// get and set the publication partner default priority
        /// </summary>
        [ConfigurationProperty("defaultPriority")]
        public AdminPagePriority? DefaultPriority
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Nullable because the attribute is optional. An absent value comes back as null,
                // not as a default priority.
                object value = this["defaultPriority"];
                if (value != null)
                    return value as AdminPagePriority?;
                return default(AdminPagePriority?);
            }
        }

        /// <summary>
        /// Get a Boolean whether a publication partner is checked
        /// </summary>
        [ConfigurationProperty("ischecked", DefaultValue = true)]
        public bool IsChecked
        {
            // When "ischecked" is missing, a partner counts as checked.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (bool)this["ischecked"]; }
        }
    }

    /// <summary>
    /// Defines a collection element for publication partners
    /// </summary>
    internal class PublicationPartnerCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Creates a new publication partner element
        /// </summary>
        /// <returns>returns a publication partner element</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        protected override ConfigurationElement CreateNewElement()
        {
            return new PublicationPartnerElement();
        }

        /// <summary>
        /// Gets a publication partner key
        /// </summary>
        /// <param name="element">the publication partner element</param>
        /// <returns>returns a publication partner element</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The key is required and identifies each element, so two entries with the same key
            // clash as duplicates.
            return (element as PublicationPartnerElement).Key;
        }
    }
}
