using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Represents a partner with its default page priority and its checked state
    /// </summary>
    [DataContract]
    public struct AdminPublicationTemplatePartnerPriorityPair
    {
        /// <summary>
        /// Calling this() first is required so every auto-property backing field of the struct is
        /// assigned before the setters run.
        /// </summary>
        public AdminPublicationTemplatePartnerPriorityPair(AdminPartner partner, AdminPagePriority? priority, bool isChecked)
            : this()
        {
            Partner = partner;
            DefaultPriority = priority;
            IsChecked = isChecked;
        }

        /// <summary>
        /// Gets or sets the partner
        /// </summary>
        [DataMember]
        public AdminPartner Partner { get; set; }

        /// <summary>
        /// Gets or sets the default page priority of the partner
        /// </summary>
        [DataMember]
        public AdminPagePriority? DefaultPriority { get; set; }

        /// <summary>
        /// Gets or sets the checked state of the partner
        /// </summary>
        [DataMember]
        public bool IsChecked { get; set; }
    }
}
