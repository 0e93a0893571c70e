using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Represents an oxygen entity that can be searched in the Oxygen Repository Engine
    /// </summary>
    public interface IOxygenSearchable : IOxygenAdminEntity
    {
        /// <summary>
        /// Gets or sets the last modification informations for this entity
        /// </summary>
        [DataMember]
        AdminUserDate ModificationInfo { get; set; }

        /// <summary>
        /// Gets or sets the entity keywords
        /// </summary>
        [DataMember]
        ObservableCollection<AdminKeyword> Keywords { get; set; }
        
    }
}
