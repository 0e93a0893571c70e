/*
 * Serializable named template of a given type holding one template string per AdminLanguage;
 * TemplateDict stays null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class TtlStoryTemplate
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public TtlStoryTemplateType Type { get; set; }

        [DataMember]
        public Dictionary<AdminLanguage, string> TemplateDict { get; set; }

        public TtlStoryTemplate() { }
    }
}
