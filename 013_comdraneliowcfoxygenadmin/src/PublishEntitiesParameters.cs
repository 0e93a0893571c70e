using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about publishing an entity on production.
    /// </summary>
    [DataContract]
    public class PublishEntitiesParameters : PublishRestoreParameters
    {
        /// <summary>
        /// The empty list is replaced by the constructor argument, which is stored by reference and
        /// may be null.
        /// </summary>
        private List<IOxygenEntity> _entities = new List<IOxygenEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishEntitiesParameters"/> class.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="user">The user.</param>
        public PublishEntitiesParameters(List<IOxygenEntity> entities, AdminUserDate user) : base(user)
        {
            this.Entities = entities;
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
    }
}
