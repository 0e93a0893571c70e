/*
 * Extends the entity priority with story data: the linked object, story id, order and story dates,
 * localized family, sport, recurring event, event, competition and topic, and a modified flag.
 * Each of these raises change notifications through the same compare-then-notify setter pattern as
 * the base. Instances sort by the inherited Order, but only against priorities of the same
 * partner, and comparing across partners throws, so any sort over them must group by AdminPartner
 * first. IsPassthrough differs from the rest: it is serialized through its field rather than its
 * property and raises no notification.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using AdminPartner = com.dranelio.business.admin.AdminPartner;


namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPublicationPriority : AdminEntityPriority, IComparable<AdminPublicationPriority>, IComparable
    {
        private DateTime _orderDate;
        private IAdminLocalized _linkedObject;
        private int _netsportStoryId;
        private IAdminLocalized _family;
        private IAdminLocalized _sport;
        private IAdminLocalized _recurringEvent;
        private IAdminLocalized _event;
        private IAdminLocalized _competition;
        private IAdminLocalized _topic;
        private bool _isModified;
        private DateTime _storyDate;
        /// <summary>
        /// DataMember on the private field makes the serializer read and write _isPassthrough
        /// directly, so the flag travels even though the IsPassthrough property itself is not a
        /// data member.
        /// </summary>
        [DataMember]
        private bool _isPassthrough;

        [DataMember]
        public DateTime OrderDate
        {
            get { return _orderDate; }
            set
            {
                if (_orderDate != value)
                {
                    _orderDate = value;
                    RaisePropertyChanged(_orderDatePropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized LinkedObject
        {
            get { return _linkedObject; }
            set
            {
                // IAdminLocalized is an interface, so this inequality compares references.
                // Assigning a different object with the same content still counts as a change and
                // raises LinkedObject.
                if (_linkedObject != value)
                {
                    _linkedObject = value;
                    RaisePropertyChanged(_linkedObjectPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public int NetsportStoryId
        {
            get { return _netsportStoryId; }
            set
            {
                if (_netsportStoryId != value)
                {
                    _netsportStoryId = value;
                    RaisePropertyChanged(_netsportStoryIdPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized Family
        {
            get { return _family; }
            set
            {
                if (_family != value)
                {
                    _family = value;
                    RaisePropertyChanged(_familyPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized Sport
        {
            get { return _sport; }
            set
            {
                if (_sport != value)
                {
                    _sport = value;
                    RaisePropertyChanged(_sportPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized RecurringEvent
        {
            get { return _recurringEvent; }
            set
            {
                if (_recurringEvent != value)
                {
                    _recurringEvent = value;
                    RaisePropertyChanged(_recurringEventPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized Event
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
        [DataMember]
        public IAdminLocalized Competition
        {
            get { return _competition; }
            set
            {
                if (_competition != value)
                {
                    _competition = value;
                    RaisePropertyChanged(_competitionPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public IAdminLocalized Topic
        {
            get { return _topic; }
            set
            {
                if (_topic != value)
                {
                    _topic = value;
                    RaisePropertyChanged(_topicPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public bool IsModified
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
        [DataMember]
        public DateTime StoryDate
        {
            get { return _storyDate; }
            set
            {
                if (_storyDate != value)
                {
                    _storyDate = value;
                    RaisePropertyChanged(_storyDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter stores the value unconditionally and raises no
        /// PropertyChanged, so bound listeners see no passthrough changes.
        /// </summary>
        public bool IsPassthrough
        {
            get { return _isPassthrough; }
            set { _isPassthrough = value; }
        }

        /// <summary>
        /// Order is validated by the base constructor, so a negative order throws here too; every
        /// other field keeps its default.
        /// </summary>
        public AdminPublicationPriority(int order) : base(order)
        {
        }

        /// <summary>
        /// AdminPublicationPriorityModification.ToString embeds this text, for example
        /// "NetsportStoryId : 42 OrderDate: " followed by the culture-formatted date.
        /// </summary>
        public override string ToString()
        {
            return "NetsportStoryId : " + _netsportStoryId + " OrderDate: " + _orderDate;
        }

        /// <summary>
        /// Non-generic entry point for IComparable users. A null argument throws
        /// ArgumentNullException, another type throws ArgumentException, and a matching instance
        /// goes to the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            AdminPublicationPriority priority = obj as AdminPublicationPriority;
            if (priority != null)
                return CompareTo(priority);
            else
                throw new ArgumentException(string.Format("Trying to Compare an AdminPublicationPriority with an instance of type {0}. Which is not supported.", obj.GetType()));
        }

        /// <summary>
        /// Ordering exists only within one partner: AdminPartner.Equals decides whether both share
        /// a partner, then the Order values compare, e.g. Order 2 against Order 5 gives a negative
        /// result and equal orders give 0. This instance's AdminPartner and other must both be
        /// non-null, because Equals is called on the partner and other.AdminPartner is read.
        /// Different partners throw ArgumentException, so a sort over mixed partners throws.
        /// </summary>
        public int CompareTo(AdminPublicationPriority other)
        {
            if (AdminPartner.Equals(other.AdminPartner))
            {
                return Order.CompareTo(other.Order);
            }
            throw new ArgumentException("Trying to compare an AdminPublicationPriority with another AdminPublicationPriority which has another Partner.");
        }

        /// <summary>
        /// Cached event args for this class's properties, reused the same way as in the base class.
        /// IsPassthrough has none because its setter never notifies.
        /// </summary>
        private static readonly PropertyChangedEventArgs _orderDatePropertyChangedEventArgs = new PropertyChangedEventArgs("OrderDate");
        private static readonly PropertyChangedEventArgs _linkedObjectPropertyChangedEventArgs = new PropertyChangedEventArgs("LinkedObject");
        private static readonly PropertyChangedEventArgs _netsportStoryIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportStoryId");
        private static readonly PropertyChangedEventArgs _familyPropertyChangedEventArgs = new PropertyChangedEventArgs("Family");
        private static readonly PropertyChangedEventArgs _sportPropertyChangedEventArgs = new PropertyChangedEventArgs("Sport");
        private static readonly PropertyChangedEventArgs _recurringEventPropertyChangedEventArgs = new PropertyChangedEventArgs("RecurringEvent");
        private static readonly PropertyChangedEventArgs _eventPropertyChangedEventArgs = new PropertyChangedEventArgs("Event");
        private static readonly PropertyChangedEventArgs _competitionPropertyChangedEventArgs = new PropertyChangedEventArgs("Competition");
        private static readonly PropertyChangedEventArgs _topicPropertyChangedEventArgs = new PropertyChangedEventArgs("Topic");
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
        private static readonly PropertyChangedEventArgs _storyDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StoryDate");
    }
}
