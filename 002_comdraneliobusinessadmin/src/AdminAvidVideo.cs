/*
 * Holds one video's display name, duration, FTP path, last modifier and modification date as a
 * data-contract object that reports its changes. Each setter stores a new value only when it
 * differs from the current one, then passes a cached, per-property event argument to the base
 * class's RaisePropertyChanged, so assigning the same value again raises nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	[DataContract]
	public class AdminAvidVideo : BaseAdminPropertyChanged
	{
		[DataMember]
		public string DisplayName
		{
			get
			{
				return _displayName;
			}

			set
			{
				// Strings compare by value here, so assigning an equal string held in another
				// instance raises no event.
				if (_displayName != value)
				{
					_displayName = value;
					RaisePropertyChanged(_displayNamePropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public double Duration
		{
			get
			{
				return _duration;
			}

			set
			{
				// Exact double comparison: going from 12.5 to 12.5 is silent, but NaN never equals
				// itself, so each assignment of NaN raises the event.
				if (_duration != value)
				{
					_duration = value;
					RaisePropertyChanged(_durationPropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public string FtpPath
		{
			get
			{
				return _ftpPath;
			}

			set
			{
				if (_ftpPath != value)
				{
					_ftpPath = value;
					RaisePropertyChanged(_ftpPathPropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public string ModifiedBy
		{
			get
			{
				return _modifiedBy;
			}

			set
			{
				if (_modifiedBy != value)
				{
					_modifiedBy = value;
					RaisePropertyChanged(_modifiedByPropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public DateTime ModifiedDate
		{
			get
			{
				return _modifiedDate;
			}

			set
			{
				if (_modifiedDate != value)
				{
					_modifiedDate = value;
					RaisePropertyChanged(_modifiedDatePropertyChangedEventArgs);
				}
			}
		}

		#region Events

		/// <summary>
		/// Shared by every instance; each name must match its property's name for listeners that
		/// look properties up by name.
		/// </summary>
		private static readonly PropertyChangedEventArgs _displayNamePropertyChangedEventArgs = new PropertyChangedEventArgs(@"DisplayName");
		private static readonly PropertyChangedEventArgs _durationPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Duration");
		private static readonly PropertyChangedEventArgs _ftpPathPropertyChangedEventArgs = new PropertyChangedEventArgs(@"FtpPath");
		private static readonly PropertyChangedEventArgs _modifiedByPropertyChangedEventArgs = new PropertyChangedEventArgs(@"ModifiedBy");
		private static readonly PropertyChangedEventArgs _modifiedDatePropertyChangedEventArgs = new PropertyChangedEventArgs(@"ModifiedDate");

		#endregion Events

		#region Fields

		/// <summary>
		/// Strings start empty rather than null, and ModifiedDate starts at DateTime.MinValue until
		/// set.
		/// </summary>
		private string _displayName = string.Empty;
		private double _duration;
		private string _ftpPath = string.Empty;
		private string _modifiedBy = string.Empty;
		private DateTime _modifiedDate = DateTime.MinValue;

		#endregion Fields
	}
}
