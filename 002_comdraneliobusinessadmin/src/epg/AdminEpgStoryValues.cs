/*
 * Holds the category, competition and event names and ids attached to an epg story as a data
 * contract that notifies listeners of changes. Each setter compares the incoming value with its
 * field and, only when they differ, stores it and passes a cached event-args instance to
 * RaisePropertyChanged from the base class. The constructors assign fields directly, so building
 * an object raises no notifications.
 */
#region Using directives

using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.epg
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, here the six public
    /// properties, so the static event-args fields are not part of the contract.
    /// </summary>
    [DataContract]
    public class AdminEpgStoryValues : BaseAdminPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Leaves the three names null and the three ids 0.
        /// </summary>
        public AdminEpgStoryValues()
        {
        }

        /// <summary>
        /// Arguments are names first and ids second: new AdminEpgStoryValues("A", "B", "C", 1, 2,
        /// 3) gives Category A with CategoryId 1, Competition B with 2 and Evt C with 3.
        /// </summary>
        public AdminEpgStoryValues(string category, string competition, string evt,int categoryId, int competitionId, int eventiD)
        {
            _category = category;
            _categoryId = categoryId;
            _competition = competition;
            _competitionId = competitionId;
            _event = evt;
            _eventId = eventiD;
        }
        #endregion

        #region Properties

        private string _category;

        /// <summary>
        /// One static instance serves every object, so notifications allocate nothing; its name
        /// string must match the property name for bindings to react.
        /// </summary>
        private static readonly PropertyChangedEventArgs _categoryPropertyChangedEventArgs = new PropertyChangedEventArgs("Category");
        [DataMember]
        public string Category
        {
            get { return _category; }
            set
            {
                // String != compares contents, so assigning an equal string, or null over null,
                // raises no notification.
                if (_category != value)
                {
                    _category = value;
                    RaisePropertyChanged(_categoryPropertyChangedEventArgs);
                }
            }
        }

        private int _categoryId;

        private static readonly PropertyChangedEventArgs _categoryIdPropertyChangedEventArgs = new PropertyChangedEventArgs("CategoryId");

  

        [DataMember]
        public int CategoryId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId != value)
                {
                    _categoryId = value;
                    RaisePropertyChanged(_categoryIdPropertyChangedEventArgs);
                }
            }
        }

        private string _competition;

        private static readonly PropertyChangedEventArgs _competitionPropertyChangedEventArgs = new PropertyChangedEventArgs("Competition");
        [DataMember]
        public string Competition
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

        private int _competitionId;

        private static readonly PropertyChangedEventArgs _competitionIdPropertyChangedEventArgs = new PropertyChangedEventArgs("CompetitionId");
        [DataMember]
        public int CompetitionId
        {
            get { return _competitionId; }
            set
            {
                if (_competitionId != value)
                {
                    _competitionId = value;
                    RaisePropertyChanged(_competitionIdPropertyChangedEventArgs);
                }
            }
        }

        private string _event;

        /// <summary>
        /// The notified name is Evt, the property name, not the field name _event.
        /// </summary>
        private static readonly PropertyChangedEventArgs _eventPropertyChangedEventArgs = new PropertyChangedEventArgs("Evt");
        [DataMember]
        public string Evt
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

        private int _eventId;

        private static readonly PropertyChangedEventArgs _eventPropertyIdChangedEventArgs = new PropertyChangedEventArgs("EventId");
        [DataMember]
        public int EventId
        {
            get { return _eventId; }
            set
            {
                if (_eventId != value)
                {
                    _eventId = value;
                    RaisePropertyChanged(_eventPropertyIdChangedEventArgs);
                }
            }
        }
        #endregion
    }
}
