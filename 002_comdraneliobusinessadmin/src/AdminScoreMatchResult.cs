/*
 * Adds the final score and the points awarded to each side of a one-against-one match.
 * GetResultsTVP turns them into two rows, one per side, ordered TeamPlayer1 then TeamPlayer2.
 * ToString appends both scores to the base text.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
	[DataContract]
	public class AdminScoreMatchResult : Admin1vs1MatchResult
	{
		private int _score1;
		private int _score2;
		private int _points1;
		private int _points2;

		private static readonly PropertyChangedEventArgs _score1PropertyChangedEventArgs = new PropertyChangedEventArgs("Score1");
		private static readonly PropertyChangedEventArgs _score2PropertyChangedEventArgs = new PropertyChangedEventArgs("Score2");
		private static readonly PropertyChangedEventArgs _points1PropertyChangedEventArgs = new PropertyChangedEventArgs("Points1");
		private static readonly PropertyChangedEventArgs _points2PropertyChangedEventArgs = new PropertyChangedEventArgs("Points2");

		public AdminScoreMatchResult()
			:base()
		{
		}

		[DataMember]
		public int Score1
		{
			get
			{
				return this._score1;
			}

			set
			{
				if (this._score1 != value)
				{
					this._score1 = value;
					this.RaisePropertyChanged(_score1PropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public int Score2
		{
			get
			{
				return this._score2;
			}

			set
			{
				if (this._score2 != value)
				{
					this._score2 = value;
					this.RaisePropertyChanged(_score2PropertyChangedEventArgs);
				}
			}
		}


		[DataMember]
		public int Points1
		{
			get
			{
				return this._points1;
			}

			set
			{
				if (this._points1 != value)
				{
					this._points1 = value;
					this.RaisePropertyChanged(_points1PropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public int Points2
		{
			get
			{
				return this._points2;
			}

			set
			{
				if (this._points2 != value)
				{
					this._points2 = value;
					this.RaisePropertyChanged(_points2PropertyChangedEventArgs);
				}
			}
		}

		public override object[][] GetResultsTVP()
		{
			object[][] valuesReturned = new object[2][];

			// A draw counts for TeamPlayer1: 1-1 gives ranks 1 and 2, while 0-2 gives TeamPlayer1
			// rank 2 and TeamPlayer2 rank 1.
			bool islocal = Score1 >= Score2;

			// Each row holds the side's NetsportId, its rank 1 or 2, its own score, the score text
			// always in Score1 - Score2 order, the opponent's score, an empty penalty text and its
			// points; a null TeamPlayer1 or TeamPlayer2 throws NullReferenceException.
			valuesReturned[0] = new object[] { TeamPlayer1.NetsportId, islocal ? 1 : 2 , Score1, Score1 + " - " + Score2, Score2, string.Empty, Points1 };
			valuesReturned[1] = new object[] { TeamPlayer2.NetsportId, islocal ? 2 : 1 , Score2, Score1 + " - " + Score2, Score1, string.Empty, Points2 };	

			return valuesReturned;
		}


		public override string ToString()
		{
			// Appends to whatever the base ToString returns, for example " Score1: 3 Score2: 1".
			return base.ToString() + " Score1: " + _score1 + " Score2: " + _score2;
		}
	}
}
