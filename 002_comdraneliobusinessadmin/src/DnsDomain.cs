namespace com.dranelio.business.admin {
    using System;
    using enums = com.dranelio.enums;
    using com.dranelio.url.v6;
    using System.Runtime.Serialization;
    using com.dranelio.charon;
    using com.dranelio.toolkit;
    using System.Linq.Expressions;

    /// <summary>
    /// Contains informations about DnsDomain.
    /// </summary>
    [DataContract]
    public class DnsDomain {

        /// <summary>
        /// Gets or sets a the Language.
        /// </summary>
        [DataMember]
        public enums::Language Language;

        /// <summary>
        /// Gets or sets a the PartnerCode.
        /// </summary>
        [DataMember]
        public string PartnerCode;

        /// <summary>
        /// Returns a <see cref="String"/> that represents this <see cref="DnsDomain"/> instance.
        /// </summary>
        /// <returns>A string representation of this <see cref="DnsDomain"/> instance.</returns>
        public override string ToString() {
            // For example, partner code "abc" with language value L gives "abc & lang L". A null
            // PartnerCode leaves the part before "&" empty.
            return string.Format("{0} & lang {1}", PartnerCode, Language);
        }
    }
}
