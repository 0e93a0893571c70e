/*
 * Link-type value pairing an AdminLinkType with an EmbedType, with the two setters keeping them
 * consistent. Choosing a link type resets the embed type to None, and choosing an embed type
 * forces the link type to External. The companion field is written directly, so only the property
 * actually set raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Enums = com.dranelio.enums;

namespace com.dranelio.business.admin {
    [DataContract]
    public class BaseLinkType : BaseAdminPropertyChanged {
        private static readonly PropertyChangedEventArgs _adminLinkTypePropertyChangedEventArgs
            = new PropertyChangedEventArgs("AdminLinkType");
        private AdminLinkType _adminLinkType;
        private static readonly PropertyChangedEventArgs _embedTypePropertyChangedEventArgs
            = new PropertyChangedEventArgs("EmbedType");
        private Enums.EmbedType _embedType;

        [DataMember]
        public AdminLinkType AdminLinkType {
            get { return _adminLinkType; }
            set {
                if (_adminLinkType != value) {
                    _adminLinkType = value;
                    RaisePropertyChanged(_adminLinkTypePropertyChangedEventArgs);
                    this._embedType = Enums.EmbedType.None;
                }
            }
        }

        [DataMember]
        public Enums.EmbedType EmbedType {
            get { return _embedType; }
            set {
                if (_embedType != value) {
                    _embedType = value;
                    RaisePropertyChanged(_embedTypePropertyChangedEventArgs);
                    this._adminLinkType = AdminLinkType.External;
                }
            }
        }

        public BaseLinkType() { }

        public BaseLinkType(AdminLinkType type) {
            this.AdminLinkType = type;
        }

        public BaseLinkType(Enums.EmbedType type) {
            this.EmbedType = type;
        }

        public override string ToString() {
            // For example, link type External with embed None gives external. Any other embed type
            // returns its own name with its original casing.
            if (this.EmbedType == Enums.EmbedType.None) {
                return this.AdminLinkType.ToString().ToLower();
            }
            else {
                return this.EmbedType.ToString();
            }
        }
    }
}
