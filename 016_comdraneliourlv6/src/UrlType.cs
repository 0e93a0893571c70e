/*
 * A data contract enum that marks a URL as none, internal or external, with fixed numbers 0 to 2.
 */
namespace com.dranelio.url.v6
{
    using System.Runtime.Serialization;
    using com.dranelio.enums;

    [DataContract]
    public enum UrlType
    {
        None = 0,
        Internal = 1,
        External = 2
    }
}
