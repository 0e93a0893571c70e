using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about restoring entities.
    /// </summary>
    [DataContract]
    public class RestoreEntitiesParameters : PublishRestoreParameters
    {
        private List<IOxygenEntity> _entities = new List<IOxygenEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreEntitiesParameters"/> class.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="restoreType">
        /// The restore Type.
        /// </param>
        public RestoreEntitiesParameters(List<IOxygenEntity> entities, AdminUserDate user,RestoreType restoreType)
            : base(user)
        {
            // The list is stored by reference and the restore type is not validated.
            this.Entities = entities;
            this.RestoreType = restoreType;
        }

        /// <summary>
        /// Gets or sets the entities.
        /// </summary>
        [DataMember]
        public List<IOxygenEntity> Entities
        {
            get
            {
                return this._entities;
            }

            set
            {
                this._entities = value;
            }
        }

        /// <summary>
        /// Gets or sets the restore type.
        /// </summary>
        [DataMember]
        public RestoreType RestoreType
        {
            get;
            set;
        }
    }
}
