using System.Runtime.Serialization;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// Data type used by Oxygen
    /// </summary>
    [DataContract]
    public enum OxygenDataType : short
    {
        /// <summary>
        /// Representinq a condition kind of all
        /// </summary>
        [EnumMember]
        All = -1,

        /// <summary>
        /// Not set yet
        /// </summary>
        [EnumMember]
        NotSet = 0,

        /// <summary>
        /// Domain datatype
        /// </summary>
        [EnumMember]
        Domain = 1,

        /// <summary>
        /// Page datatype
        /// </summary>
        [EnumMember]
        Page = 2,

        /// <summary>
        /// Property datatype
        /// </summary>
        [EnumMember]
        Property = 3,

        /// <summary>
        /// Template datatype
        /// </summary>
        [EnumMember]
        Template = 4,

        /// <summary>
        /// Property DEFINITION datatype
        /// </summary>
        [EnumMember]
        PropertyDefinition = 5,

        /// <summary>
        /// Zone datatype
        /// </summary>
        [EnumMember]
        Zone = 6,

        /// <summary>
        /// Page object datatype
        /// </summary>
        [EnumMember]
        PageModel = 7,

        /// <summary>
        /// Page metadata datatype
        /// </summary>
        [EnumMember]
        PageMetadata = 8,

        /// <summary>
        /// Page fragment datatype
        /// </summary>
        [EnumMember]
        Fragment = 9,

        /// <summary>
        /// Fragment translation datatype (the translated names of the technical fragments)
        /// </summary>
        [EnumMember]
        FragmentTraduction = 10,

        /// <summary>
        /// User datatype
        /// </summary>
        [EnumMember]
        User = 56,

        /// <summary>
        /// Profile datatype
        /// </summary>
        [EnumMember]
        Profile = 60,

        /// <summary>
        /// Publish datatype
        /// </summary>
        [EnumMember]
        Publish = 70,
        /// <summary>
        /// New entity, not saved yet datatype
        /// </summary>
        [EnumMember]
        NewEntity = 11,
        /// <summary>
        /// Dynamic data datatype
        /// </summary>
        [EnumMember]
        DynamicData = 12,
        /// <summary>
        /// Static data datatype
        /// </summary>
        [EnumMember]
        StaticData = 13,
        /// <summary>
        /// Gadget layout window datatype
        /// </summary>
        [EnumMember]
        GadgetLayoutWindow = 14,
        /// <summary>
        /// Section datatype
        /// </summary>
        [EnumMember]
        Section = 15,
        /// <summary>
        /// Url datatype
        /// </summary>
        [EnumMember]
        Url = 16
    }
}
