using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting an entity by Id.
    /// </summary>
    [DataContract]
    public class GetEntityParameters
    {
        private int _entityId;
        private bool _production;

        /// <summary>
        /// Public constructor of GetEntityParameters class.
        /// </summary>
        /// <param name="entityId">
        /// The entity id.
        /// </param>
        /// <param name="production">
        /// The production.
        /// </param>
        public GetEntityParameters(int entityId, bool production)
        {
            // Unlike the other id parameters, a negative entity id is not rejected.
            this.EntityId = entityId;
            this.Production = production;
        }

        /// <summary>
        /// Gets or sets the entity id.
        /// </summary>
        [DataMember]
        public int EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }

        /// <summary>
        /// Gets or sets the production.
        /// </summary>
        [DataMember]
        public bool Production
        {
            get { return _production; }
            set { _production = value; }
        }
    }
}
