/*
 * Adds a list of event–team association details and a modified flag to the inherited association
 * info. CancelEdit restores both from the base class's edit copy before the base finishes. Clone
 * builds a copy whose detail entries, groups and rounds are cloned rather than shared.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class EventTeamAssociationInfo : BaseAdminAssociationInfo
    {
        private static readonly PropertyChangedEventArgs _detailsPropertyChangedEventArgs = new PropertyChangedEventArgs("Details");

        private ObservableCollection< EventTeamAssociationDetails> _details;
        [DataMember]
        public ObservableCollection<EventTeamAssociationDetails> Details
        {
            get
            {
                return _details;
            }
            set
            {
                if (_details != value)
                {
                    _details = value;
                    RaisePropertyChanged(_detailsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

        private bool _isModified;
        [DataMember]
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                if (_isModified != value)
                {
                    _isModified = value;
                    RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Leaves Details null; Clone uses this constructor and sets the collection itself, while
        /// the entity-and-provider constructor starts with an empty collection.
        /// </summary>
        public EventTeamAssociationInfo()
            : base()
        { }

        public EventTeamAssociationInfo( IAdminLocalized entity, AdminDataProvider provider)
            : base(entity, provider)
        {
            _details = new ObservableCollection<EventTeamAssociationDetails>();            
        }

        public override void CancelEdit()
        {
            EventTeamAssociationInfo copy = EditCopy as EventTeamAssociationInfo;
            if (copy != null)
            {
                // Fields are written directly, so no Details or IsModified notification comes from
                // here, and this instance takes the edit copy's collection object itself, not a
                // copy of it.
                this._details =  copy._details;
                this._isModified = copy._isModified;
            }

            base.CancelEdit();
        }

        public override IBaseAdminAssociationInfo Clone()
        {
            // Entity and provider are assigned as they are, not cloned, so the clone shares them
            // with this instance.
            EventTeamAssociationInfo clone = new EventTeamAssociationInfo { _entity = this._entity, _provider = this._provider };

            ObservableCollection<EventTeamAssociationDetails> details = null;
            // A null Details stays null in the clone rather than becoming an empty collection.
            if ( _details != null)
            {
                details = new ObservableCollection<EventTeamAssociationDetails>();
                foreach (EventTeamAssociationDetails d in _details)
                {
                    EventTeamAssociationDetails detailsClone = new EventTeamAssociationDetails();
                    // Set through the properties, so the Group and Round type checks run again; if
                    // Clone returns something that is not IAdminLocalized, the as-cast yields null
                    // and the property stays empty.
                    if (d.Group != null) { detailsClone.Group = d.Group.Clone() as IAdminLocalized; }
                    if (d.Round != null) { detailsClone.Round = d.Round.Clone() as IAdminLocalized; }
                    details.Add(detailsClone);
                }
            }
            clone._details = details;

            clone._isModified = _isModified;

            return clone;
        }
    }
}
