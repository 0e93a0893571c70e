using System.Runtime.Serialization;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// Defines an oxygen entity that has a specific contexte
    /// </summary>
    public interface IOxygenContextualEntity
    {
        /// <summary>
        /// Gets or sets the static context for this template
        /// </summary>
        [DataMember]
        com.dranelio.url.v6.Context Context { get; set; }        
    }
}
