using System.Runtime.Serialization;
using System.Xml.Serialization;
using com.dranelio.toolkit;
using com.dranelio.charon;

namespace com.dranelio.business.admin
{
    #region Searchables
    /// <summary>
    /// Admin Gender Searchable
    /// </summary>
    [DataContract]
    public class AdminGenderSearchable : AdminEntitySearchable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        public AdminGenderSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Gender, language, modificationInfo) { }
    }

    /// <summary>
    /// Admin Topic Searchable
    /// </summary>
    [DataContract]
    public class AdminTopicSearchable : AdminEntitySearchable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        public AdminTopicSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Topic, language, modificationInfo) { }
    }

    /// <summary>
    /// Admin Agency Searchable
    /// </summary>
    [DataContract]
    public class AdminAgencySearchable : AdminEntitySearchable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        public AdminAgencySearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Agency, language, modificationInfo) { }
    }

    /// <summary>
    /// Admin Live Coverage Group Searchable
    /// </summary>
    [DataContract]
    public class AdminLiveCoverageGroupSearchable : AdminEntitySearchable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="language"></param>
        /// <param name="modificationInfo"></param>
        public AdminLiveCoverageGroupSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.LiveCoverageGroup, language, modificationInfo) { }
    }
    #endregion

    /// <summary>
    /// Defines an element in a list.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    [DataContract]
    public struct ListElement<T>
    {
        /// <summary>
        /// The description of the element.
        /// </summary>
        [DataMember]
        private string _description;

        /// <summary>
        /// The value of the element.
        /// </summary>
        [DataMember]
        private T _value;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="value"></param>
        public ListElement(string description, T value)
        {
            // DataContractSerializer fills the private fields directly, so this constructor is the
            // only path that runs on construction; deserialised instances bypass it.
            _description = description;
            // The value is stored as given; when T is a reference type the element shares it with
            // the caller rather than holding its own copy.
            _value = value;
        }

        /// <summary>
        /// Returns the description of the element.
        /// </summary>
        public string Description
        {
            // A default ListElement<T> has a null description and default(T) value, since a struct
            // always has a parameterless zero-initialising constructor.
            get { return _description; }
        }

        /// <summary>
        /// Returns the value of the element.
        /// </summary>
        public T Value
        {
            // There are no setters, so an element keeps its description and value for its whole
            // life once built; only deserialisation writes the fields afterwards.
            get { return _value; }
        }
    }
}
