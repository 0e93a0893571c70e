/*
 * Holds one domain entry (id, name, type) together with a fragment name, a checked state and a
 * flag saying whether the entry may be updated. FragmentName, IsChecked and CanBeUpdated raise
 * change notifications through the base view model. The constructors form a chain in which each
 * overload calls a shorter one, ending at the default constructor.
 */
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel
{
    public class Fragment : BaseOxygenViewModel
    {
        /// <summary>
        /// Backing field for CanBeUpdated; it can change only through the constructors, because the
        /// property setter is private.
        /// </summary>
        private bool _canBeUpdated;
        /// <summary>
        /// Allows to achieve the correct binding to the Fragment Name property in viewmodel
        /// </summary>
        public const string FragmentNamePropertyName = "FragmentName";

        /// <summary>
        /// Allows to achieve the correct binding to the Is Checked property in viewmodel.
        /// </summary>
        public const string IsCheckedPropertyName = "IsChecked";

        private bool _ischecked;

        private string _fragmentname = string.Empty;

        /// <summary>
        /// No constructor sets Id, so it stays 0 until a caller assigns it.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// DomainName, DomainType and DomainId are plain auto-properties, so changing them after
        /// construction raises no change notification.
        /// </summary>
        public string DomainName { get; set; }

        public string DomainType { get; set; }

        public int DomainId { get; set; }

        public bool CanBeUpdated
        {
            get { return _canBeUpdated; }
            private set
            {
                // Notifies only on a real change; the field starts false and the default
                // constructor sets it to true, so every new Fragment raises one notification for
                // CanBeUpdated.
                if (value != _canBeUpdated)
                {
                    _canBeUpdated = value;
                    RaisePropertyChanged("CanBeUpdated", true);

                }
            }
        }

        /// <summary>
        /// get and set the FragmentName property.
        /// </summary>
        public string FragmentName
        {
            get
            {
                return _fragmentname;
            }
            set
            {
                // Returning early on an equal string avoids a redundant notification to bound
                // views.
                if (_fragmentname == value)
                {
                    return;
                }

                _fragmentname = value;
                RaisePropertyChanged(FragmentNamePropertyName);
            }
        }

        /// <summary>
        /// Gets and set the IsChecked property.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _ischecked;
            }

            set
            {
                if (_ischecked == value)
                {
                    return;
                }

                _ischecked = value;
                RaisePropertyChanged(IsCheckedPropertyName);
            }
        }
        
        /// <summary>
        /// Every other constructor chains down to this one, so CanBeUpdated starts as true and only
        /// the overloads taking canBeUpdated can turn it to false.
        /// </summary>
        public Fragment()
            : base()
        {
            CanBeUpdated = true;
        }

        public Fragment(int domainId, string domainname, string domainType)
            : this()
        {
            DomainId = domainId;
            DomainName = domainname;
            DomainType = domainType;
        }

        public Fragment(int domainId, string domainname, string domainType, bool ischecked)
            : this(domainId, domainname, domainType)
        {
            IsChecked = ischecked;
        }

        public Fragment(int domainId, string domainname, string domainType, bool ischecked, bool canBeUpdated)
            : this(domainId, domainname, domainType, ischecked)
        {
            CanBeUpdated = canBeUpdated;
        }

        public Fragment(int domainId, string domainname, string domainType, string fragmentname)
            : this(domainId, domainname, domainType)
        {
            FragmentName = fragmentname;
        }

        public Fragment(int domainId, string domainname, string domainType, string fragmentname, bool ischecked)
            : this(domainId, domainname, domainType, fragmentname)
        {
            IsChecked = ischecked;
        }

        /// <summary>
        /// Chains through the five-, four- and three-argument overloads and the default
        /// constructor, so for (3, "A", "B", "C", true, false) the domain fields, FragmentName "C"
        /// and IsChecked true are set first, and CanBeUpdated then moves from true to false.
        /// </summary>
        public Fragment(int domainId, string domainname, string domainType, string fragmentname, bool ischecked, bool canBeUpdated)
            : this(domainId, domainname, domainType, fragmentname, ischecked)
        {
            CanBeUpdated = canBeUpdated;
        }
    }
}
