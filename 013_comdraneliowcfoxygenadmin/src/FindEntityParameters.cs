using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.enums;
using com.dranelio.oxygen.admin;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about search related stuff.
    /// </summary>
    [DataContract]
    public class FindEntityParameters
    {
        /// <summary>
        /// The number of result
        /// </summary>
        private const short RESULT_NUMBER = 500;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindEntityParameters"/> class.
        /// </summary>
        public FindEntityParameters()
        {
            // Only the parameterless constructor applies these defaults, including the 500 result
            // limit.
            this.DataTypeFilter = TypeNu.None;
            this.Language = AdminLanguage.NotSet;
            this.NumberOfResult = RESULT_NUMBER;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FindEntityParameters"/> class.
        /// </summary>
        /// <param name="dataTypeFilter">
        /// The data type filter.
        /// </param>
        public FindEntityParameters(TypeNu dataTypeFilter)
        {
            // This overload does not set Language or NumberOfResult, so NumberOfResult stays 0
            // rather than 500.
            this.DataTypeFilter = dataTypeFilter;
        }

        /// <summary>
        /// Gets or sets the data type filter.
        /// </summary>
        [DataMember]
        public TypeNu DataTypeFilter { get; set; }

        /// <summary>
        /// Gets or sets the associations.
        /// </summary>
        [DataMember]
        public OxygenAdminContextElement[] Associations { get; set; }

        /// <summary>
        /// Not validated; null is allowed.
        /// </summary>
        [DataMember]
        public string SearchString { get; set; }

        /// <summary>
        /// Gets or sets the number of results.
        /// </summary>
        [DataMember]
        public short NumberOfResult { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        [DataMember]
        public AdminLanguage Language { get; set; }
    }
}
