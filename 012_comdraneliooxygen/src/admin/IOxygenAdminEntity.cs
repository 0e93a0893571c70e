using System;
using System.Collections.Generic;
using com.dranelio.business.admin;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Defines an Admin oxygen entity. Any entity is identified by its unique Id and has a version.
    /// </summary>
    public interface IOxygenAdminEntity : IOxygenEntity
    {
        /// <summary>
        /// Gets or sets the current version of the entity
        /// Null if not saved
        /// </summary>
        [DataMember]
        int? Version { get; set; }

        /// <summary>
        /// Gets or sets the last publication informations for this entity
        /// </summary>
        [DataMember]
        AdminUserDate PublicationInfo { get; set; }
        
        /// <summary>
        /// Gets or sets the entity history list
        /// </summary>
        [DataMember]
        List<ChangeLog> ChangeLogs { get; set; }

        /// <summary>
        /// Gets or sets the change log message
        /// </summary>
        [DataMember]
        string ChangeLogMessage { get; set; }

        /// <summary>
        /// Gets or sets the parent page metadata directory. If not page metadata associated, value is null
        /// </summary>
        [DataMember]
        string Directory { get; set; }
        
    }
}
