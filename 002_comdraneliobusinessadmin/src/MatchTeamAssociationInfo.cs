/*
 * Holds the sequence and tactics text of a team's association with a match. Setters store and
 * notify only on a real change, using args cached by the static constructor. CancelEdit restores
 * both fields from the base edit copy, and Clone copies the fields along with entity and provider.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class MatchTeamAssociationInfo : BaseAdminAssociationInfo
    {
        #region Fields
        private static readonly PropertyChangedEventArgs _sequencePropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _tacticsPropertyChangedEventArgs;
        private int _sequence;
        /// <summary>
        /// This field initializer runs for both constructors, so Tactics starts as an empty string
        /// rather than null.
        /// </summary>
        private string _tactics = string.Empty;
        #endregion

        public MatchTeamAssociationInfo()
        {}

        public MatchTeamAssociationInfo(IAdminLocalized entity, AdminDataProvider provider) : base(entity, provider)
        {}

        static MatchTeamAssociationInfo()
        {
            _sequencePropertyChangedEventArgs = new PropertyChangedEventArgs("Sequence");
            _tacticsPropertyChangedEventArgs = new PropertyChangedEventArgs("Tactics");
        }

        #region Properties

        [DataMember]
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                if (this._sequence != value)
                {
                    this._sequence = value;
                    this.RaisePropertyChanged(MatchTeamAssociationInfo._sequencePropertyChangedEventArgs );
                }
            }
        }

        [DataMember]
        public string Tactics
        {
            get
            {
                return this._tactics;
            }
            set
            {
                // Compares contents, so setting null over the empty default counts as a change and
                // raises Tactics.
                if (this._tactics != value)
                {
                    this._tactics = value;
                    this.RaisePropertyChanged(MatchTeamAssociationInfo._tacticsPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Methods

        public override void CancelEdit()
        {
            MatchTeamAssociationInfo editCopy = this.EditCopy as MatchTeamAssociationInfo;
            if (editCopy != null)
            {
                // Direct field writes, so no Sequence or Tactics notifications are raised on
                // cancel.
                this._sequence = editCopy._sequence;
                this._tactics = editCopy._tactics;
            }
            base.CancelEdit();
        }

        public override IBaseAdminAssociationInfo Clone()
        {
            // Skips the constructor's entity and provider path and sets the base fields directly;
            // the tactics string is shared, which is harmless because strings are immutable.
            return new MatchTeamAssociationInfo { _entity = this._entity, _provider = this._provider, _sequence = this._sequence, _tactics = this._tactics };
        }
        #endregion
    }
}
