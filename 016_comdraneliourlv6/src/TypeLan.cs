/*
 * Value key pairing an entity type with a language, used for the symbol table indexed by type and
 * language.
 */
using System;
using com.dranelio.enums;

namespace com.dranelio.url.v6
{
    internal struct TypeLan
    {
        internal TypeNu DataType;
        internal Language Language;

        public TypeLan(TypeNu t, Language l)
        {
            Language = l;
            DataType = t;
        }

        #region 'override's

        public override bool Equals(object obj)
        {
            // Casting to a nullable yields no value for any other object type, so those compare
            // unequal.
            var o = obj as TypeLan?;

            return o.HasValue
                   && o.Value.Language == Language
                   && o.Value.DataType == DataType;
        }

        public override int GetHashCode()
        {
            // With hashes 2 for the type and 3 for the language, this gives (13 + 14) * 7 + 3 =
            // 192.
            return (13
                    + 7 * DataType.GetHashCode())
                   * 7
                   + Language.GetHashCode();
        }

        #endregion

        #region 'equals'

        public static bool operator ==(TypeLan s1, TypeLan s2)
        {
            return s1.Equals(s2);
        }

        public static bool operator !=(TypeLan s1, TypeLan s2)
        {
            return !s1.Equals(s2);
        }

        #endregion
    }
}
