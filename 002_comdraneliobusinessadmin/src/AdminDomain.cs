/*
 * Holds one domain's identifiers (numeric id, DNS host name, optional pre-production host name,
 * partner code and language id) as a data-contract object whose setters raise change notifications
 * through the base class. Serialization is bound to the private fields, not the properties, so
 * reading or writing the contract bypasses the setters and raises no events. The five-argument
 * constructor runs the four-argument one first, then adds the pre-production host. Hashing rests
 * on the domain id alone.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminDomain : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Each event-argument object is created once and shared, so a setter passes the same
        /// instance on every change instead of allocating a new one.
        /// </summary>
        private static readonly PropertyChangedEventArgs _domainIdProperty = 
            new PropertyChangedEventArgs("DomainId");

        private static readonly PropertyChangedEventArgs _dnsHostNameProperty = 
            new PropertyChangedEventArgs("DnsHostName");

        private static readonly PropertyChangedEventArgs _partnerCodeProperty = 
            new PropertyChangedEventArgs("PartnerCode");

        private static readonly PropertyChangedEventArgs _languageIdProperty = 
            new PropertyChangedEventArgs("LanguageId");

        private static readonly PropertyChangedEventArgs _dnsHostNamePropertyPreProd = new PropertyChangedEventArgs("DnsHostNamePreProd");
        /// <summary>
        /// These fields carry the DataMember marks, so the serialized member names are the field
        /// names rather than the property names.
        /// </summary>
        [DataMember] private int _domainId;
        [DataMember] private string _dnsHostName;
        [DataMember] private string _partnerCode;
        [DataMember] private int _languageId;
        [DataMember]private string _dnsHostNamePreProd;

        /// <summary>
        /// Writes the fields directly, so building an instance raises no PropertyChanged; the
        /// pre-production host stays null unless the longer constructor is used.
        /// </summary>
        public AdminDomain(int domainId, string dnsHostName, string partnerCode, int languageId)
        {
            _domainId = domainId;
            _dnsHostName = dnsHostName;
            _partnerCode = partnerCode;
            _languageId = languageId;
        }

        public AdminDomain(int domainId, string dnsHostName, string dnsHostNamePreProd, string partnerCode, int languageId)
            : this(domainId,dnsHostName,partnerCode,languageId)
        {
            _dnsHostNamePreProd = dnsHostNamePreProd;
        }

        public int DomainId
        {
            get
            {
                return _domainId;
            }
            set
            {
                // The guard keeps a repeated assignment silent; for the string properties the
                // comparison is by value, so assigning an equal string raises nothing.
                if (_domainId != value)
                {
                    _domainId = value;
                    RaisePropertyChanged(_domainIdProperty);
                }
            }
        }

        public string DnsHostName
        {
            get
            {
                return _dnsHostName;
            }
            set
            {
                if (_dnsHostName != value)
                {
                    _dnsHostName = value;
                    RaisePropertyChanged(_dnsHostNameProperty);
                }
            }
        }

        public string PartnerCode
        {
            get
            {
                return _partnerCode;
            }
            set
            {
                if (_partnerCode != value)
                {
                    _partnerCode = value;
                    RaisePropertyChanged(_partnerCodeProperty);
                }
            }
        }

        public int LanguageId
        {
            get
            {
                return _languageId;
            }
            set
            {
                if (_languageId != value)
                {
                    _languageId = value;
                    RaisePropertyChanged(_languageIdProperty);
                }
            }
        }

        public string DnsHostNamePreProd
        {
            get
            {
                return _dnsHostNamePreProd;
            }
            set
            {
                if (_dnsHostNamePreProd != value)
                {
                    _dnsHostNamePreProd = value;
                    RaisePropertyChanged(_dnsHostNamePropertyPreProd);
                }
            }
        }

        /// <summary>
        /// Two instances with the same DomainId hash alike whatever their host names; changing
        /// DomainId while the object sits in a hash-based collection moves it to another bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return DomainId.GetHashCode();
        }
    }
}
