/*
 * Describes one period of a player's membership in a team: position, whether it is the current
 * team, entry and exit dates, and a modified flag. Each setter raises a notification only on
 * change. CreateBackup snapshots the first four values into a new instance held in _backup.
 * RestoreBackup writes them back through the setters and drops the snapshot;
 * PlayerTeamAssociationInfo.CancelEdit(detail) relies on it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class PlayerTeamAssociationDetails : BaseAdminPropertyChanged
    {
        #region fields

        private static readonly PropertyChangedEventArgs _positionPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _isCurrentTeamPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _entryDatePropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _exitDatePropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs;

        private int? _position;
        private bool _isCurrentTeam;
        private DateTime _entryDate;
        private DateTime _exitDate;
        private bool _isModified;
        /// <summary>
        /// Not marked DataMember, so the snapshot is left out of serialization and exists only in
        /// the live object.
        /// </summary>
        private PlayerTeamAssociationDetails _backup;

        #endregion
        #region Properties
        [DataMember]
        public int? Position
        {
            get
            {
                return this._position;
            }
            set
            {
                if (this._position != value)
                {
                    this._position = value;
                    this.RaisePropertyChanged(_positionPropertyChangedEventArgs);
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
                if( this._isCurrentTeam != value )
                {
                    this._isCurrentTeam = value;
                    this.RaisePropertyChanged(_isCurrentTeamPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public DateTime EntryDate
        {
            get
            {
                return this._entryDate;
            }
            set
            {
                // DateTime != compares ticks only, so two dates that differ just in Kind count as
                // equal and raise nothing.
                if (this._entryDate != value )
                {
                    this._entryDate = value;
                    this.RaisePropertyChanged(_entryDatePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public DateTime ExitDate
        {
            get
            {
                return this._exitDate;
            }
            set
            {
                if( this._exitDate != value )
                {
                    this._exitDate = value;
                    this.RaisePropertyChanged(_exitDatePropertyChangedEventArgs);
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

        /// <summary>
        /// The cached args are built once for the type and reused by every setter.
        /// </summary>
        static PlayerTeamAssociationDetails()
        {
            _positionPropertyChangedEventArgs = new PropertyChangedEventArgs("Position");
            _isCurrentTeamPropertyChangedEventArgs = new PropertyChangedEventArgs("IsCurrentTeam");
            _entryDatePropertyChangedEventArgs = new PropertyChangedEventArgs("EntryDate");
            _exitDatePropertyChangedEventArgs = new PropertyChangedEventArgs("ExitDate");
            _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
        }

        #region Methods

        public PlayerTeamAssociationDetails CreateBackup()
        {
            // IsModified is not copied, so the snapshot has it false; each call replaces any
            // earlier snapshot.
            this._backup = new PlayerTeamAssociationDetails { Position = this.Position, IsCurrentTeam = this.IsCurrentTeam, EntryDate = this.EntryDate, ExitDate = this.ExitDate };
            // The returned object is the same instance kept as the snapshot, so a caller that
            // changes it also changes what RestoreBackup will write back.
            return _backup;
        }

        public void RestoreBackup()
        {
            // Without a prior CreateBackup this does nothing.
            if (this._backup != null)
            {
                // Going through the setters raises a notification for each value that actually
                // differs; IsModified is left as it is.
                this.Position = this._backup.Position;
                this.EntryDate = this._backup.EntryDate;
                this.ExitDate = this._backup.ExitDate;
                this.IsCurrentTeam = this._backup.IsCurrentTeam;
                // Clearing makes the restore one-shot: a second call without a new CreateBackup is
                // a no-op.
                _backup = null;
            }
        }
        #endregion
    }
}
