/*
 * Carries one row that ties a match, a group and a group person to the group's ordering,
 * description codes and gap figures, exposed to WCF as a data contract with thirteen [DataMember]
 * properties. Every setter follows the same pattern: it compares the incoming value with its
 * backing field and, only when they differ, stores it and calls the inherited RaisePropertyChanged
 * with a cached static PropertyChangedEventArgs for that property. The cached args are created
 * once for the type and shared by all instances. ToString gives a short label for debugging.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Represents a group of a match and its time gap
    /// Meant to be consumed from WCF Service.
    /// </summary> 
    [DataContract]
    public class AdminGroupTimeGap : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Creates a new instance of the <see cref="AdminGroupTimeGap"/>.
        /// </summary>
        public AdminGroupTimeGap()
        {            
            
        }


        /// <summary>
        /// Defaults to 0 until it is assigned or deserialized.
        /// </summary>
        private int _matchId;
        /// <summary>
        /// With the attribute on the property, the data contract serializer reads and writes
        /// through the getter and setter, so deserialized values also pass the equality check
        /// below.
        /// </summary>
        [DataMember]
        public int MatchId
        {
            get
            {
                return _matchId;
            }
            set
            {
                // Assigning the value already held does nothing, so listeners hear only about real
                // changes and binding the same value again triggers no refresh.
                if (_matchId != value)
                {
                    _matchId = value;
                    // Passes the shared args named "MatchId". That string must match the property
                    // name exactly, or name-based listeners such as data binding will not pick up
                    // the change.
                    RaisePropertyChanged(_matchIdPropertyChangedEventArgs);
                }
            }
        }
        private int _groupId;
        [DataMember]
        public int GroupId
        {
            get
            {
                return _groupId;
            }
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged(_groupIdPropertyChangedEventArgs);
                }
            }
        }
        private int _groupPersonId;
        [DataMember]
        public int GroupPersonId
        {
            get
            {
                return _groupPersonId;
            }
            set
            {
                if (_groupPersonId != value)
                {
                    _groupPersonId = value;
                    RaisePropertyChanged(_groupPersonIdPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Nullable, so a row may have no player. The lifted != below treats null and null as equal
        /// but null and 5 as different, so both first setting and clearing the id notify.
        /// </summary>
        private int? _playerId;
        [DataMember]
        public int? PlayerId
        {
            get
            {
                return _playerId;
            }
            set
            {
                if (_playerId != value)
                {
                    _playerId = value;
                    RaisePropertyChanged(_playerIdPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Nullable like PlayerId, with the same lifted comparison, so going from null to a team
        /// id, or back again, raises a notification.
        /// </summary>
        private int? _teamId;
        [DataMember]
        public int? TeamId
        {
            get
            {
                return _teamId;
            }
            set
            {
                if (_teamId != value)
                {
                    _teamId = value;
                    RaisePropertyChanged(_teamIdPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// ToString reports this value under the label Position.
        /// </summary>
        private int _groupSort;
        [DataMember]
        public int GroupSort
        {
            get
            {
                return _groupSort;
            }
            set
            {
                if (_groupSort != value)
                {
                    _groupSort = value;
                    RaisePropertyChanged(_groupSortPropertyChangedEventArgs);
                }
            }
        }
        private int _groupDescriptionCode;
        [DataMember]
        public int GroupDescriptionCode
        {
            get
            {
                return _groupDescriptionCode;
            }
            set
            {
                if (_groupDescriptionCode != value)
                {
                    _groupDescriptionCode = value;
                    RaisePropertyChanged(_groupDescriptionCodePropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Null and 0 are distinct here: changing GroupSize from null to 0 stores the value and
        /// notifies, while setting 0 over 0 does nothing.
        /// </summary>
        private int? _groupSize;
        [DataMember]
        public int? GroupSize
        {
            get
            {
                return _groupSize;
            }
            set
            {
                if (_groupSize != value)
                {
                    _groupSize = value;
                    RaisePropertyChanged(_groupSizePropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Deficit, MaxLead and StartAttackAfterKm are all nullable, so null means no figure was
        /// given, and any move between null and a number counts as a change.
        /// </summary>
        private int? _deficit;
        [DataMember]
        public int? Deficit
        {
            get
            {
                return _deficit;
            }
            set
            {
                if (_deficit != value)
                {
                    _deficit = value;
                    RaisePropertyChanged(_deficitPropertyChangedEventArgs);
                }
            }
        }
        private int? _maxLead;
        [DataMember]
        public int? MaxLead
        {
            get
            {
                return _maxLead;
            }
            set
            {
                if (_maxLead != value)
                {
                    _maxLead = value;
                    RaisePropertyChanged(_maxLeadPropertyChangedEventArgs);
                }
            }
        }
        private int? _startAttackAfterKm;
        [DataMember]
        public int? StartAttackAfterKm
        {
            get
            {
                return _startAttackAfterKm;
            }
            set
            {
                if (_startAttackAfterKm != value)
                {
                    _startAttackAfterKm = value;
                    RaisePropertyChanged(_startAttackAfterKmPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// GroupPersonSort and GroupPersonDescriptionCode parallel GroupSort and
        /// GroupDescriptionCode, but they are separate values with their own notifications.
        /// </summary>
        private int _groupPersonSort;
        [DataMember]
        public int GroupPersonSort
        {
            get
            {
                return _groupPersonSort;
            }
            set
            {
                if (_groupPersonSort != value)
                {
                    _groupPersonSort = value;
                    RaisePropertyChanged(_groupPersonSortPropertyChangedEventArgs);
                }
            }
        }
        private int _groupPersonDescriptionCode;
        [DataMember]
        public int GroupPersonDescriptionCode
        {
            get
            {
                return _groupPersonDescriptionCode;
            }
            set
            {
                if (_groupPersonDescriptionCode != value)
                {
                    _groupPersonDescriptionCode = value;
                    RaisePropertyChanged(_groupPersonDescriptionCodePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// One cached args object per property, built once when the type is initialized. A new
        /// property needs its own entry here with the exact property name, or its notifications
        /// will name the wrong property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _matchIdPropertyChangedEventArgs = new PropertyChangedEventArgs("MatchId");
        private static readonly PropertyChangedEventArgs _groupIdPropertyChangedEventArgs = new PropertyChangedEventArgs("GroupId");
        private static readonly PropertyChangedEventArgs _groupPersonIdPropertyChangedEventArgs = new PropertyChangedEventArgs("GroupPersonId");
        private static readonly PropertyChangedEventArgs _playerIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PlayerId");
        private static readonly PropertyChangedEventArgs _teamIdPropertyChangedEventArgs = new PropertyChangedEventArgs("TeamId");
        private static readonly PropertyChangedEventArgs _groupSortPropertyChangedEventArgs = new PropertyChangedEventArgs("GroupSort");
        private static readonly PropertyChangedEventArgs _groupDescriptionCodePropertyChangedEventArgs = new PropertyChangedEventArgs("GroupDescriptionCode");
        private static readonly PropertyChangedEventArgs _groupSizePropertyChangedEventArgs = new PropertyChangedEventArgs("GroupSize");
        private static readonly PropertyChangedEventArgs _deficitPropertyChangedEventArgs = new PropertyChangedEventArgs("Deficit");
        private static readonly PropertyChangedEventArgs _maxLeadPropertyChangedEventArgs = new PropertyChangedEventArgs("MaxLead");
        private static readonly PropertyChangedEventArgs _startAttackAfterKmPropertyChangedEventArgs = new PropertyChangedEventArgs("StartAttackAfterKm");
        private static readonly PropertyChangedEventArgs _groupPersonSortPropertyChangedEventArgs = new PropertyChangedEventArgs("GroupPersonSort");
        private static readonly PropertyChangedEventArgs _groupPersonDescriptionCodePropertyChangedEventArgs = new PropertyChangedEventArgs("GroupPersonDescriptionCode");

        public override string ToString()
        {
            // A null PlayerId concatenates as an empty string: MatchId 7, GroupSort 2 and PlayerId
            // null give "MatchId: 7 Position: 2 Player: ".
            return "MatchId: " + _matchId + " Position: " + _groupSort + " Player: " + _playerId;
        }
    }
}
