using System;
using System.Runtime.Serialization;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting the published entities.
    /// </summary>
    [DataContract]
    public class GetPublishRestoreParameters
    {
        private int _domainId;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetPublishRestoreParameters"/> class.
        /// </summary>
        /// <param name="domainId">
        /// The domain id.
        /// </param>
        public GetPublishRestoreParameters(int domainId)
        {
            // The setter rejects negative domain ids with ArgumentOutOfRangeException.
            this.DomainId = domainId;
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
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The domain id must not be negative.");
                }

                this._domainId = value;
            }
        }
    }    
}
