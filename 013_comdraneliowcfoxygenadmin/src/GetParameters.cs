using System;
using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting an entity by id and data type.
    /// </summary>
    [DataContract]
    public class GetParameters
    {
        /// <summary>
        /// Backup variables.
        /// </summary>
        private int _oxygenId;
        private OxygenDataType _dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetParameters"/> class.
        /// </summary>
        /// <param name="oxygenId">
        /// The oxygen Id.
        /// </param>
        /// <param name="dataType">
        /// The data Type.
        /// </param>
        public GetParameters(int oxygenId, OxygenDataType dataType)
        {
            // Both setters validate, so a derived constructor that passes a negative id or All
            // throws before its own body runs.
            this.OxygenId = oxygenId;
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets or sets the oxygen id.
        /// </summary>
        [DataMember]
        public int OxygenId
        {
            get
            {
                return this._oxygenId;
            }

            set
            {
                // Zero is allowed; only negative ids throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The oxygen id must not be negative.");
                }

                this._oxygenId = value;
            }
        }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        [DataMember]
        public OxygenDataType DataType
        {
            get
            {
                return this._dataType;
            }

            set
            {
                // All is a search filter and cannot name a single entity, so it is refused here.
                if (value == OxygenDataType.All)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Specify a dataType different then \"All\"");
                }

                this._dataType = value;
            }
        }
    }
}
