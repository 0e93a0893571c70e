using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// A charon web domain (droplet) as Oxygen keeps it: the production and preproduction domains of
    /// an Oxygen domain, and the domain that pages and zones are served on.
    /// </summary>
    [DataContract]
    public class OxygenCharonDomain
    {
        /// <summary>
        /// Gets or sets the charon droplet id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the droplet name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the partner code of the droplet
        /// </summary>
        [DataMember]
        public string PartnerCode { get; set; }

        /// <summary>
        /// Gets or sets the language of the droplet
        /// </summary>
        [DataMember]
        public Language Language { get; set; }

        /// <summary>
        /// Gets or sets the language code of the droplet
        /// </summary>
        [DataMember]
        public string LanguageCode { get; set; }

        /// <summary>
        /// Gets or sets whether the droplet is a preproduction domain
        /// </summary>
        [DataMember]
        public bool IsPreProd { get; set; }

        /// <summary>
        /// Gets or sets the default protocol of the droplet
        /// </summary>
        [DataMember]
        public Protocol Protocol { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
