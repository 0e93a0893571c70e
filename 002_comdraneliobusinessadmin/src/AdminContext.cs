using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Current selection, holding at most one entity per AdminDataType, plus lists of linkable
    /// entities and criteria types grouped per type.
    /// </summary>
    [DataContract]
    public class AdminContext<T> :System.ICloneable where T : IAdminReference
    {
        #region Fields

        [DataMember]
        private Dictionary<AdminDataType, T> _context;
        [DataMember]
        private Dictionary<AdminDataType,ICollection<T>> _linkables;

        [DataMember]
        private List<AdminDataType> _criterias;
        #endregion

        public AdminContext()
        {
            this._context = new Dictionary<AdminDataType, T>();
            this._linkables = new Dictionary<AdminDataType,ICollection<T>>();
            this._criterias = new List<AdminDataType>();
        }

        public AdminContext(ICollection<T> entities ) : this()
        {
            this.Add(entities);
        }
        #region Properties

        /// <summary>
        /// Gets or sets the context value for the entity type
        /// </summary>
        /// <param name="entityType">Type of entity</param>
        /// <returns>Current value</returns>
        public T this[AdminDataType entityType]
        {
            get
            {
                // A missing type yields default(T), which is null for reference types, and no
                // exception is thrown.
                T entity = default(T);
                _context.TryGetValue(entityType, out entity);
                return entity;
            }
            set
            {
                // The indexer replaces the existing entity of that type, while Add throws for a
                // type already present.
                _context[entityType] = value;
            }
        }

        /// <summary>
        /// Gets the number of entities in context
        /// </summary>
        public int Count
        {
            get
            {
                return _context.Count;
            }
        }

        /// <summary>
        /// Gets the collection of entities
        /// </summary>
        public ICollection<T> Entities
        {
            get
            {
                return _context.Values;
            }
        }

        /// <summary>
        /// Gets the collection of linkables
        /// </summary>
        public IDictionary<AdminDataType,ICollection<T>> Linkables
        {
            get
            {
                return _linkables;
            }
        }

        /// <summary>
        /// Gets the list of criterias in context
        /// </summary>
        public ICollection<AdminDataType> Criterias
        {
            get
            {
                return _criterias;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the specified entity in the context. The entity type must not already be present.
        /// </summary>
        /// <param name="entity">Entity to add in context</param>
        public void Add(T entity)
        {
            if (entity != null)
            {
                // Dictionary.Add throws ArgumentException when an entity of that DataType is
                // already in the context. Null entities are skipped silently.
                this._context.Add(entity.DataType, entity);
            }
        }

        /// <summary>
        /// Adds the specified collection of entities
        /// </summary>
        /// <param name="entities">Collection of entities to add</param>
        public void Add(ICollection<T> entities)
        {
            if (entities != null)
            {
                // When an entry throws, the entities added before it stay in the context.
                foreach (T entity in entities)
                {
                    this.Add(entity);
                }
            }
        }

        /// <summary>
        /// Clears the context
        /// </summary>
        public void Clear()
        {
            // Criterias are not cleared here.
            this._context.Clear();
            if (this._linkables != null)
            {
                this._linkables.Clear();
            }
        }

        /// <summary>
        /// Determines whether context contains the entity type
        /// </summary>
        /// <param name="entityType">Entity type to check</param>
        /// <returns>true if context contains entity of type entityType, false otherwise</returns>
        public bool Contains(AdminDataType entityType)
        {
            return _context.ContainsKey(entityType);
        }

        /// <summary>
        /// Determines whether context contains the entity.
        /// </summary>
        /// <param name="entity">Entity to check for containment.</param>
        /// <returns>true if context contains the entity, false otherwise</returns>
        public bool Contains(T entity)
        {
            // A linear search using Equals on the stored entities.
            return _context.ContainsValue(entity);
        }

        /// <summary>
        /// Copies the entities in context to an array, starting at a particular array index.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="arrayIndex">The array index to start at.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _context.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the entity of type entityType.
        /// </summary>
        /// <param name="entityType">Type of entity to remove</param>
        /// <returns>true if the item was successfully removed from the context; 
        /// otherwise, false. This method also returns false if entityType was not
        /// found in the context</returns>
        public bool Remove(AdminDataType entityType)
        {
            return _context.Remove(entityType);
        }

        /// <summary>
        /// Adds the specified linkable entity to the linkables of its entity type.
        /// </summary>
        /// <param name="entity">Entity to add in context</param>
        public void AddLinkable(T entity)
        {
            if( entity != null )
            {
                // Retrieves entities for this datatype
                ICollection<T> linkables = null;
                // Appends to the existing list for the type. Adding the same entity twice stores
                // it twice.
                if (this._linkables.ContainsKey(entity.DataType))
                {
                    linkables = this._linkables[entity.DataType];
                }
                else 
                {
                    linkables = new List<T>(1);
                }

                // Updates the entities and adds them in context
                linkables.Add(entity);
                
                this._linkables[entity.DataType] = linkables;
            }
        }

        /// <summary>
        /// Adds the specified collection of linkable entities
        /// </summary>
        /// <param name="entities">Collection of linkable entities to add</param>
        public void AddLinkable(ICollection<T> entities)
        {
            if (entities != null)
            {
                foreach (T entity in entities)
                {
                    this.AddLinkable(entity);
                }
            }
        }

        /// <summary>
        /// Clears the linkables
        /// </summary>
        public void ClearLinkable()
        {
            this._linkables.Clear();
        }

        /// <summary>
        /// Removes the linkable entity of type entityType.
        /// </summary>
        /// <param name="entityType">Type of linkable entity to remove</param>
        /// <returns>true if the item was successfully removed from the context; 
        /// otherwise, false. This method also returns false if entityType was not
        /// found in the linkables</returns>
        public bool RemoveLinkable(AdminDataType entityType)
        {
            return _linkables.Remove(entityType);
        }

        public AdminContext<T> Clone()
        {
            // Entities are shared by reference and not deep-copied. Criterias are not carried into
            // the clone.
            AdminContext<T> clone = new AdminContext<T>(this.Entities);
            foreach( KeyValuePair<AdminDataType,ICollection<T>> linkable in this.Linkables )
            {
                // Re-adds each linkable one by one, so the clone gets new lists holding the same
                // entity instances.
                clone.AddLinkable(linkable.Value);
            }
            return clone;
        }

        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion

        /// <summary>
        /// Example: two entities yield "{a | b}", and an empty context yields "{}".
        /// </summary>
        public override string ToString()
        {
            bool first = true;

            StringBuilder builder = new StringBuilder();
            builder.Append( "{" );

            foreach (T entity in Entities)
            {
                if (!first)
                {
                    builder.Append(" | ");
                }
                else
                {
                    first = false;
                }

                builder.Append(entity.ToString());
            }
            builder.Append("}");

            return builder.ToString();
        }
    }
}
