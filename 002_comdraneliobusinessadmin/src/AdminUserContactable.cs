/*
 * Extends the user list entry with an email address. The address is serialized as a data member
 * and calls RaisePropertyChanged only when a different value is assigned.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminUserContactable : AdminUserListable {
        protected string _emailAddress;

        public AdminUserContactable() {}

        [DataMember]
        public string EmailAddress {
            get { return _emailAddress; }
            set {
                if (_emailAddress != value) {
                    _emailAddress = value;
                    RaisePropertyChanged(_emailAddressPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// One static instance is shared by every object, so each change notification reuses it
        /// instead of allocating new event args.
        /// </summary>
        static readonly PropertyChangedEventArgs _emailAddressPropertyChangedEventArgs = new PropertyChangedEventArgs("EmailAddress");
    }
}
