using System;
using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting all properties by property definition and by domain.
    /// </summary>
    [DataContract]
    public class GetListPropertyByPropertyDefinitionParameters
    {
        /// <summary>
        /// Backup variables.
        /// </summary>
        private int _propertyDefinitionId;
        private int _domainId;

        /// <summary>
        /// Public constructor of GetListPropertyByPropertyDefinitionParameters class.
        /// </summary>
        /// <param name="propertyDefinitionId">
        /// the id of the property definition
        /// </param>
        /// <param name="domainId">
        /// The domain id.
        /// </param>
        public GetListPropertyByPropertyDefinitionParameters(int propertyDefinitionId, int domainId)
        {
            // The assignments go through the setters, so a negative id throws
            // ArgumentOutOfRangeException from the constructor.
            this.PropertyDefinitionId = propertyDefinitionId;
            this.DomainId = domainId;
        }

        /// <summary>
        /// Gets or sets the PropertyDefinition's Id.
        /// </summary>
        [DataMember]
        public int PropertyDefinitionId
        {
            get
            {
                return this._propertyDefinitionId;
            }

            set
            {
                // Zero is accepted for both ids; only negative values fail.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The property definition id must not be negative.");
                }

                this._propertyDefinitionId = value;
            }
        }

        /// <summary>
        /// Gets or sets the domain's Id.
        /// </summary>
        [DataMember]
        public int DomainId
        {
            get
            {
                return this._domainId;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The domain id must not be negative.");
                }

                this._domainId = value;
            }
        }
    }
}
