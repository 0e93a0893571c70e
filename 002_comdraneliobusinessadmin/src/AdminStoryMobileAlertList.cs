using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Records one mobile alert sent for a story: when it was sent and of which kind.
	/// </summary>
	[DataContract]
	public class AdminStoryMobileAlertList : BaseAdminPropertyChanged
	{
		#region Constructors

		public AdminStoryMobileAlertList(DateTime date, MobileAlertType alertType)
		{
			_date = date;
			_alertType = alertType;
		}

		#endregion

		#region Properties

		[DataMember]
		public DateTime Date
		{
			get
			{
				return _date;
			}

			set
			{
				// DateTime equality compares ticks only, so the same instant given with a
				// different Kind counts as unchanged.
				if (_date != value)
				{
					_date = value;
					RaisePropertyChanged(_datePropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public MobileAlertType AlertType
		{
			get
			{
				return _alertType;
			}

			set
			{
				if (_alertType != value)
				{
					_alertType = value;
					RaisePropertyChanged(_alertTypePropertyChangedEventArgs);
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Date changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs(@"Date");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the AlertType changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _alertTypePropertyChangedEventArgs = new PropertyChangedEventArgs(@"AlertType");

		#endregion

		#region Fields

		/// <summary>
		/// Backing field for the <see cref="Date"/> property.
		/// </summary>
		private DateTime _date;

		/// <summary>
		/// Backing field for the <see cref="AlertType"/> property.
		/// </summary>
		private MobileAlertType _alertType;

		#endregion
	}
}
