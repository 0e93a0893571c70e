using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Fault raised when trying to import xml oxygen data and there is conflicting pages.
    /// </summary>
    [DataContract]
    public class OxygenPageMetadataConflictExceptionFault : ExceptionFault
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenPageMetadataConflictExceptionFault"/> class.
        /// </summary>
        public OxygenPageMetadataConflictExceptionFault()
        {
        }

        /// <summary>
        /// Extract the needed information from the exception to be able to send some related information to the client.
        /// </summary>
        /// <param name="ex">The raised exception.</param>
        public override void UpdateExceptionInfos(System.Exception ex)
        {
            // Standard exception information update
            base.UpdateExceptionInfos(ex);
            
            // Specific exception information update.
            OxygenPageMetadataConflictException currentCastedException = ex as OxygenPageMetadataConflictException;
            
            // Only the conflict exception carries a conflict list; for any other exception the
            // base details are still filled but PageMetadatasInConflict stays null, so clients
            // must handle a null list.
            if (currentCastedException != null)
            {
                // The list is assigned by reference, not copied, so later changes to the
                // exception's list show up in this fault until it is serialized.
                this.PageMetadatasInConflict = currentCastedException.PageMetadatasInConflict;
            }
        }

        /// <summary>
        /// Gets or sets the list of page metadatas in conflict.
        /// </summary>
        [DataMember]
        public List<OxygenAdminPageMetadataSearchable> PageMetadatasInConflict { get; set; }
    }
}
