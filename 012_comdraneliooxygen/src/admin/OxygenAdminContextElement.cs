/*
 * Admin context reference with a display name and its own ordering against Importance values.
 */
using System;
using System.Runtime.Serialization;
using com.dranelio.enums;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminContextElement : EntityContextReference, IOxygenAdminContextElement
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Against an Importance, an alias-URL element returns -1 when that importance is below the
        /// alias level, a non-alias element returns 1 when it is at or above that level, and
        /// otherwise this element's Importance is compared; any other object uses the base
        /// comparison.
        /// </summary>
        public override int CompareTo(object obj)
        {
            var importance = obj as com.dranelio.url.v6.Importance;
            if(importance != null)
            {
                if(Type == TypeNu.AliasUrl && 
                    importance.Value < TypeNuHelper.GetImportance(TypeNu.AliasUrl))
                {
                    return -1;
                }
                if (Type != TypeNu.AliasUrl &&
                    importance.Value >= TypeNuHelper.GetImportance(TypeNu.AliasUrl))
                {
                    return 1; 
                }
                return Importance.CompareTo(importance); 
            }
            return base.CompareTo(obj);
        }
    }
}
