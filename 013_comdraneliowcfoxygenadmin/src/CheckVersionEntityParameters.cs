using System;
using System.Runtime.Serialization;
using com.dranelio.oxygen;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about checking the version of an entity.
    /// </summary>
    [DataContract]
    public class CheckVersionEntityParameters
    {
        /// <summary>
        /// Backup variables.
        /// </summary>
        private int _oxygenId;
        /// <summary>
        /// The constructor assigns through the properties, so the checks in the setters also apply
        /// at construction time.
        /// </summary>
        private OxygenDataType _dataType;
        private int _version;

        /// <summary>
        /// Public constructor of CheckVersionEntityParameters class.
        /// </summary>
        /// <param name="oxygenId">
        /// The oxygen Id.
        /// </param>
        /// <param name="dataType">
        /// The data Type.
        /// </param>
        /// <param name="version">
        /// The entity Version.
        /// </param>
        public CheckVersionEntityParameters(int oxygenId, OxygenDataType dataType, int version)
        {
            // Each assignment goes through a validating setter, so a negative id, a negative
            // version or the All data type throws ArgumentOutOfRangeException here.
            OxygenId = oxygenId;
            DataType = dataType;
            Version = version;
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
                // Zero is accepted; only negative ids are rejected.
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
                // All is a search filter covering every type, which cannot identify the single
                // entity whose version is checked.
                if (value == OxygenDataType.All)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Specify a dataType different then \"All\"");
                }

                this._dataType = value;
            }
        }

        [DataMember]
        public int Version
        {
            get
            {
                return this._version;
            }

            set
            {
                // Zero is a valid version; only negative values are rejected.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The version must not be negative.");
                }

                this._version = value;
            }
        }
    }
}
