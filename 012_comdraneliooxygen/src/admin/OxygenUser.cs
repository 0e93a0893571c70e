/*
 * An admin-side user entity combining two account records, the user's bookmarks and layout
 * settings held as plain strings, and a profile. Each property caches a static event-args instance
 * and raises change notification through RaisePropertyChanged only when the assigned value differs
 * from the stored one. The constructor tags the entity as a user and gives it a new profile built
 * from the same modification info.
 */
using System.ComponentModel;
using com.dranelio.business.admin;
using com.dranelio.oxygen.common;
using System.Runtime.Serialization;
using com.dranelio.data;
using System.Diagnostics.CodeAnalysis;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenUser: OxygenAdminEntitySearchable
    {
        /// <summary>
        /// There is one shared instance per property name, created once for the type, so each
        /// notification reuses it instead of allocating.
        /// </summary>
        private static readonly PropertyChangedEventArgs _NetsportUserPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportUser");
        private com.dranelio.business.admin.AdminUserEntity _NetsportUser;
        [DataMember]
        public com.dranelio.business.admin.AdminUserEntity NetsportUser
        {
            get
            {
                return this._NetsportUser;
            }
            set
            {
                if( this._NetsportUser != value )
                {
                    this._NetsportUser = value;
                    this.RaisePropertyChanged(_NetsportUserPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _AdminEquinoxeUserPropertyChangedEventArgs = new PropertyChangedEventArgs("AdminEquinoxeUser");
        private com.dranelio.business.admin.AdminEquinoxeUser _AdminEquinoxeUser;
        [DataMember]
        public com.dranelio.business.admin.AdminEquinoxeUser AdminEquinoxeUser
        {
            get
            {
                return this._AdminEquinoxeUser;
            }
            set
            {
                if( this._AdminEquinoxeUser != value )
                {
                    this._AdminEquinoxeUser = value;
                    this.RaisePropertyChanged(_AdminEquinoxeUserPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _oxygenBookmarksPropertyChangedEventArgs = new PropertyChangedEventArgs("OxygenBookmarks");
        private string _oxygenBookmarks;
        [DataMember]
        public string OxygenBookmarks
        {
            get
            {
                return this._oxygenBookmarks;
            }
            set
            {
                // Compared as strings by content, so reassigning identical text raises no event.
                if (this._oxygenBookmarks != value)
                {
                    this._oxygenBookmarks = value;
                    this.RaisePropertyChanged(_oxygenBookmarksPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _oxygenLayoutSettingsPropertyChangedEventArgs = new PropertyChangedEventArgs("OxygenLayoutSettings");
        private string _oxygenLayoutSettings;
        [DataMember]
        public string OxygenLayoutSettings
        {
            get
            {
                return this._oxygenLayoutSettings;
            }
            set
            {
                if (this._oxygenLayoutSettings != value)
                {
                    this._oxygenLayoutSettings = value;
                    this.RaisePropertyChanged(_oxygenLayoutSettingsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _ProfilePropertyChangedEventArgs = new PropertyChangedEventArgs("Profile");
        /// <summary>
        /// Set at construction, but the setter below still accepts null later.
        /// </summary>
        private  OxygenProfileEntity _Profile;
        [DataMember]
        public OxygenProfileEntity Profile
        {
            get
            {
                return this._Profile;
            }
            set
            {
                if( this._Profile != value )
                {
                    this._Profile = value;
                    this.RaisePropertyChanged(_ProfilePropertyChangedEventArgs);
                }
            }
        }

        public OxygenUser(AdminUserDate modificationInfo) :
            base(OxygenDataType.User, modificationInfo)
        {
            // Writes the backing field directly, so no change event fires while the object is
            // still being built. The profile starts with the same modification info as the user.
            this._Profile = new OxygenProfileEntity(modificationInfo);
        }

    }
}
