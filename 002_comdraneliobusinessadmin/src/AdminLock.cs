/*
 * Holds a lock state for an admin object: a lock type paired with an AdminUserDate that records
 * the locking user and time. Each setter stores a new value only when it differs from the current
 * one, then calls RaisePropertyChanged with a cached event-args instance, so assigning the same
 * value again sends no notice.
 */
using System;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminLock : BaseAdminPropertyChanged
    {
        private AdminUserDate _userDate;
        private AdminLockType _type;

        /// <summary>
        /// Leaves UserDate null. DataContractSerializer does not run constructors, so this
        /// NotLocked default applies only to objects built in code.
        /// </summary>
        public AdminLock()
            : base()
        {
            //Default value if initiated
            this.Type = AdminLockType.NotLocked;
        }

        /// <summary>
        /// Stamps the lock with DateTime.Now, which is local clock time, not UTC.
        /// </summary>
        public AdminLock(AdminLockType type, AdminUserContactable lockUser)
            : this(type, lockUser, DateTime.Now)
        {
        }

        public AdminLock(AdminLockType type, AdminUserContactable lockUser, DateTime date)
        {
            this.Type = type;
            this.UserDate = new AdminUserDate(lockUser, date);
        }

        [DataMember]
        public AdminUserDate UserDate
        {
            get { return _userDate; }
            set
            {
                if (_userDate != value)
                {
                    _userDate = value;

                    RaisePropertyChanged(_userDatePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLockType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;

                    RaisePropertyChanged(_typePropertyChangedEventArgs);
                }
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _userDatePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("UserDate");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _typePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Type");
    }
}
