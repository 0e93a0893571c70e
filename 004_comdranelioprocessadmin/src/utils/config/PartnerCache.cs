using System.Collections.Generic;
using System.Configuration;
using System.IO;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.logging;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a collection element for partner categories
    /// </summary>
    internal class PartnerCategoryCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Creates a new partner category element
        /// </summary>
        /// <returns>returns a partner category element</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        protected override ConfigurationElement CreateNewElement()
        {
            return new PartnerCategoryElement();
        }

        /// <summary>
        /// Gets a partner key category
        /// </summary>
        /// <param name="element">the partner category element</param>
        /// <returns>returns a partner category element</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The category is the collection key, so two entries with the same category clash as
            // duplicates.
            return (element as PartnerCategoryElement).Category;
        }
    }

    /// <summary>
    /// Defines a partner category element
    /// </summary>
    internal class PartnerCategoryElement : ConfigurationElement
    {
        /// <summary>
        /// get the category element value
        /// </summary>
        [ConfigurationProperty("category", IsKey = true, IsRequired = false, DefaultValue = AdminPublicationPartnerCategory.All)]
        public AdminPublicationPartnerCategory Category
        {
            // When the "category" attribute is left out, the value defaults to
            // AdminPublicationPartnerCategory.All.
            [System.Diagnostics.DebuggerStepThrough]
            get { return (AdminPublicationPartnerCategory)this["category"]; }
        }

        /// <summary>
        /// get the language collection
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PartnerLanguageCollection))]
        public PartnerLanguageCollection Languages
        {
            // The empty property name makes the child elements themselves the language collection,
            // with no wrapping element.
            [System.Diagnostics.DebuggerStepThrough]
            get { return base[""] as PartnerLanguageCollection; }
        }
    }

    /// <summary>
    /// Defines a Collction element with partner datatypes
    /// </summary>
    internal class PartnerDataTypeCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Creates a new partner datatype element
        /// </summary>
        /// <returns>returns a partner datatype element</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        protected override ConfigurationElement CreateNewElement()
        {
            return new PartnerDataTypeElement();
        }

        /// <summary>
        /// Gets a partner key datatype
        /// </summary>
        /// <param name="element">the partner datatype element</param>
        /// <returns>returns a partner datatype element</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Each dataType appears at most once within a language, because it serves as the key.
            return (element as PartnerDataTypeElement).DataType;
        }
    }

    /// <summary>
    /// Defines a partner datatype element
    /// </summary>
    internal class PartnerDataTypeElement : ConfigurationElement
    {
        /// <summary>
        /// get the datatype element value
        /// </summary>
        [ConfigurationProperty("dataType", IsKey = true, IsRequired = true)]
        public AdminDataType DataType
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (AdminDataType)this["dataType"]; }
        }

        /// <summary>
        /// Gets the partner collection
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PartnerCollection))]
        public PartnerCollection Partners
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return base[""] as PartnerCollection; }
        }
    }

    /// <summary>
    /// Defines a partner cache key
    /// </summary>
    internal class PartnerCacheKey
    {
        internal AdminDataType DataType;
        internal AdminPublicationPartnerCategory Category;

        /// <summary>
        /// Initializes a PartnerCacheKey instance
        /// </summary>
        /// <param name="dataType">the partner datatype</param>
        /// <param name="category">the partner category</param>
        public PartnerCacheKey(AdminDataType dataType, AdminPublicationPartnerCategory category)
        {
            DataType = dataType;
            Category = category;
        }

        /// <summary>
        /// get the partner cache key hash code
        /// </summary>
        /// <returns>returns hash code</returns>
        public override int GetHashCode()
        {
            // Weighting the two fields differently keeps keys with swapped values apart. For
            // example, DataType 1 with Category 2 gives 13 + 14 = 27, while DataType 2 with
            // Category 1 gives 26 + 7 = 33.
            return 13 * DataType.GetHashCode() + 7 * Category.GetHashCode();
        }

        /// <summary>
        /// compare to partner cache key object
        /// </summary>
        public override bool Equals(object obj)
        {
            PartnerCacheKey partnerKey = obj as PartnerCacheKey;
            // Two keys are equal when both fields match. This keeps Equals consistent with
            // GetHashCode, which the dictionary lookup needs.
            return partnerKey != null && DataType == partnerKey.DataType && Category == partnerKey.Category;
        }
    }

    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get all partners config
    /// </summary>
    internal sealed class PartnerConfigCache : FileWatcherConfigSectionCache<Dictionary<AdminLanguage, Dictionary<PartnerCacheKey, AdminPublicationPartner[]>>, PartnerSection>
    {
        /// <summary>
        /// Initializes a PartnerConfigCache instance
        /// </summary>
        public PartnerConfigCache()
            : base(new FileInfo(Settings.Default.PartnerConfigFile), "partner")
        {
        }

        /// <summary>
        /// Transforms a partner section into a partner cache element
        /// </summary>
        /// <param name="configSection">the partner section</param>
        /// <returns>returns a partner cache element</returns>
        protected override Dictionary<AdminLanguage, Dictionary<PartnerCacheKey, AdminPublicationPartner[]>> TransformConfigSection(PartnerSection configSection)
        {
            Dictionary<AdminLanguage, Dictionary<PartnerCacheKey, AdminPublicationPartner[]>> publicationPartners = new Dictionary<AdminLanguage, Dictionary<PartnerCacheKey, AdminPublicationPartner[]>>();
            foreach (PartnerCategoryElement category in configSection.Categories)
            {
                AdminPublicationPartnerCategory categoryType = category.Category;
                foreach (PartnerLanguageElement language in category.Languages)
                {
                    AdminLanguage languageType = language.Language;
                    Dictionary<PartnerCacheKey, AdminPublicationPartner[]> channelPartner = null;
                    // Languages that appear under more than one category share a single inner
                    // dictionary, so keys from every category end up in one place.
                    if (!publicationPartners.TryGetValue(languageType, out channelPartner))
                    {
                        channelPartner = new Dictionary<PartnerCacheKey, AdminPublicationPartner[]>();
                        publicationPartners.Add(languageType, channelPartner);
                    }
                    foreach (PartnerDataTypeElement dataType in language.DataTypes)
                    {
                        // The array is sized from the configured partner count. When a partner is
                        // skipped below, its slot at the end stays null, so callers must skip null
                        // entries.
                        AdminPublicationPartner[] partners = new AdminPublicationPartner[dataType.Partners.Count];
                        int partnerIndex = 0;
                        foreach (PartnerElement partner in dataType.Partners)
                        {
                            try
                            {
                                // If a configured code has no partner in the database, a
                                // KeyNotFoundException is thrown. That partner is then logged and
                                // left out, and the rest of the section still loads.
                                AdminPartner adminPartner = AdminProcessHelper.AdminPublicationP.GetAdminPartner(partner.Code);
                                partners[partnerIndex++] = new AdminPublicationPartner(adminPartner, partner.Name, partner.DefaultVisibility);
                            }
                            catch (KeyNotFoundException)
                            {
                                Log.Error("Missing partner in database, code='{0}'", partner.Code);
                            }
                        }
                        // Add throws when a language already has the same dataType for the same
                        // category. That can only happen when the same language is listed twice
                        // under one category.
                        channelPartner.Add(new PartnerCacheKey(dataType.DataType, categoryType), partners);
                    }
                }
            }
            return publicationPartners;
        }
    }
}
