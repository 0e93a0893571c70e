/*
 * Returns the DescriptionAttribute text declared on an enum member, found by reflecting on the
 * field named by the value, or the member's name when it has none.
 */
#region USE

using System.ComponentModel;

#endregion USE

namespace com.dranelio.business.admin
{
    public static class AdminEnums
    {
        public static string GetDescription(System.Enum value)
        {
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
                return value.ToString();
            return attributes[0].Description;
        }
    }
}
