using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about unpublishing entities from production.
    /// </summary>
    [DataContract]
    public class UnpublishEntitiesParameters : PublishRestoreParameters
    {
        /// <summary>
        /// The initial empty list is overwritten by the constructor argument, which may be null.
        /// </summary>
        private List<IOxygenEntity> _entities = new List<IOxygenEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="UnpublishEntitiesParameters"/> class.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public UnpublishEntitiesParameters(List<IOxygenEntity> entities, AdminUserDate user) : base(user)
        {
            // The caller's list instance is kept, so later changes to it are seen here.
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
