using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class reprenting a result fo a Delete DataService action.
    /// </summary>
    [DataContract]
    public class DeleteOxygenEntityResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteOxygenEntityResult"/> class.
        /// </summary>
        public DeleteOxygenEntityResult()
        {
            // With no arguments the result counts as successful and LockInfo stays null.
            this.Status = DeleteOxygenEntityStatus.Successful;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteOxygenEntityResult"/> class.
        /// </summary>
        /// <param name="lockInfo">
        /// The lock info.
        /// </param>
        public DeleteOxygenEntityResult(AdminLock lockInfo)
        {
            // A lock on the entity is reported as a Locked status together with the lock details.
            this.Status = DeleteOxygenEntityStatus.Locked;
            this.LockInfo = lockInfo;
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        [DataMember]
        public DeleteOxygenEntityStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the lock info.
        /// </summary>
        [DataMember]
        public AdminLock LockInfo { get; set; }
    }
}
