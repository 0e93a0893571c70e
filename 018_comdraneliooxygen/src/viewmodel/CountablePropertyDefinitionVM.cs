/*
 * Wraps a single property definition for display. Its name, id, type, value and description are
 * exposed as read-only pass-throughs. Equality and hashing defer to the wrapped definition, so two
 * wrappers around equal definitions count as the same item in collections and lookups.
 */
using System;
using System.ComponentModel;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel
{
    public class CountablePropertyDefinitionVM : BaseOxygenViewModel
    {
        public OxygenAdminPropertyDefinition PropDef { get; private set; }

          public string Name
        {
            get
            {
                return PropDef == null ? null : PropDef.Name;
            }
        }

        public int Id
        {
            get
            {
                return PropDef == null ? -1 : PropDef.Id;
            }
        }

        public string PropertyType
        {
            get
            {
                return PropDef == null ? null : PropDef.PropertyType;
            }
        }

        public string Value
        {
            get
            {
                return PropDef == null ? null : PropDef.Value;
            }
        }

        public string Description
        {
            get
            {
                return PropDef == null ? null : PropDef.Description;
            }
        }


        public CountablePropertyDefinitionVM(OxygenAdminPropertyDefinition propDef)
        {
            // A null definition is rejected here, and the setter is private, so Equals and
            // GetHashCode can use PropDef without a null check.
            if (propDef == null)
                throw new ArgumentNullException("propDef");

            PropDef = propDef;
        }

        public override bool Equals(object obj)
        {
            // `as` gives null for a null argument or any other type, so Equals returns false in
            // those cases.
            CountablePropertyDefinitionVM countVM = obj as CountablePropertyDefinitionVM;

            return countVM != null &&
                   PropDef.Equals(countVM.PropDef);
        }

        public override int GetHashCode()
        {
            return PropDef.GetHashCode();
        }
    }
}
