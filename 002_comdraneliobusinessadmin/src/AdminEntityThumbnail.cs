/*
 * Data-contract entity reference that adds a thumbnail string and raises a change notification
 * only when that string changes. The second constructor builds one from an embedded entity by
 * copying its data type, NetsportId and Thumbnail.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEntityThumbnail : AdminEntityReference, IAdminThumbnailable
    {
        #region Fields

        protected string _thumbnail;

        private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");

        #endregion

        #region Constructor

        public AdminEntityThumbnail(AdminDataType dataType): base(dataType)
        {
        }

        /// <summary>
        /// The base call dereferences cloneSource, so a null source throws before anything is
        /// copied. NetsportId and Thumbnail are then assigned through their setters.
        /// </summary>
        public AdminEntityThumbnail(AdminEntityEmbedded cloneSource):base(cloneSource.DataType)
        {
            NetsportId = cloneSource.NetsportId;
            Thumbnail = cloneSource.Thumbnail;
        }

        #endregion

        #region Public Properties

        [DataMember]
        public string Thumbnail
        {
            get{return _thumbnail;}
            set
            {
                if (_thumbnail != value)
                {
                    _thumbnail = value;
                    RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
