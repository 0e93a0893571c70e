/*
 * Describes an admin profile with a description and two collections of rights, Rights and
 * NewRights. It raises a property change notification when any of these is replaced, reusing a
 * cached PropertyChangedEventArgs instance for each property rather than creating one per change.
 */
using E = com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
	[System.Runtime.Serialization.DataContract]
	public class OxygenProfileEntity : OxygenAdminEntitySearchable, IOxygenEntity
	{
		#region Members

        /// <summary>
        /// Both collections start empty, so callers can add rights without null checks.
        /// </summary>
        public OxygenProfileEntity(E::AdminUserDate modificationInfo)
        {
            this._Rights = new System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight>();
            this._NewRights = new System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight>();
        }

		private System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight> _Rights;

		[System.Runtime.Serialization.DataMember]
		public System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight> Rights
		{
			get { return this._Rights; }
			set
			{
				// Only assigning a different collection instance raises the event; adding to or
				// removing from the current collection does not pass through this setter.
				if (this._Rights != value)
				{
					this._Rights = value;

					this.RaisePropertyChanged(_RightsPropertyChangedEventArgs);
				}
			}
		}
		[System.Runtime.Serialization.DataMember]
		static readonly System.ComponentModel.PropertyChangedEventArgs _RightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Rights");

        private System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight> _NewRights;

		[System.Runtime.Serialization.DataMember]
        public System.Collections.ObjectModel.ObservableCollection<OxygenProfileRight> NewRights
		{
            get { return this._NewRights; }
			set
			{
                if (this._NewRights != value)
				{
                    this._NewRights = value;

                    this.RaisePropertyChanged(_NewRightsPropertyChangedEventArgs);
				}
			}
		}
        static readonly System.ComponentModel.PropertyChangedEventArgs _NewRightsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("NewRights");

        private string _Description;

		[System.Runtime.Serialization.DataMember]
        public string Description
		{
            get { return _Description; }
			set
			{
                // Strings compare by value here, so setting an equal description raises nothing.
                if (_Description != value)
				{
                    _Description = value;

                    RaisePropertyChanged(_DescriptionPropertyChangedEventArgs);
				}
			}
		}
        static readonly System.ComponentModel.PropertyChangedEventArgs _DescriptionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Description");


		#endregion

	}
}
