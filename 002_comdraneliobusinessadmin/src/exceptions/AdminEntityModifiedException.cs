/*
 * Exception carrying who last modified an entity and when; Message is formatted on each read
 * instead of being passed to the base constructor.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class AdminEntityModifiedException : Exception
    {
        #region Constructors

        public AdminEntityModifiedException(AdminUserDate modificationInfo)
            : base()
        {
            ModificationInfo = modificationInfo;
        }
        #endregion

        #region Properties

        public AdminUserDate ModificationInfo { get; set; }

        public override string Message
        {
            // A null ModificationInfo or User makes reading Message throw NullReferenceException.
            get { return string.Format("The entity was modified by {0} (modification date: {1}) since you loaded it.", ModificationInfo.User.InternalName, ModificationInfo.Date); }
        }
        #endregion
    }
}
