/*
 * Exception naming an association that does not fit; Message shows the associated entity's data
 * type and localized name.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class IncoherentAssociationException : Exception
    {
        #region Constructors

        public IncoherentAssociationException(IBaseAdminAssociationInfo association)
            : base()
        {
            // Rejects a null association or a null Entity up front, since Message dereferences
            // both; Entity keeps a setter, so the check covers construction only.
            if (association == null || association.Entity == null)
                throw new ArgumentNullException("association");
            Association = association;
        }
        #endregion

        #region Properties

        public IBaseAdminAssociationInfo Association { get; private set; }

        public override string Message
        {
            get { return string.Format("{0} association to \"{1}\" is incoherent.", Association.Entity.DataType, Association.Entity.LocalizedName); }
        }
        #endregion
    }
}
