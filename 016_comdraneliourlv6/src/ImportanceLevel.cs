/*
 * Four importance levels exposed as a data contract, with None first.
 */
namespace com.dranelio.url.v6
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ImportanceLevel
    {
        None,
        Low,
        Medium,
        High
    }
}
