using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Fault raised during the parsing of a workflow page, there is a conflict between the page and a new version of the pages.
    /// </summary>
    [DataContract]
    public class OxygenPageConflictExceptionFault : ExceptionFault
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenPageConflictExceptionFault"/> class.
        /// </summary>
        public OxygenPageConflictExceptionFault()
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
            OxygenPageConflictException currentCastedException = ex as OxygenPageConflictException;

            // When the exception is not an OxygenPageConflictException, PagesInConflict is left
            // null and only the base information is sent.
            if (currentCastedException != null)
            {
                // The list is assigned by reference; the fault and the exception share the same
                // instance.
                this.PagesInConflict = currentCastedException.PagesInConflict;
            }
        }

        /// <summary>
        /// Gets or sets the list of pages in conflict.
        /// </summary>
        [DataMember]
        public List<OxygenAdminPageSearchable> PagesInConflict { get; set; }
    }
}
