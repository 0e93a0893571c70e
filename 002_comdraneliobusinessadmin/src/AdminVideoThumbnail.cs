/*
 * Builds a video thumbnail entry, always tagged with the Video data type. It is either left empty
 * or filled by copying the NetsportId and the picture's Thumbnail from an embedded video or a
 * live-comment entity.
 */
namespace com.dranelio.business.admin
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class AdminVideoThumbnail : AdminEntityThumbnail
    {
        public AdminVideoThumbnail()
            : base(AdminDataType.Video)
        { }

        public AdminVideoThumbnail(AdminVideoEmbedded cloneSource)
            : base(AdminDataType.Video)
        {
            this.NetsportId = cloneSource.NetsportId;
            this.Thumbnail = cloneSource.Picture.Thumbnail;
        }

        public AdminVideoThumbnail(AdminLiveCommentEntity cloneSource)
            : base(AdminDataType.Video)
        {
            // Rejects non-video live-comment entities before any property is copied, so the caller
            // never receives a half-filled thumbnail.
            if (cloneSource.DataType != AdminDataType.Video)
            {
                throw new ArgumentException("The argument is not a video....");
            }
            this.NetsportId = cloneSource.NetsportId;
            this.Thumbnail = cloneSource.Picture.Thumbnail;
        }
    }
}
