/*
 * Exception carrying the lock that blocked an operation; Message is built on each read from the
 * lock's user, date and type.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class AdminEntityLockedException : Exception
    {
        #region Constructors

        public AdminEntityLockedException(AdminLock lockInfo)
            : base()
        {
            LockInfo = lockInfo;
        }
        #endregion

        #region Properties

        public AdminLock LockInfo { get; set; }

        public override string Message
        {
            // Reads through UserDate and User, so a null in that chain throws
            // NullReferenceException when Message is read.
            get { return string.Format("The entity is currently locked by {0} (lock date: {1}, lock type: {2})", LockInfo.UserDate.User.InternalName, LockInfo.UserDate.Date, LockInfo.Type); }
        }
        #endregion
    }
}
