using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Defines an oxygen entity that has a specific contexte
    /// </summary>
    public interface IOxygenAdminContextElement : com.dranelio.url.v6.IContextReference
    {        
        /// <summary>
        /// Gets or sets the Context reference name
        /// </summary>
        [DataMember]
        string Name { get; set; }
        
    }
}
