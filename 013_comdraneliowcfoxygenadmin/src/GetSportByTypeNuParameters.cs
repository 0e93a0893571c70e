using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting the list of associated sports.
    /// </summary>
    [DataContract]
    public class GetSportByTypeNuParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSportByTypeNuParameters"/> class.
        /// </summary>
        /// <param name="dataType">
        /// the data type
        /// </param>
        /// <param name="id">
        /// the id of the item
        /// </param>
        public GetSportByTypeNuParameters(TypeNu dataType, int id)
        {
            // Neither value is validated.
            this.DataType = dataType;
            this.Id = id;
        }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        [DataMember]
        public TypeNu DataType { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }        
    }
}
