using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about saving a item's directory.
    /// </summary>
    [DataContract]
    public class SaveDirectoryEntityParameters
    {
        /// <param name="idEntity">
        /// Id of the entity.
        /// </param>
        /// <param name="type">
        /// Type of the entity.
        /// </param>
        /// <param name="directory">
        /// Directory of the entity.
        /// </param>
        public SaveDirectoryEntityParameters(int idEntity, OxygenDataType type, string directory)
        {
            // The three-argument overload leaves IdDomain at its default of 0.
            this.IdEntity = idEntity;
            this.Type = type;
            this.Directory = directory;
        }

        /// <param name="idEntity">
        /// Id of the entity.
        /// </param>
        /// <param name="type">
        /// Type of the entity.
        /// </param>
        /// <param name="idDomain">
        /// Id of the domain.
        /// </param>
        /// <param name="directory">
        /// Directory of the entity.
        /// </param>
        public SaveDirectoryEntityParameters(int idEntity, OxygenDataType type, int idDomain, string directory)
        {
            // No value here is validated; negative ids and a null directory are stored as given.
            this.IdEntity = idEntity;
            this.Type = type;
            this.IdDomain = idDomain;
            this.Directory = directory;
        }

        /// <summary>
        /// Gets or sets the idEntity.
        /// </summary>
        [DataMember]
        public int IdEntity { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [DataMember]
        public OxygenDataType Type { get; set; }

        /// <summary>
        /// Gets or sets the idDomain.
        /// </summary>
        [DataMember]
        public int IdDomain { get; set; }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        [DataMember]
        public string Directory { get; set; }
    }
}
