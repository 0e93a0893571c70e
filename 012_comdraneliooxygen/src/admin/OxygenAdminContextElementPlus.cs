/*
 * Admin-side plus context reference whose name is derived from its type rather than stored.
 */
using System;
using System.Runtime.Serialization;
using com.dranelio.enums;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminContextElementPlus : ContextPlusReference, IOxygenAdminContextElement
    {
        /// <summary>
        /// Built on each read from the type's text followed by "+"; the empty setter discards any
        /// assigned value.
        /// </summary>
        public string Name
        {
            get { return Type.ToString() + "+"; }
            set { }
        }

        public OxygenAdminContextElementPlus()
        {

        }

        public OxygenAdminContextElementPlus(TypeNu t) : base(t)
        { }
    }
}
