/*
 * Pairs a template filter type with an optional string key, set by type alone, by type and key, or
 * copied from another element.
 */
using System;

namespace com.dranelio.process.admin.utils.config
{
    public class FilterElement
    {
        /// <summary>
        /// Key is left null here.
        /// </summary>
        public FilterElement(com.dranelio.business.admin.TemplateFilterType filterType)
        {
            this.Type = filterType;
        }

        public FilterElement(com.dranelio.business.admin.TemplateFilterType filterType, string key)
        {
            this.Type = filterType;
            this.Key = key;
        }

        /// <summary>
        /// Copies both properties; a null argument throws NullReferenceException.
        /// </summary>
        public FilterElement(FilterElement filterElement)
        {
            this.Type = filterElement.Type;
            this.Key = filterElement.Key;
        }
        public com.dranelio.business.admin.TemplateFilterType Type { get; set; }

        public string Key { get; set; }
    }
}
