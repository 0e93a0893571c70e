/*
 * Converts between property type names and EPropertyType, and turns a property's string value into
 * a typed object by its type name. Parse handles scalar boolean and integer values and
 * comma-separated lists of string, integer or boolean. Any other type passes the raw string
 * through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.logging;

namespace com.dranelio.oxygen.common
{
    public static class PropertyTypesHelper
    {
        public static EPropertyType ParseType(string propertyType)
        {
            // Names are matched exactly and case-sensitively. Anything else, including the list
            // type names, gives Unknown.
            switch (propertyType)
            {
                case "string":      return EPropertyType.String;
                case "boolean":     return EPropertyType.Boolean;
                case "integer":     return EPropertyType.Integer;
            }
            return EPropertyType.Unknown;
        }

        public static string TypeToString(EPropertyType propertyType)
        {
            switch (propertyType)
            {
                case EPropertyType.String: return "string";
                case EPropertyType.Boolean: return "boolean";
                case EPropertyType.Integer: return "integer";
                // Unknown and any unlisted value have no name and give null.
                default: return null;
            }
        }

        public static object Parse(string propertyType, string value)
        {
            switch (propertyType)
            {
                case "boolean":
                    bool b;
                    // A failed parse yields null rather than false or 0, so callers can tell a bad
                    // value from a real one: "yes" gives null, while "true" gives a boxed true.
                    return bool.TryParse(value, out b) ? (bool?) b : null;
                case "integer":
                    int i;
                    return int.TryParse(value, out i) ? (int?) i : null;

                case "List<string>":    return ParseList("string", value);
                case "List<integer>":   return ParseList("integer", value);
                case "List<boolean>":   return ParseList("boolean", value);

                // Unrecognized type names, including null, fall through to default and return the
                // value unchanged.
                case "string":
                default:
                {
                    return value;
                }
            }
        }

        static object ParseList(string type, string value)
        {
            // Splits on commas and drops entries that fail to parse, returning a List<object>. For
            // example, ("integer", "1,x,3") gives [1, 3], while ("string", "a,,b") keeps the empty
            // entry and gives ["a", "", "b"].
            return value.Split(',').Select(val=>Parse(type, val)).Where(val=>val!= null).ToList();
        }
    }
}
