using System;
using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting a property by property name, domain id and url.
    /// </summary>
    [DataContract]
    public class GetPropertyParameters
    {
        private int _domainId;

        /// <summary>
        /// Public constructor of GetPropertyParameters class.
        /// </summary>
        /// <param name="domainId">
        /// The domain id.
        /// </param>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        /// <param name="url">
        /// The url.
        /// </param>
        public GetPropertyParameters(int domainId, string propertyName, string url)
        {
            // Only the domain id is checked; a null property name or url is accepted.
            this.PropertyName = propertyName;
            this.DomainId = domainId;
            this.Url = url;
        }

        /// <summary>
        /// Gets or sets the domain id.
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
                // Negative domain ids are rejected with ArgumentOutOfRangeException; zero passes.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The domain id must not be negative.");
                }

                this._domainId = value;
            }
        }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        [DataMember]
        public string PropertyName { get; set; }
    }
}
