/*
 * Holds a player's association with a team as a list of dated detail periods plus current-team and
 * modified flags. Setters notify only on change. CancelEdit puts values back from the base edit
 * copy through the setters, so it raises notifications for what changes. The second CancelEdit
 * overload undoes a single detail via its backup, and Clone copies each detail through
 * CreateBackup.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class PlayerTeamAssociationInfo : BaseAdminAssociationInfo
    {
        #region Fields

        private static readonly PropertyChangedEventArgs _detailsPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _isCurrentTeamPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs;

        private ObservableCollection<PlayerTeamAssociationDetails> _details;
        private bool _isCurrentTeam;
        private bool _isModified;
        #endregion

        /// <summary>
        /// Leaves Details null; Details must be set before Clone, which enumerates it.
        /// </summary>
        public PlayerTeamAssociationInfo()
        { }

        /// <summary>
        /// Starts with an empty details collection and not as the current team.
        /// </summary>
        public PlayerTeamAssociationInfo(IAdminLocalized entity, AdminDataProvider provider) : base(entity, provider)
        {
            _details = new ObservableCollection<PlayerTeamAssociationDetails>();
            _isCurrentTeam = false;
        }

        static PlayerTeamAssociationInfo()
        {
            _detailsPropertyChangedEventArgs = new PropertyChangedEventArgs("Details");
            _isCurrentTeamPropertyChangedEventArgs = new PropertyChangedEventArgs("IsCurrentTeam");
            _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
        }

        #region Properties

        [DataMember]
        public ObservableCollection<PlayerTeamAssociationDetails> Details
        {
            get
            {
                return _details;
            }
            set
            {
                // Reference comparison: replacing the collection raises Details, while adding or
                // removing items does not pass through this setter.
                if ( this._details != value )
                {
                    _details = value;
                    this.RaisePropertyChanged(_detailsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsCurrentTeam
        {
            get
            {
                return this._isCurrentTeam;
            }
            set
            {
                if (_isCurrentTeam != value )
                {
                    this._isCurrentTeam = value;
                    this.RaisePropertyChanged(_isCurrentTeamPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsModified
        {
            get
            {
                return this._isModified;
            }
            set
            {
                if (this._isModified != value)
                {
                    this._isModified = value;
                    this.RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Methods
        public override void CancelEdit()
        {
            PlayerTeamAssociationInfo editCopy = this.EditCopy as PlayerTeamAssociationInfo;
            if (editCopy != null)
            {
                // Takes the edit copy's collection instance itself, so both objects share one
                // collection after the cancel.
                this.Details = editCopy.Details;
                this.IsModified = editCopy.IsModified;
                this.IsCurrentTeam = editCopy.IsCurrentTeam;
            }

            base.CancelEdit();
        }

        public void CancelEdit(PlayerTeamAssociationDetails detail)
        {
            // The detail must not be null; it returns to its last CreateBackup snapshot, or stays
            // unchanged if it has none.
            detail.RestoreBackup();
        }

        public override IBaseAdminAssociationInfo Clone()
        {
            // Uses the entity and provider constructor, whose fresh empty collection is replaced
            // below.
            PlayerTeamAssociationInfo clone = new PlayerTeamAssociationInfo(this._entity, this._provider);
            ObservableCollection<PlayerTeamAssociationDetails> detailsCopy = new ObservableCollection<PlayerTeamAssociationDetails>();

            foreach( PlayerTeamAssociationDetails item in this._details )
            {
                // CreateBackup also stores each copy as the original detail's backup, replacing
                // any earlier one. The clone's details and the originals' backups are therefore
                // the same objects, and the copies carry IsModified false.
                PlayerTeamAssociationDetails itemClone = item.CreateBackup();
                detailsCopy.Add(itemClone);
            }

            // Fields are set directly, so the clone raises no notifications while being built.
            clone._details = detailsCopy;
            clone._isCurrentTeam = this.IsCurrentTeam;
            clone._isModified = this.IsModified;

            return clone;
        }
        #endregion
    }
}
