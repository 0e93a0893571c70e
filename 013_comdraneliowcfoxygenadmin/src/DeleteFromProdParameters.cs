using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen;
using com.dranelio.business.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about deleting entities from production.
    /// </summary>
    [DataContract]
    public class DeleteFromProdParameters : PublishRestoreParameters
    {
        /// <summary>
        /// The list starts empty, but the constructor replaces it with the caller's list, null
        /// included.
        /// </summary>
        private List<IOxygenEntity> _entities = new List<IOxygenEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteFromProdParameters"/> class.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        public DeleteFromProdParameters(List<IOxygenEntity> entities, AdminUserDate user) : base(user)
        {
            // The caller's list is stored by reference, not copied.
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
