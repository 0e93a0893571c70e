/*
 * Data-contract record of which user did something and when. The user is mandatory and the date
 * defaults to the current local time. Both values go through setters that raise change
 * notifications only on an actual change.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminUserDate : BaseAdminPropertyChanged
    {
        #region Fields

        private AdminUserContactable _user;

        private DateTime _date;

        private static readonly PropertyChangedEventArgs _userPropertyChangedEventArgs = new PropertyChangedEventArgs("User");
        private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");

        #endregion

        #region Constructor

        /// <summary>
        /// DateTime.Now gives the local clock time with Kind Local, not UTC.
        /// </summary>
        public AdminUserDate(AdminUserContactable user) : this(user, DateTime.Now)
        {
        }

        public AdminUserDate(AdminUserContactable user, DateTime date)
        {
            User = user;
            Date = date;
        }

        #endregion

        #region Public Properties

        [DataMember]
        public AdminUserContactable User
        {
            get { return _user; }
            set 
            {
                // Null throws, and this also happens during construction.
                if (value == null)
                {
                    throw new ArgumentNullException("User");
                }
                else if (_user != value)
                {
                    _user = value;
                    RaisePropertyChanged(_userPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set 
            {
                // DateTime inequality compares ticks only, so a value with the same ticks but a
                // different Kind raises no notification.
                if (_date != value)
                {
                    _date = value;
                    RaisePropertyChanged(_datePropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
