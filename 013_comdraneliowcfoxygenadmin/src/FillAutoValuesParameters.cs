using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.oxygen.common;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about filling the auto fields of property core.
    /// </summary>
    [DataContract]
    public class FillAutoValuesParameters
    {
        /// <summary>
        /// Nothing initializes the url, so it is null until it is set, even though the setter
        /// refuses null.
        /// </summary>
        private string _url;

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [DataMember]
        public string Url
        {
            get { return this._url; }
            set
            {
                // An empty string is rejected as well as null, but both cases throw
                // ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }

                this._url = value;
            }
        }

        /// <summary>
        /// Gets or sets the domain type.
        /// </summary>
        [DataMember]
        public DomainType DomainType { get; set; }
        
        /// <summary>
        /// Gets or sets the property definition id collection.
        /// </summary>
        [DataMember]
        public List<int> PropDefIdCollection { get; set; }

        /// <summary>
        /// Gets or sets the zones collection.
        /// </summary>
        [DataMember]
        public List<ExternalZone> ZonesCollection { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FillAutoValuesParameters"/> class.
        /// </summary>
        public FillAutoValuesParameters()
        {
            // Both lists start empty so callers can add to them without checking for null.
            this.ZonesCollection = new List<ExternalZone>();
            this.PropDefIdCollection = new List<int>();
        }
    }
}
