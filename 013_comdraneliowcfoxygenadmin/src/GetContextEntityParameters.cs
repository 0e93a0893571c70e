using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting an entity by Id and data type.
    /// </summary>
    [DataContract]
    public class GetContextEntityParameters
    {
        /// <summary>
        /// The setter does no validation, so any TypeNu value, UNSET included, is kept.
        /// </summary>
        private TypeNu _dataType;

        /// <summary>
        /// Public constructor of GetContextEntityParameters class.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        public GetContextEntityParameters(int id, TypeNu dataType)
        {
            // The id is not validated; negative values are stored as given.
            this.Id = id;
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        [DataMember]
        public TypeNu DataType
        {
            get
            {
                return this._dataType;
            }

            set
            {
                this._dataType = value;
            }
        }
    }
}
