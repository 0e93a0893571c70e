namespace com.dranelio.business.admin {
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains information about AdminPublicationBlock.
    /// </summary>
    [DataContract]
    public class AdminPublicationBlock : AdminPublicationBlockShort {

        #region Fields

        /// <summary>
        /// PropertyChangedEventArgs related to AdminPublicationPriorities <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _adminPublicationPrioritiesPropertyChangedEventArgs =
            new PropertyChangedEventArgs("AdminPublicationPriorities");

        /// <summary>
        /// Private member corresponding to AdminPublicationPriorities <see cref="AdminPublicationPriorities"/>.
        /// </summary>
        private AdminPublicationPriority[] _adminPublicationPriorities;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a the AdminPublicationPriorities.
        /// </summary>
        [DataMember]
        public AdminPublicationPriority[] AdminPublicationPriorities
        {
            get { return _adminPublicationPriorities; }

            set
            {
                // The comparison is by array reference. Changing elements inside the same array
                // raises no event; only assigning a different array does.
                if (_adminPublicationPriorities != value)
                {
                    _adminPublicationPriorities = value;
                    // The event carries the property name "AdminPublicationPriorities", which
                    // listeners use to tell which value changed.
                    RaisePropertyChanged(_adminPublicationPrioritiesPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
