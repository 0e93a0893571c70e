namespace com.dranelio.business.admin {
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains information about AdminPublicationBlockShort.
    /// </summary>
    [DataContract]
    public class AdminPublicationBlockShort : BaseAdminPropertyChanged {

        #region Fields

        /// <summary>
        /// PropertyChangedEventArgs related to AdminPartner <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _adminPartnerPropertyChangedEventArgs =
            new PropertyChangedEventArgs("AdminPartner");

        /// <summary>
        /// Private member corresponding to AdminPartner <see cref="AdminPartner"/>.
        /// </summary>
        private AdminPartner _adminPartner;

        /// <summary>
        /// PropertyChangedEventArgs related to AdminLanguage <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _adminLanguagePropertyChangedEventArgs =
            new PropertyChangedEventArgs("AdminLanguage");

        /// <summary>
        /// Private member corresponding to AdminLanguage <see cref="AdminLanguage"/>.
        /// </summary>
        private AdminLanguage _adminLanguage;

        /// <summary>
        /// PropertyChangedEventArgs related to PagePriority <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _pagePriorityPropertyChangedEventArgs =
            new PropertyChangedEventArgs("PagePriority");

        /// <summary>
        /// Private member corresponding to PagePriority <see cref="PagePriority"/>.
        /// </summary>
        private AdminPagePriority _pagePriority;

        /// <summary>
        /// PropertyChangedEventArgs related to IsObama <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _isObamaPropertyChangedEventArgs =
            new PropertyChangedEventArgs("IsObama");

        /// <summary>
        /// Private member corresponding to IsObama <see cref="IsObama"/>.
        /// </summary>
        private bool _isObama;

        /// <summary>
        /// PropertyChangedEventArgs related to IsPackaged <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _isPackagedPropertyChangedEventArgs =
            new PropertyChangedEventArgs("IsPackaged");

        /// <summary>
        /// Private member corresponding to IsPackaged <see cref="IsPackaged"/>.
        /// </summary>
        private bool _isPackaged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a the AdminPartner.
        /// </summary>
        [DataMember]
        public AdminPartner AdminPartner
        {
            get { return _adminPartner; }

            set
            {
                // AdminPartner and AdminLanguage are compared with != here. Whether that means
                // reference or value equality depends on how those types define the operator.
                if (_adminPartner != value)
                {
                    _adminPartner = value;
                    // Each property has its own static event-args instance, shared by all objects,
                    // so no allocation happens per change.
                    RaisePropertyChanged(_adminPartnerPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a the AdminLanguage.
        /// </summary>
        [DataMember]
        public AdminLanguage AdminLanguage
        {
            get { return _adminLanguage; }

            set
            {
                if (_adminLanguage != value)
                {
                    _adminLanguage = value;
                    RaisePropertyChanged(_adminLanguagePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a the PagePriority.
        /// </summary>
        [DataMember]
        public AdminPagePriority PagePriority
        {
            get { return _pagePriority; }

            set
            {
                // PagePriority follows the same pattern: a notification fires only when a
                // different value is assigned.
                if (_pagePriority != value)
                {
                    _pagePriority = value;
                    RaisePropertyChanged(_pagePriorityPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a the IsObama.
        /// </summary>
        [DataMember]
        public bool IsObama
        {
            get { return _isObama; }

            set
            {
                // The two flags keep their false default until they are set. Setting false on a
                // new instance raises no event.
                if (_isObama != value)
                {
                    _isObama = value;
                    RaisePropertyChanged(_isObamaPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a the IsPackaged.
        /// </summary>
        [DataMember]
        public bool IsPackaged
        {
            get { return _isPackaged; }

            set
            {
                if (_isPackaged != value)
                {
                    _isPackaged = value;
                    RaisePropertyChanged(_isPackagedPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
