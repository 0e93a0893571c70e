/*
 * Holds the per-player details of a player's association with a match: team, positions, start
 * order, shirt number and captain flag. Each setter stores a new value only when it differs, then
 * raises a change notification through the base class. It reuses one event-args instance per
 * property, built in the static constructor. CancelEdit copies the fields back from the base
 * class's edit copy before delegating to the base, and Clone builds a new instance field by field.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class MatchPlayerAssociationInfo : BaseAdminAssociationInfo
    {
        #region Fields
        /// <summary>
        /// One cached args object per property, so setters allocate nothing per change; each name
        /// must stay equal to its property name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _teamPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _detailedPositionPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _defaultPositionPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _positionInTacticsPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _startSequencePropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _shirtNumberPropertyChangedEventArgs;
        private static readonly PropertyChangedEventArgs _isCaptainPropertyChangedEventArgs;

        private IAdminLocalized _team;
        private int _detailedPosition;
        private int? _defaultPosition;
        private int? _positionInTactics;
        private int _startSequence;
        private string _shirtNumber;
        private bool _isCaptain = false;
        #endregion

        /// <summary>
        /// Leaves every field at its default: no team, detailed position and start sequence 0,
        /// nullable positions and shirt number null.
        /// </summary>
        public MatchPlayerAssociationInfo()
        { }

        /// <summary>
        /// Entity and provider go to the base class; Clone copies them unchanged.
        /// </summary>
        public MatchPlayerAssociationInfo(IAdminLocalized entity, AdminDataProvider  provider) : base(entity, provider)
        { }     
        
        /// <summary>
        /// Runs once before the type is first used, filling the readonly args fields.
        /// </summary>
        static MatchPlayerAssociationInfo()
        {
            _teamPropertyChangedEventArgs = new PropertyChangedEventArgs("Team");
            _detailedPositionPropertyChangedEventArgs = new PropertyChangedEventArgs("DetailedPosition");
            _defaultPositionPropertyChangedEventArgs = new PropertyChangedEventArgs("DefaultPosition");
            _positionInTacticsPropertyChangedEventArgs = new PropertyChangedEventArgs("PositionInTactics");
            _startSequencePropertyChangedEventArgs = new PropertyChangedEventArgs("StartSequence");
            _shirtNumberPropertyChangedEventArgs = new PropertyChangedEventArgs("ShirtNumber");
            _isCaptainPropertyChangedEventArgs = new PropertyChangedEventArgs("IsCaptain");
        }

        #region Properties

        [DataMember]
        public IAdminLocalized Team
        {
            get
            {
                return _team;
            }
            set
            {                
                // The type check runs only for a changed value; null is allowed and clears the
                // team.
                if (this._team != value)
                {
                    // An entity whose DataType is not Team throws ArgumentException, leaving the
                    // old team in place and raising nothing.
                    if( value != null && value.DataType != AdminDataType.Team )
                    {
                        throw new ArgumentException("Team expected, received " + value.DataType, "Team");
                    }
                    this._team = value;
                    this.RaisePropertyChanged(_teamPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int DetailedPosition
        {
            get
            {
                return _detailedPosition;
            }
            set
            {
                // Plain int comparison, so setting the same value twice raises one notification,
                // not two.
                if (this._detailedPosition != value)
                {
                    _detailedPosition = value;
                    this.RaisePropertyChanged(_detailedPositionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? DefaultPosition
        {
            get
            {
                return _defaultPosition;
            }
            set
            {
                // Lifted comparison on int?, so null to 3 counts as a change and null to null does
                // not.
                if (this._defaultPosition != value)
                {
                    this._defaultPosition = value;
                    this.RaisePropertyChanged(_defaultPositionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? PositionInTactics
        {
            get
            {
                return _positionInTactics;
            }
            set
            {
                if (this._positionInTactics != value)
                {
                    this._positionInTactics = value;
                    this.RaisePropertyChanged(_positionInTacticsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int StartSequence
        {
            get
            {
                return _startSequence;
            }
            set
            {
                // Same store-then-notify pattern with no range check, so negative values are
                // stored as given.
                if( this._startSequence != value )
                {
                    this._startSequence = value;
                    this.RaisePropertyChanged(_startSequencePropertyChangedEventArgs );
                }
            }
        }

        [DataMember]
        public string ShirtNumber
        {
            get
            {
                return _shirtNumber;
            }
            set
            {
                // No format or null check is made; string != compares contents, so assigning an
                // equal string from another instance raises nothing.
                if (this._shirtNumber != value)
                {
                    this._shirtNumber = value;
                    this.RaisePropertyChanged(_shirtNumberPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsCaptain
        {
            get
            {
                return _isCaptain;
            }
            set
            {
                if (_isCaptain != value)
                {
                    _isCaptain = value;
                    this.RaisePropertyChanged(_isCaptainPropertyChangedEventArgs);
                }
            }
        }        
        #endregion

        #region Methods

        public override void CancelEdit()
        {
            // Restores the fields straight from the edit copy, so no change notifications are
            // raised for them.
            MatchPlayerAssociationInfo editCopy = this.EditCopy as MatchPlayerAssociationInfo;
            // When the edit copy is missing or of another type, the fields stay as they are and
            // only the base CancelEdit runs.
            if (editCopy != null)
            {
                this._team = editCopy._team;
                this._detailedPosition = editCopy._detailedPosition;
                this._defaultPosition = editCopy._defaultPosition;
                this._positionInTactics = editCopy._positionInTactics;
                this._startSequence = editCopy._startSequence;
                this._shirtNumber = editCopy._shirtNumber;
                this._isCaptain = editCopy._isCaptain;
            }
            base.CancelEdit();
        }

        /// <summary>
        /// Field copy with the same entity and provider.
        /// </summary>
        public override IBaseAdminAssociationInfo Clone()
        {
            // Sets fields directly, so the Team type check and the change notifications are
            // skipped. The team, entity and provider references are shared with this instance
            // rather than duplicated.
            return new MatchPlayerAssociationInfo { _entity = this._entity, _provider = this._provider, _team = this._team, _detailedPosition = this._detailedPosition, _defaultPosition = this._defaultPosition, _positionInTactics = this._positionInTactics, _startSequence = this._startSequence, _shirtNumber = this._shirtNumber, _isCaptain = this._isCaptain };            
        }
        #endregion
    }
}
