/*
 * Carries one recorded match action as a serializable object: which match it belongs to, its code
 * and value, when it happened, who and which team took part, a linked action, and positions on the
 * pitch and in the goal. Each property pairs a private field with a cached static event args
 * object and raises a change notification only when the stored value actually differs. Nullable
 * Int32 fields let a missing value stay distinct from zero. ToString builds a short text from
 * three of the fields.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Représente une action de match sur admin
    /// </summary>
    [DataContract]
    public class AdminMatchAction : BaseAdminPropertyChanged
    {

        /// <summary>
        /// Constructeur de classe AdminMatchAction
        /// </summary>
        public AdminMatchAction()
            : base()
        {
        }


        /// <summary>
        /// This is a plain int, so an action with no match set reads as 0 rather than as missing.
        /// </summary>
        private int _matchId;
        private static readonly PropertyChangedEventArgs _matchIdPropertyChangedEventArgs = new PropertyChangedEventArgs("MatchId");

        /// <summary>
        /// Identifiant du match auquel l'action se rapporte
        /// </summary>
        [DataMember]
        public int MatchId
        {
            get { return _matchId; }
            set
            {
                if (_matchId != value)
                {
                    _matchId = value;
                    RaisePropertyChanged(_matchIdPropertyChangedEventArgs);
                }
            }
        }

        private Int32? _netsportId;
        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");

        /// <summary>
        /// Identifiant de l'action principal
        /// </summary>
        [DataMember]
        public Int32? NetsportId
        {
            get { return _netsportId; }
            set
            {
                // For Int32? fields, the lifted != treats two nulls as equal and null against any
                // number as different. So going from null to 0 raises a change, while null to null
                // does not.
                if (_netsportId != value)
                {
                    _netsportId = value;
                    RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                }
            }
        }

		/// <summary>
		/// ExternalId is kept separate from NetsportId, and nothing here ties the two together, so
		/// either one, both or neither can be set.
		/// </summary>
		private Int32? _externalId;
		private static readonly PropertyChangedEventArgs _externalIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExternalId");

		/// <summary>
		/// External identifiant
		/// </summary>
		[DataMember]
		public Int32? ExternalId
		{
			get { return _externalId; }
			set
			{
				if (_externalId != value)
				{
					_externalId = value;
					RaisePropertyChanged(_externalIdPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Any integer is accepted here; the setter does not check that it matches a known action
        /// code.
        /// </summary>
        private int _code;
        private static readonly PropertyChangedEventArgs _codePropertyChangedEventArgs = new PropertyChangedEventArgs("Code");

        /// <summary>
        /// Code de l'action. Le libellé de l'action correspondant est disponible dans le fichier EnuActions.gen.cs.
        /// </summary>
        [DataMember]
        public int Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    RaisePropertyChanged(_codePropertyChangedEventArgs);
                }
            }
        }

        private String _name;
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");

        /// <summary>
        /// Nom de l'action.
        /// </summary>
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                // Strings compare by value, so assigning equal text, or null over null, raises
                // nothing.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The leading underscore is what keeps the field apart from the setter's implicit value
        /// parameter in the comparison below.
        /// </summary>
        private int _value;
        private static readonly PropertyChangedEventArgs _valuePropertyChangedEventArgs = new PropertyChangedEventArgs("Value");

        /// <summary>
        /// Valeur de l'action, ce champ donne une information sur le type d'action.
        /// </summary>
        [DataMember]
        public int Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(_valuePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The time is stored in seconds, so an action at 45:30 of play is 2730. Null keeps an
        /// unknown time apart from second 0.
        /// </summary>
        private Int32? _timeSort;
        private static readonly PropertyChangedEventArgs _timeSortPropertyChangedEventArgs = new PropertyChangedEventArgs("TimeSort");

        /// <summary>
        /// Temps auquel l'action a eu lieu, en secondes. Utilisé pour le classement chrono. Correspond au champ Time envoyé à Netsport.
        /// </summary>
        [DataMember]
        public Int32? TimeSort
        {
            get { return _timeSort; }
            set
            {
                if (_timeSort != value)
                {
                    _timeSort = value;
                    RaisePropertyChanged(_timeSortPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The shirt number is stored independently of Player. Either can be set without the other,
        /// and null means no number was given.
        /// </summary>
        private Int32? _actionNumber;
        private static readonly PropertyChangedEventArgs _actionNumberPropertyChangedEventArgs = new PropertyChangedEventArgs("ActionNumber");

        /// <summary>
        /// Numéro du joueur lié à l'action. Correspond à un numéro de maillot.
        /// </summary>
        [DataMember]
        public Int32? ActionNumber
        {
            get { return _actionNumber; }
            set
            {
                if (_actionNumber != value)
                {
                    _actionNumber = value;
                    RaisePropertyChanged(_actionNumberPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The IAdminLocalized fields are compared by reference. Two distinct objects describing
        /// the same player or team still count as a change and raise the event.
        /// </summary>
        private IAdminLocalized _player;
        private static readonly PropertyChangedEventArgs _playerPropertyChangedEventArgs = new PropertyChangedEventArgs("Player");

        /// <summary>
        /// Joueur lié à l'action.
        /// </summary>
        [DataMember]
        public IAdminLocalized Player
        {
            get { return _player; }
            set
            {
                if (_player != value)
                {
                    _player = value;
                    RaisePropertyChanged(_playerPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Nothing here links SubPlayer to Code, so the setter accepts a value on any action, not
        /// only on substitutions.
        /// </summary>
        private IAdminLocalized _subPlayer;
        private static readonly PropertyChangedEventArgs _subPlayerPropertyChangedEventArgs = new PropertyChangedEventArgs("SubPlayer");

        /// <summary>
        /// Joueur remplaçant lors d'un changement.
        /// </summary>
        [DataMember]
        public IAdminLocalized SubPlayer
        {
            get { return _subPlayer; }
            set
            {
                if (_subPlayer != value)
                {
                    _subPlayer = value;
                    RaisePropertyChanged(_subPlayerPropertyChangedEventArgs);
                }
            }
        }

        private IAdminLocalized _team;
        private static readonly PropertyChangedEventArgs _teamPropertyChangedEventArgs = new PropertyChangedEventArgs("Team");

        /// <summary>
        /// Equipe liée à l'action.
        /// </summary>
        [DataMember]
        public IAdminLocalized Team
        {
            get { return _team; }
            set
            {
                if (_team != value)
                {
                    _team = value;
                    RaisePropertyChanged(_teamPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// No value range is enforced. Null stays distinct from every numeric status, including 0.
        /// </summary>
        private Int32? _status;
        private static readonly PropertyChangedEventArgs _statusPropertyChangedEventArgs = new PropertyChangedEventArgs("Status");

        /// <summary>
        /// Statut de l'action.
        /// </summary>
        [DataMember]
        public Int32? Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    RaisePropertyChanged(_statusPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// CorrelateId and CorrelateNumber are independent fields. A linked action can be known by
        /// id, by number or by both, and keeping the two consistent is up to the caller.
        /// </summary>
        private Int32? _correlateId;
        private static readonly PropertyChangedEventArgs _correlateIdPropertyChangedEventArgs = new PropertyChangedEventArgs("CorrelateId");

        /// <summary>
        /// Identifiant de l'action liée
        /// </summary>
        [DataMember]
        public Int32? CorrelateId
        {
            get { return _correlateId; }
            set
            {
                if (_correlateId != value)
                {
                    _correlateId = value;
                    RaisePropertyChanged(_correlateIdPropertyChangedEventArgs);
                }
            }
        }

        private Int32? _correlateNumber;
        private static readonly PropertyChangedEventArgs _correlateNumberPropertyChangedEventArgs = new PropertyChangedEventArgs("CorrelateNumber");

        /// <summary>
        /// Numéro de l'action liée si elle existe.
        /// </summary>
        [DataMember]
        public Int32? CorrelateNumber
        {
            get { return _correlateNumber; }
            set
            {
                if (_correlateNumber != value)
                {
                    _correlateNumber = value;
                    RaisePropertyChanged(_correlateNumberPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The setter stores any integer, including 0, negatives or values over 100. Callers must
        /// keep positions within the documented percentage range themselves.
        /// </summary>
        private Int32? _pitchPositionX;
        private static readonly PropertyChangedEventArgs _pitchPositionXPropertyChangedEventArgs = new PropertyChangedEventArgs("PitchPositionX");

        /// <summary>
        /// Position X sur le terrain, en pourcentage de 1 à 100.
        /// </summary>
        [DataMember]
        public Int32? PitchPositionX
        {
            get { return _pitchPositionX; }
            set
            {
                if (_pitchPositionX != value)
                {
                    _pitchPositionX = value;
                    RaisePropertyChanged(_pitchPositionXPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Pitch positions use X and Y, while goal frame positions below use Y and Z. The same lack
        /// of range checks applies to all four.
        /// </summary>
        private Int32? _pitchPositionY;
        private static readonly PropertyChangedEventArgs _pitchPositionYPropertyChangedEventArgs = new PropertyChangedEventArgs("PitchPositionY");

        /// <summary>
        /// Position Y sur le terrain, en pourcentage de 1 à 100.
        /// </summary>
        [DataMember]
        public Int32? PitchPositionY
        {
            get { return _pitchPositionY; }
            set
            {
                if (_pitchPositionY != value)
                {
                    _pitchPositionY = value;
                    RaisePropertyChanged(_pitchPositionYPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// This is the goal frame's Y axis and is stored separately from PitchPositionY. Setting
        /// one does not affect the other.
        /// </summary>
        private Int32? _goalPositionY;
        private static readonly PropertyChangedEventArgs _goalPositionYPropertyChangedEventArgs = new PropertyChangedEventArgs("GoalPositionY");

        /// <summary>
        /// Position Y sur le cadre de buts, en pourcentage de 1 à 100.
        /// </summary>
        [DataMember]
        public Int32? GoalPositionY
        {
            get { return _goalPositionY; }
            set
            {
                if (_goalPositionY != value)
                {
                    _goalPositionY = value;
                    RaisePropertyChanged(_goalPositionYPropertyChangedEventArgs);
                }
            }
        }

        private Int32? _goalPositionZ;
        private static readonly PropertyChangedEventArgs _goalPositionZPropertyChangedEventArgs = new PropertyChangedEventArgs("GoalPositionZ");

        /// <summary>
        /// Position Z sur le cadre de buts, en pourcentage de 1 à 100.
        /// </summary>
        [DataMember]
        public Int32? GoalPositionZ
        {
            get { return _goalPositionZ; }
            set
            {
                if (_goalPositionZ != value)
                {
                    _goalPositionZ = value;
                    RaisePropertyChanged(_goalPositionZPropertyChangedEventArgs);
                }
            }
        }

        public override String ToString()
        {
            // Concatenation turns a null NetsportId or Player into empty text. An action with
            // NetsportId 12, Code 3 and no player prints "NetsportId: 12 Code: 3 Player: ", while
            // a set Player contributes its own ToString.
            return "NetsportId: " + this._netsportId + " Code: " + this._code + " Player: " + this._player;
        }
    }
}
