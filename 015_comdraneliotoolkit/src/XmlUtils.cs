using System.Xml.Linq;

namespace com.dranelio.toolkit
{
    public static class XmlUtils
    {
        /// <summary>
        /// Value of the element's attribute, or null when the element or the attribute is missing.
        /// </summary>
        public static string GetAttributeValue(this XElement element, string attributeName)
        {
            if (element == null)
            {
                return null;
            }
            XAttribute attribute = element.Attribute(attributeName);
            return attribute == null ? null : attribute.Value;
        }
    }
}
