using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Fault returned to the client when there is an conflicts when importing xml data. 
    /// </summary>
    [DataContract]
    public class OxygenPropertyConflictExceptionFault : ExceptionFault
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenPropertyConflictExceptionFault"/> class.
        /// </summary>
        public OxygenPropertyConflictExceptionFault()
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
            OxygenPropertyConflictException currentCastedException = ex as OxygenPropertyConflictException;

            // For any exception other than OxygenPropertyConflictException only the base details
            // are filled and PropertiesInConflict stays null.
            if (currentCastedException != null)
            {
                // The exception's list is shared by reference rather than copied.
                this.PropertiesInConflict = currentCastedException.PropertiesInConflict;
            }
        }

        /// <summary>
        /// Gets or sets the list of properties in conflict.
        /// </summary>
        [DataMember]
        public List<OxygenAdminPropertySearchable> PropertiesInConflict { get; set; }
    }
}
