/*
 * Serializable value types describing a named publication template: its page priorities, each with
 * a default flag, and its partner pairs. Default instances hold null arrays.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public struct AdminPublicationTemplate 
    {
        [DataMember]
        public AdminTemplatePriority[] Priorities { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AdminPublicationTemplatePartnerPriorityPair[] Partners { get; set; }
    }


    [DataContract]
    public struct AdminTemplatePriority
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct, so the auto-property setters can be
        /// called in the constructor.
        /// </summary>
        public AdminTemplatePriority(AdminPagePriority priority, bool isDefault)
            : this()
        {
            Priority = priority;
            IsDefault = isDefault;
        }

        [DataMember]
        public AdminPagePriority Priority { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }
    }

}
