/*
 * Holds the two sides of a one-against-one match result and the side that abandoned, on top of the
 * common AdminMatchResult fields. It raises PropertyChanged through RaisePropertyChanged only when
 * a value really changes. The score subclasses read TeamPlayer1 and TeamPlayer2 to build their
 * result rows.
 */
using System.Runtime.Serialization;
using System.ComponentModel;


namespace com.dranelio.business.admin
{
	[DataContract]
	public class Admin1vs1MatchResult : AdminMatchResult
	{
		private IAdminLocalized _teamPlayer1;
		private IAdminLocalized _teamPlayer2;
		/// <summary>
		/// Nullable, with null meaning no abandonment recorded; the lifted != in the setter treats
		/// null and 0 as different values, so moving between them raises the event.
		/// </summary>
		private int? _teamPlayerAbandonned;

		private static readonly PropertyChangedEventArgs _teamPlayer1PropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer1");
		private static readonly PropertyChangedEventArgs _teamPlayer2PropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayer2");
		private static readonly PropertyChangedEventArgs _teamPlayerAbandonnedPropertyChangedEventArgs = new PropertyChangedEventArgs("TeamPlayerAbandonned");

		public Admin1vs1MatchResult():base()
		{
		}

		[DataMember]
		public IAdminLocalized TeamPlayer1
		{
			get
			{
				return this._teamPlayer1;
			}

			set
			{
				// IAdminLocalized is an interface, so != compares references: assigning a
				// different object with the same content still raises the event.
				if (this._teamPlayer1 != value)
				{
					this._teamPlayer1 = value;
					this.RaisePropertyChanged(_teamPlayer1PropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public IAdminLocalized TeamPlayer2
		{
			get
			{
				return this._teamPlayer2;
			}

			set
			{
				if (this._teamPlayer2 != value)
				{
					this._teamPlayer2 = value;
					this.RaisePropertyChanged(_teamPlayer2PropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public int? TeamPlayerAbandonned
		{
			get
			{
				return this._teamPlayerAbandonned;
			}

			set
			{
				if (this._teamPlayerAbandonned != value)
				{
					this._teamPlayerAbandonned = value;
					this.RaisePropertyChanged(_teamPlayerAbandonnedPropertyChangedEventArgs);
				}
			}
		}
	}
}
