using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
	public class AdminVideoEmbedded : AdminEntityEmbedded {
        private AdminPictureThumbnail _picture;

        public AdminVideoEmbedded(AdminLanguage language) : base(AdminDataType.Video, language) {}

        [DataMember]
        public AdminPictureThumbnail Picture {
            get { return _picture; }
            set {
                if (_picture != value) {
                    _picture = value;
                    // Thumbnail is copied from the new picture (or cleared when there is none)
                    // before notifying, so Picture listeners already see the matching Thumbnail.
                    this.Thumbnail = _picture != null ? _picture.Thumbnail : null;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }
        static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
    }
}
