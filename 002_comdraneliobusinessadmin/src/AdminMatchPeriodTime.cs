/*
 * Holds the start and end of a match period as two DateTime values in a WCF data contract. A
 * setter calls the inherited RaisePropertyChanged with a cached static args object only when the
 * assigned time differs from the stored one.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Management of period
    /// Meant to be consumed from WCF Service.
    /// </summary>    
    [DataContract]
    public class AdminMatchPeriodTime : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Starts at DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _startTime;
        [DataMember]
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs just in Kind
                // counts as unchanged and is neither stored nor notified.
                if (_startTime != value)
                {
                    _startTime = value;
                    RaisePropertyChanged(_startTimePropertyChangedEventArgs);
                }
            }
        }

        private DateTime _endTime;
        [DataMember]
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    RaisePropertyChanged(_endTimePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Shared by all instances; each name string matches its property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _startTimePropertyChangedEventArgs = new PropertyChangedEventArgs("StartTime");
        private static readonly PropertyChangedEventArgs _endTimePropertyChangedEventArgs = new PropertyChangedEventArgs("EndTime");

    
    
    }
}
