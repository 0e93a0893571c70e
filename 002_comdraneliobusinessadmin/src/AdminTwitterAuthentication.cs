using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent an Dranelio account authenticated to Twitter website.
	/// It contains the User authenticattion information for each sport a user is linked too.
	/// </summary>
	[DataContract]
	public class AdminTwitterAuthentication : BaseAdminPropertyChanged
	{
		#region Constructors

		/// <summary>
		/// Initialize a new instance of the <see cref="AdminTwitterAuthentication"/> class.
		/// </summary>
		public AdminTwitterAuthentication()
		{
			// -1 marks an account that has no stored identifier yet, since 0 could be a valid
			// identifier.
			_id = -1;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the identifier of the current <see cref="AdminTwitterAuthentication"/> object.
		/// </summary>
		[DataMember]
		public int Id
		{
			get
			{
				return _id;
			}

			set
			{
				if (_id != value)
				{
					_id = value;
					RaisePropertyChanged(_idPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets the username of the Twitter account
		/// linked to the current user.
		/// </summary>
		[DataMember]
		public string Username
		{
			get
			{
				return _username;
			}

			set
			{
				if (_username != value)
				{
					_username = value;
					RaisePropertyChanged(_usernamePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the OAuth AccessToken used to connect on behalf 
		/// of the current user.
		/// </summary>
		[DataMember]
		public string AccessToken
		{
			// The token and its secret are serialized as plain strings with the rest of the
			// contract, so any copy of this object carries both.
			get
			{
				return _accessToken;
			}

			set
			{
				if (_accessToken != value)
				{
					_accessToken = value;
					RaisePropertyChanged(_accessTokenPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the OAuth AccessTokenSecret used to connect on behalf 
		/// of the current user.
		/// </summary>
		[DataMember]
		public string AccessTokenSecret
		{
			// Has to be kept together with AccessToken; the two are only useful as a pair to act
			// on behalf of the user.
			get
			{
				return _accessTokenSecret;
			}

			set
			{
				if (_accessTokenSecret != value)
				{
					_accessTokenSecret = value;
					RaisePropertyChanged(_accessTokenSecretPropertyChangedEventArgs);
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Id changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Id");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the Username changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _usernamePropertyChangedEventArgs = new PropertyChangedEventArgs(@"Username");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the AccessToken changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _accessTokenPropertyChangedEventArgs = new PropertyChangedEventArgs(@"AccessToken");

		/// <summary>
		/// Store a <see cref="PropertyChangedEventArgs"/> object
		/// which represent the AccessTokenSecret changes.
		/// </summary>
		private static readonly PropertyChangedEventArgs _accessTokenSecretPropertyChangedEventArgs = new PropertyChangedEventArgs(@"AccessTokenSecret");

		#endregion

		#region Fields

		/// <summary>
		/// Store the identifier of the Twitter account linked to the current user.
		/// </summary>
		private int _id;

		/// <summary>
		/// Store the username of the Twitter account linked to the current user.
		/// </summary>
		private string _username;

		/// <summary>
		/// Store the AccessToken of the Twitter account linked to the current user.
		/// </summary>
		private string _accessToken;

		/// <summary>
		/// Store the AccessTokenSecret of the Twitter account linked to the current user.
		/// </summary>
		private string _accessTokenSecret;

		#endregion
	}
}
