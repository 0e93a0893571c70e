/*
 * Treats two property definitions as equal when both are null or when their Id values match, so
 * distinct-by-id operations can use it.
 */
using System.Collections.Generic;

namespace com.dranelio.oxygen.admin
{
    public class OxygenAdminPropertyDefinitionComparer : IEqualityComparer<OxygenAdminPropertyDefinition>
    {
        public bool Equals(OxygenAdminPropertyDefinition item1, OxygenAdminPropertyDefinition item2)
        {
            if (item1 == null && item2 == null) { return true; }
            else if (item1 == null || item2 == null) { return false; }
            else if (item1.Id == item2.Id) { return true; }
            else { return false; }
        }

        public int GetHashCode(OxygenAdminPropertyDefinition item)
        {
            // The hash comes from Id alone, consistent with Equals, and the item must be non-null.
            return item.Id.GetHashCode();
        }
    }
}
