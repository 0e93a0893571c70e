/*
 * Adds to a searchable sport its place in the livebox order, a modified flag and its livebox
 * events. Each of these raises PropertyChanged when set to a new value.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
	[DataContract]
	public class AdminSportLivebox : AdminSportSearchable
	{
		private int _liveboxOrder;
		private bool _isModified;
		/// <summary>
		/// The constructor does not set this, so it stays null until assigned; it has no
		/// [DataMember], so DataContractSerializer leaves it out.
		/// </summary>
		private ObservableCollection<AdminEventLivebox> _events;

		private static readonly PropertyChangedEventArgs _liveboxOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxOrder");
		private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
		private static readonly PropertyChangedEventArgs _eventsPropertyChangedEventArgs = new PropertyChangedEventArgs("Events");

		public AdminSportLivebox(AdminLanguage language, AdminUserDate modificationInfo)
			: base(language, modificationInfo)
		{
			// Set on the field, so no change event is raised; a new sport starts at 10000 rather
			// than 0 until LiveboxOrder is assigned.
			_liveboxOrder = 10000;
		}

		[DataMember]
		public int LiveboxOrder
		{
			get
			{
				return this._liveboxOrder;
			}

			set
			{
				if (this._liveboxOrder != value)
				{
					this._liveboxOrder = value;
					this.RaisePropertyChanged(_liveboxOrderPropertyChangedEventArgs);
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

		/// <summary>
		/// Liste des competitions livebox
		/// </summary>
		public ObservableCollection<AdminEventLivebox> Events
		{
			get
			{
				return this._events;
			}

			set
			{
				if (this._events != value)
				{
					this._events = value;
					this.RaisePropertyChanged(_eventsPropertyChangedEventArgs);
				}
			}
		}
	}
}
