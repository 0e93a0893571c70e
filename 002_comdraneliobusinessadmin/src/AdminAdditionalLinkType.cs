/*
 * Describes a kind of additional link, with an id and a name, as a serializable data contract. Its
 * setters raise PropertyChanged only when the value actually changes, using static event-args
 * instances shared by all instances.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminAdditionalLinkType : BaseAdminPropertyChanged
    {
        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");

        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");

        //-----------------------------------------------------------------------------------------

        protected int _netsportId;
        protected string _name;

        //-----------------------------------------------------------------------------------------

        public AdminAdditionalLinkType()
        {

        }

        //-----------------------------------------------------------------------------------------

        [DataMember]
        public int NetsportId
        {
            get
            {
                return this._netsportId;
            }
            set
            {
                if (this._netsportId != value)
                {
                    this._netsportId = value;
                    // Raised after the field is updated, so handlers that read NetsportId see the
                    // new value.
                    this.RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Comparison is by content; null and an empty string count as different, so
                // switching between them raises Name.
                if (this._name != value)
                {
                    this._name = value;
                    this.RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }
    }
}
