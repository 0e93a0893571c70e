/*
 * Declares a context reference that can be compared with other references and with objects. It
 * carries an id, a string id, a type, a name and an importance, plus a list of needed neighbour
 * references, and it answers validity checks against a given neighbour list.
 */
namespace com.dranelio.url.v6
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using com.dranelio.enums;

    public interface IContextReference : IComparable, IComparable<IContextReference>
    {
        [DataMember(Name = "Id")]
        int Id { get; set; }
        [DataMember(Name = "IdString")]
        string IdString { get; set; }
        [DataMember(Name = "Type")]
        TypeNu Type { get; set; }
        string Name { get; set; }
        Importance Importance { get; }
        [DataMember(Name = "NeededContextNeighbours")]
        List<IContextReference> NeededContextNeighbours { get; set; }
        bool IsValid(List<IContextReference> Neighbours);
        bool IsSportsValid(List<IContextReference> Neighbours);
        bool IsOldFragment { get; set; }
        bool IsIncludedIn(IContextReference item);
    }
}
