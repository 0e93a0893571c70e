using System.Runtime.Serialization;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// Defines an oxygen entity. Any entity is identified by its unique Id.
    /// </summary>
    public interface IOxygenEntity
    {        
        /// <summary>
        /// Gets or sets the entitity name
        /// </summary>
        [DataMember] 
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the entity unique Id
        /// </summary>
        [DataMember] 
        int Id { get; set; }

        /// <summary>
        /// Gets the entity type
        /// </summary>
        [DataMember] 
        OxygenDataType DataType { get; }
    }
}
