/*
 * Extends the score result with a penalty count for each side and builds the two result rows. On a
 * drawn score, the penalties decide which side ranks first.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Class use for footbal 1vs1, rugby and water polo 
	/// </summary>
	[DataContract]
	public class AdminScoreAndPenaltyMatchResult : AdminScoreMatchResult
	{
		private int? _penalty1;
		private int? _penalty2;	

		private static readonly PropertyChangedEventArgs _penalty1PropertyChangedEventArgs = new PropertyChangedEventArgs("Penalty1");
		private static readonly PropertyChangedEventArgs _penalty2PropertyChangedEventArgs = new PropertyChangedEventArgs("Penalty2");

		public AdminScoreAndPenaltyMatchResult()
			:base()
		{
		}

		[DataMember]
		public int? Penalty1
		{
			get
			{
				return this._penalty1;
			}

			set
			{
				if (this._penalty1 != value)
				{
					this._penalty1 = value;
					this.RaisePropertyChanged(_penalty1PropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public int? Penalty2
		{
			get
			{
				return this._penalty2;
			}

			set
			{
				if (this._penalty2 != value)
				{
					this._penalty2 = value;
					this.RaisePropertyChanged(_penalty2PropertyChangedEventArgs);
				}
			}
		}

		public override object[][] GetResultsTVP()
		{
			object[][] valuesReturned = new object[2][];

			bool islocal = true;
			if (Score1 == Score2)
			{
				// Lifted < on int? is false when either value is null, so a draw without both
				// penalties keeps TeamPlayer1 first, and so do equal penalties; 2-2 with penalties
				// 3-4 ranks TeamPlayer2 first.
				if ((Penalty1 < Penalty2) && (Penalty1 != null) && (Penalty2 != null))
				{
					islocal = false;
				}
			}
			else if (Score1 < Score2)
			{
				islocal = false;
			}

			//on corrige si l'autre équipe n'a pas de pénalty
			if (Penalty1 == null && Penalty2 != null)
			{
				// The 0 goes through the setter, so it stays on the object and raises
				// PropertyChanged; penalties null and 5 become 0 and 5, shown as (0 - 5).
				Penalty1 = 0;
			}
			else if (Penalty2 == null && Penalty1 != null)
			{
				Penalty2 = 0;
			}

			// Same layout as the score-only row, with the penalty text in place of the empty
			// string; both penalties null gives ( - ), and both TeamPlayers must be set or a
			// NullReferenceException is thrown.
			valuesReturned[0] = new object[] { this.TeamPlayer1.NetsportId, islocal ? 1 : 2, Score1, Score1 + " - " + Score2, Score2, Penalty1 == null ? "( - )" : "(" + Penalty1 + " - " + Penalty2 + ")", Points1 };
			valuesReturned[1] = new object[] { TeamPlayer2.NetsportId, islocal ? 2 : 1, Score2, Score1 + " - " + Score2, Score1, Penalty1 == null ? "( - )" : "(" + Penalty1 + " - " + Penalty2 + ")", Points2 };	

			return valuesReturned;
		}

	}
}
