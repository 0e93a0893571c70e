/*
 * Carries a match's status code with a status minute and a total minute, all nullable, as a WCF
 * data contract. Each setter stores a new value and calls the inherited RaisePropertyChanged with
 * a cached static args object only when the value differs. ToString reports just the status.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace com.dranelio.business.admin
{
    /// <summary>
    /// Represents the basic attributes that define any Match owned by the application.
    /// Meant to be consumed from WCF Service.
    /// </summary>    
    [DataContract]
    public class AdminMatchResultProperties : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AdminMatchResultProperties()
        {
           
        }

        /// <summary>
        /// Status of a match 
        /// </summary> 
        private int? _status;
        [DataMember]
        public int? Status
        {
            get
            {
                return _status;
            }
            set
            {
                // Lifted comparison on int?: null and null are equal, null and 0 differ, so moving
                // from no status to status 0 stores the value and notifies.
                if (_status != value)
                {
                    _status = value;
                    RaisePropertyChanged(_statusPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// match Status minute
        /// </summary>
        private Nullable<int> _statusMinute;
        [DataMember]
        public Nullable<int> StatusMinute
        {
            get
            {
                return _statusMinute;
            }
            set
            {
                // The same rule holds for the minutes: assigning the current value, including null
                // over null, raises nothing.
                if (_statusMinute != value)
                {
                    _statusMinute = value;
                    RaisePropertyChanged(_statusMinutePropertyChangedEventArgs);
                }
            }
        }

        private Nullable<int> _totalMinute;
        [DataMember]
        public Nullable<int> TotalMinute
        {
            get
            {
                return _totalMinute;
            }
            set
            {
                if (_totalMinute != value)
                {
                    _totalMinute = value;
                    RaisePropertyChanged(_totalMinutePropertyChangedEventArgs);
                }
            }
        }

        #region static members
        /// <summary>
        /// Shared across all instances; each name string must equal its property's name for
        /// listeners to match it.
        /// </summary>
        private static readonly PropertyChangedEventArgs _statusPropertyChangedEventArgs = new PropertyChangedEventArgs("Status");
        private static readonly PropertyChangedEventArgs _statusMinutePropertyChangedEventArgs = new PropertyChangedEventArgs("StatusMinute");
        private static readonly PropertyChangedEventArgs _totalMinutePropertyChangedEventArgs = new PropertyChangedEventArgs("TotalMinute");
        #endregion

        #region Utility members
        public override string ToString()
        {
            // A null status concatenates as an empty string, giving "Status: ".
            return "Status: " + _status;
        }
        #endregion
    }
}
