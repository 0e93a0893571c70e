using System;
using System.Collections.Generic;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when a Property conflict is detected in a Domain
    /// </summary>
    [SerializableAttribute]
    public class OxygenPropertyConflictException : Exception
    {
        /// <summary>
        /// This defines no Message override, so the conflicting properties are available only
        /// through PropertiesInConflict.
        /// </summary>
        public OxygenPropertyConflictException(List<OxygenAdminPropertySearchable> properties)
        {
            PropertiesInConflict = properties;
        }

        /// <summary>
        /// Gets or sets Properties in conflict
        /// </summary>
        public List<OxygenAdminPropertySearchable> PropertiesInConflict { get; set; }

    }
}
