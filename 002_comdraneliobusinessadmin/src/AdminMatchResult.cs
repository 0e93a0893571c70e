using System;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace com.dranelio.business.admin
{
	/// <summary>
	/// Common match data; GetResultsTVP rows are only available from subclasses that override it.
	/// </summary>
	[DataContract]
	public class AdminMatchResult : AdminMatchResultProperties
	{
		private MatchType _type;
		private bool _isTacticsValid;
		private bool _isTimeUnknown;
		private long? _currentPeriodTimePlayed;
		private long? _currentPeriodTimeNotPlayed;

		private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
		private static readonly PropertyChangedEventArgs _isTacticsValidPropertyChangedEventArgs = new PropertyChangedEventArgs("IsTacticsValid");
		private static readonly PropertyChangedEventArgs _isTimeUnknownPropertyChangedEventArgs = new PropertyChangedEventArgs("IsTimeUnknown");
		private static readonly PropertyChangedEventArgs _currentPeriodTimePlayedPropertyChangedEventArgs = new PropertyChangedEventArgs("CurrentPeriodTimePlayed");
		private static readonly PropertyChangedEventArgs _currentPeriodTimeNotPlayedPropertyChangedEventArgs = new PropertyChangedEventArgs("CurrentPeriodTimeNotPlayed");

		public AdminMatchResult()
			: base()
		{
		}

		#region Properties privées

		/// <summary>
		/// Define for a match, if it is indivdual or a Team and
		/// also if the match is a Score between participant or result against a mean value
		/// </summary>
		[DataMember]
		public MatchType Type
		{
			get
			{
				return this._type;
			}

			set
			{
				if (this._type != value)
				{
					this._type = value;
					this.RaisePropertyChanged(_typePropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public bool IsTacticsValid
		{
			get
			{
				return this._isTacticsValid;
			}

			set
			{
				if (this._isTacticsValid != value)
				{
					this._isTacticsValid = value;
					this.RaisePropertyChanged(_isTacticsValidPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Indique si le temps pour la période en cours est inconnu
		/// </summary>
		[DataMember]
		public bool IsTimeUnknown
		{
			get
			{
				return this._isTimeUnknown;
			}

			set
			{
				if (this._isTimeUnknown != value)
				{
					this._isTimeUnknown = value;
					this.RaisePropertyChanged(_isTimeUnknownPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Temps effectivement joué de la période en cours en millisecondes
		/// </summary>
		[DataMember]
		public long? CurrentPeriodTimePlayed
		{
			get
			{
				return this._currentPeriodTimePlayed;
			}

			set
			{
				if (this._currentPeriodTimePlayed != value)
				{
					this._currentPeriodTimePlayed = value;
					this.RaisePropertyChanged(_currentPeriodTimePlayedPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Temps officiel de la période en cours en millisecondes
		/// </summary>
		[DataMember]
		public long? CurrentPeriodTimeNotPlayed
		{
			get
			{
				return this._currentPeriodTimeNotPlayed;
			}

			set
			{
				if (this._currentPeriodTimeNotPlayed != value)
				{
					this._currentPeriodTimeNotPlayed = value;
					this.RaisePropertyChanged(_currentPeriodTimeNotPlayedPropertyChangedEventArgs);
				}
			}
		}
		#endregion Properties privées

		/// <summary>
		/// retourne les valeurs pour les TVP
		/// </summary>
		/// <returns></returns>
		public virtual object[][] GetResultsTVP()
		{
			// Throws for plain match results, so callers must hold a subclass such as
			// AdminScoreMatchResult.
			throw new NotSupportedException();
		}
	}
}
