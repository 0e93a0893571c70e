/*
 * Exception with no data whose Message always reads "The menu is not locked."; string.Format with
 * no arguments returns the text unchanged.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class AdminMenuNotLockedException : Exception
    {
        #region Constructors

        public AdminMenuNotLockedException()
            : base()
        {
        }
        #endregion

        #region Properties

        public override string Message
        {
            get { return string.Format("The menu is not locked."); }
        }
        #endregion
    }
}
