/*
 * One property value in a dashboard cell, with the contexts it is limited to, mapped from a TypeNu
 * kind to an int. Id and Value are fixed at construction; Contexts starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class DashboardPropertyItem
    {
        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public Dictionary<TypeNu, int> Contexts { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        public DashboardPropertyItem(int id, string value)
        {
            Id = id;
            Value = value; 
            Contexts = new Dictionary<TypeNu, int>();
        }

        /// <summary>
        /// True only if at least one context entry exists; a null Contexts counts as none.
        /// </summary>
        public bool HasContext()
        {
            return Contexts != null && Contexts.Count > 0;
        }
    }
}
