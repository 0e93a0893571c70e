/*
 * A searchable record for an animation. Its constructor fixes the data type to Animation and
 * forwards the language and modification info to the base. It adds a Thumbnail string that is
 * serialized and raises PropertyChanged only when its value changes.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminAnimationSearchable : AdminEntitySearchable, IAdminThumbnailSearchable
    {
        #region Members

        private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");
        /// <summary>
        /// Protected, so derived classes such as AdminAnimationEntity can write it directly, but a
        /// direct write skips the change notification.
        /// </summary>
        protected string _thumbnail;

        #endregion Members

        #region Constructor

        public AdminAnimationSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Animation, language, modificationInfo)
        {
        }

        #endregion Constructor

        #region IAdminThumbnailSearchable Members

        /// <summary>
        /// Vignette (thumbnail)
        /// </summary>
        [DataMember]
        public string Thumbnail
        {
            get
            {
                return this._thumbnail;
            }

            set
            {
                if (this._thumbnail != value)
                {
                    this._thumbnail = value;
                    this.RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
                }
            }
        }

        #endregion IAdminThumbnailSearchable Members
    }
}
