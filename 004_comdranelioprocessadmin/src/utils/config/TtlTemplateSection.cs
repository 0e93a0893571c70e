/*
 * Declares the ttltemplates configuration section, a default collection of templates. Each
 * template has a name, a type, a category and a required values collection of texts keyed by
 * language. TtlTemplateConfigCache reads this section and groups the templates by category.
 */
using System.Configuration;
using com.dranelio.business.admin;

namespace com.dranelio.process.admin.utils.config
{
    internal class TtlTextElement : ConfigurationElement
    {
        [ConfigurationProperty ( "language", IsKey = true, IsRequired = true )]
        public AdminLanguage Language
        {
            get { return (AdminLanguage) this["language"]; }
        }

        [ConfigurationProperty ( "text", IsRequired = true )]
        public string Text
        {
            get { return (string) this["text"]; }
        }
    }

    internal class TtlTextCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TtlTextElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Keyed by language, so within one template's values each language names a single text
            // entry.
            return (element as TtlTextElement).Language;
        }
    }

    internal class TtlTemplateElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public TtlStoryTemplateType Type
        {
            get { return (TtlStoryTemplateType)this["type"]; }
        }

        [ConfigurationProperty("category", IsRequired = true)]
        public string Category
        {
            get { return (string)this["category"]; }
        }

        [ConfigurationProperty("values", IsRequired = true)]
        [ConfigurationCollection ( typeof ( TtlTextCollection ) )]
        public TtlTextCollection Values
        {
            get { return this["values"] as TtlTextCollection; }
        }
    }

    internal class TtlTemplateCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TtlTemplateElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            var ttlElement = (element as TtlTemplateElement);
            // The key joins name, type and category as text, so the same name may reappear under
            // another type or category. Example: name Intro, category News and a type printing as
            // Short give IntroShortNews.
            return ttlElement.Name + ttlElement.Type + ttlElement.Category;
        }

    }

    internal class TtlTemplateSection : ConfigurationSection
    {
        internal const string SECTION_NODE = "ttltemplates";

        /// <summary>
        /// With an empty name as the default collection, template entries sit directly under the
        /// ttltemplates node.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(TtlTemplateCollection))]
        public TtlTemplateCollection Templates
        {
            get { return this[""] as TtlTemplateCollection; }
        }
    }
}
