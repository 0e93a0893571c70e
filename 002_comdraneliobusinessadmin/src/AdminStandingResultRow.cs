/*
 * Models one row of a standing. The abstract base holds position, sort position, points,
 * evolution, team, player and an external id, and each subclass fills its own fields from an XML
 * fragment through FillFromXml. The championship row adds match and goal counts, while the points
 * row reads only the shared values. Both parsers walk the direct children of the root element in a
 * single pass and set properties through their setters, so each new value raises PropertyChanged.
 */
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Participant à un classement
	/// </summary>
	[DataContract]
    public abstract class AdminStandingResultRow : BaseAdminPropertyChanged
    {
		private int _position;
		/// <summary>
		/// Kept apart from Position and never set by either FillFromXml, so callers must assign it
		/// themselves.
		/// </summary>
		private int _positionSort;
		/// <summary>
		/// A double rather than an int, so points such as 7.5 can be held; since NaN != NaN,
		/// assigning NaN always raises the event.
		/// </summary>
		private double _points;
		private int _evolution;
		private IAdminLocalized _team;
		private IAdminLocalized _player;
		private int? _externalId; // id matchrowparticipant (squad ou teamplayer)

		private static readonly PropertyChangedEventArgs _positionPropertyChangedEventArgs = new PropertyChangedEventArgs("Position");
		private static readonly PropertyChangedEventArgs _positionSortPropertyChangedEventArgs = new PropertyChangedEventArgs("PositionSort");
		private static readonly PropertyChangedEventArgs _pointsPropertyChangedEventArgs = new PropertyChangedEventArgs("Points");
		private static readonly PropertyChangedEventArgs _evolutionPropertyChangedEventArgs = new PropertyChangedEventArgs("Evolution");
		private static readonly PropertyChangedEventArgs _teamPropertyChangedEventArgs = new PropertyChangedEventArgs("Team");
		private static readonly PropertyChangedEventArgs _playerPropertyChangedEventArgs = new PropertyChangedEventArgs("Player");
		private static readonly PropertyChangedEventArgs _externalIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExternalId");

		public AdminStandingResultRow()
        {
        }

        /// <summary>
        /// Recoit un string xml représentant les propriétés de la classe
        /// </summary>
        /// <param name="xml">string Xml</param>
		public abstract void FillFromXml(string xml);

		#region Properties Privées

		/// <summary>
		/// Position
		/// </summary>
		[DataMember]
		public int Position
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

		/// <summary>
		/// Position pour du Tri
		/// </summary>
		[DataMember]
		public int PositionSort
		{
			get
			{
				return this._positionSort;
			}

			set
			{
				if (this._positionSort != value)
				{
					this._positionSort = value;
					this.RaisePropertyChanged(_positionSortPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Points
		/// </summary>
		[DataMember]
		public double Points
		{
			get
			{
				return this._points;
			}

			set
			{
				if (this._points != value)
				{
					this._points = value;
					this.RaisePropertyChanged(_pointsPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Evolution
		/// </summary>
		[DataMember]
		public int Evolution
		{
			get
			{
				return this._evolution;
			}

			set
			{
				if (this._evolution != value)
				{
					this._evolution = value;
					this.RaisePropertyChanged(_evolutionPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Composition pour les 2 std team
		/// </summary>
		[DataMember]
		public IAdminLocalized Team
		{
			get
			{
				return this._team;
			}

			set
			{
				// Interface-typed, so != compares references and an equal but distinct object
				// still raises the event.
				if (this._team != value)
				{
					this._team = value;
					this.RaisePropertyChanged(_teamPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Composition pour le std player
		/// </summary>
		[DataMember]
		public IAdminLocalized Player
		{
			get
			{
				return this._player;
			}

			set
			{
				if (this._player != value)
				{
					this._player = value;
					this.RaisePropertyChanged(_playerPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Identifiant externe unique. Utilisé pour le drilldown. Permet de faire le lien entre le std et le tournoi
		/// </summary>
		[DataMember]
		public int? ExternalId
		{
			get
			{
				return this._externalId;
			}

			set
			{
				if (this._externalId != value)
				{
					this._externalId = value;
					this.RaisePropertyChanged(_externalIdPropertyChangedEventArgs);
				}
			}
		}
		#endregion
	}

    /// <summary>
    /// Participant à un classement de type Championnat
    /// </summary>
    [DataContract]
    public class AdminStandingChampionshipResultRow : AdminStandingResultRow
    {
		private int _matchCount;
		/// <summary>
		/// MatchWin, MatchDraw and MatchLose are stored as read, independently of MatchCount.
		/// </summary>
		private int _matchWin;
		private int _matchDraw;
		private int _matchLose;
		private int _goalFor;
		private int _goalAgainst;
		/// <summary>
		/// Read as given from the goaldiff element; the class does not derive it from GoalFor and
		/// GoalAgainst.
		/// </summary>
		private int _goalDifference;

		private static readonly PropertyChangedEventArgs _matchCountPropertyChangedEventArgs = new PropertyChangedEventArgs("MatchCount");
		private static readonly PropertyChangedEventArgs _matchWinPropertyChangedEventArgs = new PropertyChangedEventArgs("MatchWin");
		private static readonly PropertyChangedEventArgs _matchDrawPropertyChangedEventArgs = new PropertyChangedEventArgs("MatchDraw");
		private static readonly PropertyChangedEventArgs _matchLosePropertyChangedEventArgs = new PropertyChangedEventArgs("MatchLose");
		private static readonly PropertyChangedEventArgs _goalForPropertyChangedEventArgs = new PropertyChangedEventArgs("GoalFor");
		private static readonly PropertyChangedEventArgs _goalAgainstPropertyChangedEventArgs = new PropertyChangedEventArgs("GoalAgainst");
		private static readonly PropertyChangedEventArgs _goalDifferencePropertyChangedEventArgs = new PropertyChangedEventArgs("GoalDifference");

        public AdminStandingChampionshipResultRow()
            : base()
        {
        }

		#region Properties Privées

		/// <summary>
		/// Nombre de match
		/// </summary>
		[DataMember]
		public int MatchCount
		{
			get
			{
				return this._matchCount;
			}

			set
			{
				if (this._matchCount != value)
				{
					this._matchCount = value;
					this.RaisePropertyChanged(_matchCountPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Nombre de victoire
		/// </summary>
		[DataMember]
		public int MatchWin
		{
			get
			{
				return this._matchWin;
			}

			set
			{
				if (this._matchWin != value)
				{
					this._matchWin = value;
					this.RaisePropertyChanged(_matchWinPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Nombre de match nul
		/// </summary>
		[DataMember]
		public int MatchDraw
		{
			get
			{
				return this._matchDraw;
			}

			set
			{
				if (this._matchDraw != value)
				{
					this._matchDraw = value;
					this.RaisePropertyChanged(_matchDrawPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Nombre de défaite
		/// </summary>
		[DataMember]
		public int MatchLose
		{
			get
			{
				return this._matchLose;
			}

			set
			{
				if (this._matchLose != value)
				{
					this._matchLose = value;
					this.RaisePropertyChanged(_matchLosePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// But pour
		/// </summary>
		[DataMember]
		public int GoalFor
		{
			get
			{
				return this._goalFor;
			}

			set
			{
				if (this._goalFor != value)
				{
					this._goalFor = value;
					this.RaisePropertyChanged(_goalForPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// But contre
		/// </summary>
		[DataMember]
		public int GoalAgainst
		{
			get
			{
				return this._goalAgainst;
			}

			set
			{
				if (this._goalAgainst != value)
				{
					this._goalAgainst = value;
					this.RaisePropertyChanged(_goalAgainstPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Différence de but
		/// </summary>
		[DataMember]
		public int GoalDifference
		{
			get
			{
				return this._goalDifference;
			}

			set
			{
				if (this._goalDifference != value)
				{
					this._goalDifference = value;
					this.RaisePropertyChanged(_goalDifferencePropertyChangedEventArgs);
				}
			}
		}
		#endregion

        /// <summary>
        /// Recoit un string xml représentant les propriétés de la classe
        /// </summary>
        /// <param name="xml">string Xml</param>
        public override void FillFromXml(string xml)
        {
            // Expects one root element whose direct children each hold a single text value, for
            // example <row><position>3</position><points>7.5</points></row>.
            StringReader reader = new StringReader(xml);

            XmlReader rdStanding = XmlReader.Create(reader);

            // Steps onto the root element, past any XML declaration, so the loop reads its children.
            rdStanding.MoveToContent();

            // Each Read moves to the next node, and whitespace and text nodes fall through. After
            // ReadString the reader sits on the child's end tag, so the next Read steps past it.
            // The first end tag reached this way ends the loop, which for flat input is the root's
            // closing tag. A child that contains a nested element stops ReadString at that markup,
            // and the inner end tag then ends the loop.
            while (rdStanding.Read() && rdStanding.NodeType != XmlNodeType.EndElement)
            {
                if (rdStanding.NodeType == XmlNodeType.Element)
                {
                    // Names match case-sensitively, so <Position> falls to the default branch and
                    // is skipped.
                    switch (rdStanding.Name)
                    {
                        case "position":
                            // int.Parse throws FormatException on empty or non-numeric text and
                            // OverflowException outside int range, leaving the properties read
                            // before it already set.
                            this.Position = int.Parse(rdStanding.ReadString());
                            break;

                        case "points":
                            // double.Parse uses the current culture's number format, so the text
                            // must use that culture's decimal separator.
                            this.Points = double.Parse(rdStanding.ReadString());
                            break;

                        case "matchcount":
                            this.MatchCount = int.Parse(rdStanding.ReadString());
                            break;

                        case "matchwin":
                            this.MatchWin = int.Parse(rdStanding.ReadString());
                            break;

                        case "matchdraw":
                            this.MatchDraw = int.Parse(rdStanding.ReadString());
                            break;

                        case "matchlose":
                            this.MatchLose = int.Parse(rdStanding.ReadString());
                            break;

                        case "goalfor":
                            this.GoalFor = int.Parse(rdStanding.ReadString());
                            break;

                        case "goalagainst":
                            this.GoalAgainst = int.Parse(rdStanding.ReadString());
                            break;

                        case "goaldiff":
                            this.GoalDifference = int.Parse(rdStanding.ReadString());
                            break;

                        case "evolution":
                            // Read as a signed int, so a negative evolution parses.
                            this.Evolution = int.Parse(rdStanding.ReadString());
                            break;

                        default:
                            // Consuming the text of an unknown element keeps the next Read from
                            // landing on its end tag, which would otherwise end the loop early. An
                            // empty element such as <x/> has no end tag and is left alone.
                            if (!rdStanding.IsEmptyElement)
                            {
                                rdStanding.ReadString();
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Standing row that keeps only the shared values. Its parser reads position, points and
    /// evolution and skips every other child, such as matchcount, through the default branch.
    /// </summary>
    [DataContract]
    public class AdminStandingPointsResultRow : AdminStandingResultRow
    {
        public AdminStandingPointsResultRow()
            : base()
        {
        }

        /// <summary>
        /// Recoit un string xml représentant les propriétés de la classe
        /// </summary>
        /// <param name="xml">string Xml</param>
        public override void FillFromXml(string xml)
        {
            // Each call reads a new string, so FillFromXml can be called again to overwrite
            // values; fields missing from the new XML keep their earlier values.
            StringReader reader = new StringReader(xml);

            XmlReader rdStanding = XmlReader.Create(reader);

            rdStanding.MoveToContent();

            // Same walk as the championship parser: the first end tag reached ends the loop, and
            // PositionSort, Team, Player and ExternalId are never read from the XML.
            while (rdStanding.Read() && rdStanding.NodeType != XmlNodeType.EndElement)
            {
                if (rdStanding.NodeType == XmlNodeType.Element)
                {
                    switch (rdStanding.Name)
                    {
                        case "position":
                            this.Position = int.Parse(rdStanding.ReadString());
                            break;

                        case "points":
                            // <points>7.5</points> sets Points to 7.5 only where the current
                            // culture uses a dot as decimal separator.
                            this.Points = double.Parse(rdStanding.ReadString());
                            break;

                        case "evolution":
                            this.Evolution = int.Parse(rdStanding.ReadString());
                            break;

                        default:
                            // Skips, for example, <goalfor>2</goalfor> by consuming its text, so
                            // the loop carries on to the next child.
                            if (!rdStanding.IsEmptyElement)
                            {
                                rdStanding.ReadString();
                            }
                            break;
                    }
                }
            }
        }
    }
}
