using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about deleting a resource.
    /// </summary>
    /// <typeparam name="T">
    /// entity type
    /// </typeparam>
    [DataContract]
    public class DeleteOxygenEntityParameters<T> where T : IOxygenEntity
    {
        /// <summary>
        /// The type parameter T is not used by any member; it only distinguishes the contract per
        /// entity type.
        /// </summary>
        [DataMember]
        public AdminUserListable User { get; set; }

        /// <summary>
        /// False under the two-argument constructor, and EntityState is then null.
        /// </summary>
        [DataMember]
        public bool CheckModificationInfo { get; set; }

        /// <summary>
        /// Only set by the four-argument constructor, together with CheckModificationInfo.
        /// </summary>
        [DataMember]
        public AdminUserDate EntityState { get; set; }

        /// <summary>
        /// Gets or sets the entity id.
        /// </summary>
        [DataMember]
        public int OxygenId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteOxygenEntityParameters{T}"/> class.
        /// </summary>
        /// <param name="oxygenId">
        /// The entity id.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public DeleteOxygenEntityParameters(int oxygenId, AdminUserListable user)
        {
            // The short constructor leaves CheckModificationInfo false and EntityState null.
            this.OxygenId = oxygenId;
            this.User = user;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteOxygenEntityParameters{T}"/> class.
        /// </summary>
        /// <param name="oxygenId">
        /// The entity id.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="checkModificationInfo">
        /// True if the object validity will check on editor website
        /// </param>
        /// <param name="entityState">
        /// The entity state searched on editor
        /// </param>
        public DeleteOxygenEntityParameters(int oxygenId, AdminUserListable user, bool checkModificationInfo, AdminUserDate entityState)
        {
            this.OxygenId = oxygenId;
            this.User = user;
            this.CheckModificationInfo = checkModificationInfo;
            this.EntityState = entityState;
        }
    }
}
