/*
 * Links a right, stored as a ProfileAction in RightsNum, to a feature and to the profile that
 * holds it. Each setter stores the value and raises a change notification only when the new value
 * differs from the current one under !=, using a cached event args instance per property.
 */
using E = com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
	[System.Runtime.Serialization.DataContract]
	public class OxygenProfileRight : com.dranelio.business.admin.BaseAdminPropertyChanged
	{
		#region Members

		private E::ProfileAction _RightsNum;

		[System.Runtime.Serialization.DataMember]
		public E::ProfileAction RightsNum
		{
			get { return this._RightsNum; }
			set
			{
				if (this._RightsNum != value)
				{
					this._RightsNum = value;
					this.RaisePropertyChanged(OxygenProfileRight._RightsPropertyChangedEventArgs);
				}
			}
		}
		private static readonly System.ComponentModel.PropertyChangedEventArgs _RightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("RightsNum");

		private OxygenAdminFeature _Feature;
		[System.Runtime.Serialization.DataMember]
		public OxygenAdminFeature Feature
		{
			get { return this._Feature; }
			set
			{
				if (this._Feature != value)
				{
					this._Feature = value;
					this.RaisePropertyChanged(OxygenProfileRight._FeaturePropertyChangedEventArgs);
				}
			}
		}
		private static readonly System.ComponentModel.PropertyChangedEventArgs _FeaturePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Feature");


		/// <summary>
		/// Profile is an OxygenProfileEntity, whose Rights and NewRights collections hold
		/// OxygenProfileRight items, so a right and its profile can refer to each other.
		/// </summary>
		private OxygenProfileEntity _Profile;
		[System.Runtime.Serialization.DataMember]
		public OxygenProfileEntity Profile
		{
			get { return this._Profile; }
			set
			{
				if (this._Profile != value)
				{
					this._Profile = value;
					this.RaisePropertyChanged(OxygenProfileRight._ProfileIdPropertyChangedEventArgs);
				}
			}
		}
		private static readonly System.ComponentModel.PropertyChangedEventArgs _ProfileIdPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Profile");


		#endregion

	}
}
