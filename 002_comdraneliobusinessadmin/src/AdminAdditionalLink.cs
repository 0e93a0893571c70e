/*
 * Holds one additional link as a serializable data contract that tells listeners when its values
 * change. Each of the six data-member setters compares the new value with the stored field. Only
 * when they differ does it store the value and raise PropertyChanged through the base class, using
 * a cached event-args instance, so assigning an equal value is silent. IsModified stands apart: it
 * is a plain auto-property with no notification and no DataMember, so the data-contract serializer
 * leaves it out.
 */
using System.Runtime.Serialization;
using com.dranelio.enums;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminAdditionalLink : BaseAdminPropertyChanged
    {
        /// <summary>
        /// These event-args instances are static and shared by every instance, so raising a
        /// notification allocates nothing. Each string must match its property name exactly, or
        /// bound listeners will not react to the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
        private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");
        private static readonly PropertyChangedEventArgs _labelPropertyChangedEventArgs = new PropertyChangedEventArgs("Label");

        private static readonly PropertyChangedEventArgs _languagePropertyChangedEventArgs = new PropertyChangedEventArgs("Language");
        private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
        private static readonly PropertyChangedEventArgs _categoryPropertyChangedEventArgs = new PropertyChangedEventArgs("Category");

        //-----------------------------------------------------------------------------------------

        protected int _netsportId;
        protected string _url;
        protected string _label;
        /// <summary>
        /// Nullable, so a link can carry no language at all; null takes part in the change test
        /// like any other value.
        /// </summary>
        protected AdminLanguage? _language;
        protected AdminAdditionalLinkType _type;
        protected AdditionalLinkCategory _category;

        //-----------------------------------------------------------------------------------------

        public AdminAdditionalLink()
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
                // The equality guard means writing the same id again raises no event, and the
                // event is raised only after the field already holds the new value.
                if (this._netsportId != value)
                {
                    this._netsportId = value;
                    this.RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Url
        {
            get
            {
                return this._url;
            }
            set
            {
                // String != compares contents, so an equal but distinct string instance raises
                // nothing, while going from null to an empty string does count as a change.
                if (this._url != value)
                {
                    this._url = value;
                    this.RaisePropertyChanged(_urlPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                if (this._label != value)
                {
                    this._label = value;
                    this.RaisePropertyChanged(_labelPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLanguage? Language
        {
            get
            {
                return this._language;
            }
            set
            {
                // This is a lifted comparison on the nullable. Null to a value, a value to null,
                // or one language to another each raise Language; null to null does not.
                if (this._language != value)
                {
                    this._language = value;
                    this.RaisePropertyChanged(_languagePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminAdditionalLinkType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                if (this._type != value)
                {
                    this._type = value;
                    this.RaisePropertyChanged(_typePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdditionalLinkCategory Category
        {
            get
            {
                return this._category;
            }
            set
            {
                if (this._category != value)
                {
                    this._category = value;
                    this.RaisePropertyChanged(_categoryPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Not a data member and raises no notification, so it is not serialized, and setting any
        /// other property leaves it unchanged.
        /// </summary>
        public bool IsModified { get; set; }
    }
}
