namespace com.dranelio.business.admin {
    using System.Runtime.Serialization;
    using System.Linq.Expressions;
    using com.dranelio.charon;
    using com.dranelio.toolkit;
    using com.dranelio.url.v6;
    using com.dranelio.enums;
    using com.dranelio.logging;

    /// <summary>
    /// Contains informations about EntityRef.
    /// </summary>
    [DataContract]
    public class EntityRef {

        /// <summary>
        /// Gets or sets a the Id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a the TypeId.
        /// </summary>
        [DataMember]
        public int TypeId { get; set; }
    }
}
