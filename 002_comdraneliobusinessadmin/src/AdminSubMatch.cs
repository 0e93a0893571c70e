/*
 * Describes a sub-match as a data contract. It holds an optional netsport id and an optional
 * external id, the id of the containing match, an optional containing sub-match id, localized
 * event, round, group, gender, discipline and venue values, an order, an optional date and a name.
 * Every public property is a DataMember, and each setter raises PropertyChanged through the base
 * class only when the value changes. ToString reports only the identifying ids.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminSubMatch : BaseAdminPropertyChanged
    {
        
        /// <summary>
        /// The event args are static and created once, so all instances share them and setters
        /// allocate nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
        private int? _netsportId;

        
        private static readonly PropertyChangedEventArgs _externalIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExternalId");
        private int? _externalId;

        
        private static readonly PropertyChangedEventArgs _containerMatchIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ContainerMatchId");
        /// <summary>
        /// ContainerMatchId is a plain int and reads 0 until set. ContainerSubMatchId is nullable
        /// and reads null until set.
        /// </summary>
        private int _containerMatchId;

        
        private static readonly PropertyChangedEventArgs _containerSubMatchIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ContainerSubMatchId");
        private int? _containerSubMatchId;

        
        private static readonly PropertyChangedEventArgs _eventPropertyChangedEventArgs = new PropertyChangedEventArgs("Event");
        private IAdminLocalized _event;

        
        private static readonly PropertyChangedEventArgs _roundPropertyChangedEventArgs = new PropertyChangedEventArgs("Round");
        private IAdminLocalized _round;

        
        private static readonly PropertyChangedEventArgs _groupPropertyChangedEventArgs = new PropertyChangedEventArgs("Group");
        private IAdminLocalized _group;

        
        private static readonly PropertyChangedEventArgs _genderPropertyChangedEventArgs = new PropertyChangedEventArgs("Gender");
        private IAdminLocalized _gender;

        
        private static readonly PropertyChangedEventArgs _disciplinePropertyChangedEventArgs = new PropertyChangedEventArgs("Discipline");
        private IAdminLocalized _discipline;

        
        private static readonly PropertyChangedEventArgs _venuePropertyChangedEventArgs = new PropertyChangedEventArgs("Venue");
        private IAdminLocalized _venue;

        
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
        /// <summary>
        /// The explicit 0 equals the default value of an int.
        /// </summary>
        private int _order = 0;

        
        private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");
        /// <summary>
        /// DateTime? comparison is lifted: a null and a date differ, and two dates compare by ticks
        /// only, so changing just the Kind raises nothing.
        /// </summary>
        private DateTime? _date;

        
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private string _name;

        [DataMember]
        public int? NetsportId
        {
            get { return _netsportId; }
            // Lifted != on int? means that setting null over null, or the same number again,
            // raises no notification.
            set { if (_netsportId != value) { _netsportId = value; RaisePropertyChanged(_netsportIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int? ExternalId
        {
            get { return _externalId; }
            set { if (_externalId != value) { _externalId = value; RaisePropertyChanged(_externalIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int ContainerMatchId
        {
            get { return _containerMatchId; }
            set { if (_containerMatchId != value) { _containerMatchId = value; RaisePropertyChanged(_containerMatchIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public int? ContainerSubMatchId
        {
            get { return _containerSubMatchId; }
            set { if (_containerSubMatchId != value) { _containerSubMatchId = value; RaisePropertyChanged(_containerSubMatchIdPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Event
        {
            get { return _event; }
            // IAdminLocalized is an interface, so != compares references, and a distinct but equal
            // localized object still raises a notification.
            set { if (_event != value) { _event = value; RaisePropertyChanged(_eventPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Round
        {
            get { return _round; }
            set { if (_round != value) { _round = value; RaisePropertyChanged(_roundPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Group
        {
            get { return _group; }
            set { if (_group != value) { _group = value; RaisePropertyChanged(_groupPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Gender
        {
            get { return _gender; }
            set { if (_gender != value) { _gender = value; RaisePropertyChanged(_genderPropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Discipline
        {
            get { return _discipline; }
            set { if (_discipline != value) { _discipline = value; RaisePropertyChanged(_disciplinePropertyChangedEventArgs); } }
        }

        [DataMember]
        public IAdminLocalized Venue
        {
            get { return _venue; }
            set { if (_venue != value) { _venue = value; RaisePropertyChanged(_venuePropertyChangedEventArgs); } }
        }

        [DataMember]
        public int Order
        {
            get { return _order; }
            // Order is a plain int, so two sub-matches left unset both hold 0.
            set { if (_order != value) { _order = value; RaisePropertyChanged(_orderPropertyChangedEventArgs); } }
        }

        [DataMember]
        public DateTime? Date
        {
            get { return _date; }
            set { if (_date != value) { _date = value; RaisePropertyChanged(_datePropertyChangedEventArgs); } }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            // String != compares text, so assigning equal text from a different instance raises
            // nothing.
            set { if (_name != value) { _name = value; RaisePropertyChanged(_namePropertyChangedEventArgs); } }
        }

        /// <summary>
        /// string.Concat prints a null nullable id as empty text. NetsportId null, ContainerMatchId
        /// 5 and ExternalId 12 give "NetsportId:  ContainerMatchId: 5 ExternalId: 12".
        /// </summary>
        public override string ToString()
        {
            return string.Concat("NetsportId: ", _netsportId, " ContainerMatchId: ", _containerMatchId, " ExternalId: ", _externalId);
        }
    }
}
