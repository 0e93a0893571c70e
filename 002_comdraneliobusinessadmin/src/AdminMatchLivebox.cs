/*
 * Describes a match as shown in a livebox: its sport, event, date, display order, livebox type,
 * picture and coverage level. Each property raises a change notification only when its value
 * really changes. A new instance starts with LiveboxOrder 1000 and everything else at its default.
 * IsgCoverageType is not stored; IsgCoverageTypeHelper works it out from IsgCoverage on every
 * read.
 */
using System;
using System.Runtime.Serialization;
using com.dranelio.enums;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMatchLivebox : AdminMatchSearchable
    {
        #region Constructors
        public AdminMatchLivebox(AdminLanguage language, AdminUserDate modificationInfo)
            : base(language, modificationInfo)
        {
            // The value is set in the constructor rather than at the field. An instance built by
            // the DataContract serializer skips constructors, so it takes the value from the data,
            // or 0 if that member is absent.
            _liveboxOrder = 1000;
        }
        #endregion

        #region Properties
        private String _originalNetsportName;
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");

        [DataMember]
        public String OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                // Strings compare by value, so assigning equal text raises no event.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        private int _liveboxOrder;
        private static readonly PropertyChangedEventArgs _liveboxOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxOrder");

        [DataMember]
        public int LiveboxOrder
        {
            get { return _liveboxOrder; }
            set
            {
                if (_liveboxOrder != value)
                {
                    _liveboxOrder = value;
                    RaisePropertyChanged(_liveboxOrderPropertyChangedEventArgs);
                }
            }
        }

        private AdminSportEntity _sport;
        private static readonly PropertyChangedEventArgs _sportPropertyChangedEventArgs = new PropertyChangedEventArgs("Sport");
        private AdminEventEntity _event;
        private static readonly PropertyChangedEventArgs _eventPropertyChangedEventArgs = new PropertyChangedEventArgs("Event");

        [DataMember]
        public AdminSportEntity Sport
        {
            get { return _sport; }
            set
            {
                // Sport and Event are compared by reference, so a different object carrying the
                // same sport or event still raises a change.
                if (_sport != value)
                {
                    _sport = value;
                    RaisePropertyChanged(_sportPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminEventEntity Event
        {
            get { return _event; }
            set
            {
                if (_event != value)
                {
                    _event = value;
                    RaisePropertyChanged(_eventPropertyChangedEventArgs);
                }
            }
        }
        private DateTime _date;
        private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime inequality compares ticks only. Two dates with equal ticks but a
                // different Kind count as equal and raise nothing.
                if (_date != value)
                {
                    _date = value;
                    RaisePropertyChanged(_datePropertyChangedEventArgs);
                }
            }
        }

        private Boolean _isModified;
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

        /// <summary>
        /// IsModified is only stored here. Nothing in this class sets it when other properties
        /// change, so callers must set it themselves.
        /// </summary>
        [DataMember]
        public Boolean IsModified
        {
            get { return _isModified; }
            set
            {
                if (_isModified != value)
                {
                    _isModified = value;
                    RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }

        private LiveboxType _liveboxType;
        private static readonly PropertyChangedEventArgs _liveboxTypePropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxType");

        [DataMember]
        public LiveboxType LiveboxType
        {
            get { return _liveboxType; }
            set
            {
                if (_liveboxType != value)
                {
                    _liveboxType = value;
                    RaisePropertyChanged(_liveboxTypePropertyChangedEventArgs);
                }
            }
        }

        private AdminPictureThumbnail _picture;
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");

        [DataMember]
        public AdminPictureThumbnail Picture
        {
            get { return _picture; }
            set
            {
                if (_picture != value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Null is a valid stored value and is passed unchanged to the helper when IsgCoverageType
        /// is read.
        /// </summary>
        private int? _isgCoverage;
        private static readonly PropertyChangedEventArgs _isgCoveragePropertyChangedEventArgs = new PropertyChangedEventArgs("IsgCoverage");

        [DataMember]
        public int? IsgCoverage
        {
            get { return _isgCoverage; }
            set
            {
                if (_isgCoverage != value)
                {
                    _isgCoverage = value;
                    RaisePropertyChanged(_isgCoveragePropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// This value is computed on each read and has no DataMember, so it is not serialized.
        /// Setting IsgCoverage raises only "IsgCoverage", so a binding to IsgCoverageType is not
        /// told to refresh.
        /// </summary>
        public IsgCoverageType IsgCoverageType
        {
            get
            {
                return IsgCoverageTypeHelper.GetIsgCoverageType(_isgCoverage);
            }
        }
        #endregion
    }
}
