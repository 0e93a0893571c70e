/*
 * Describes the picture formats that an admin picture can be cropped and resized into, as data
 * contracts for serialization. Formats compare equal by FormatId alone. Helpers build the file
 * path of a resized variant and clamp a focal point into a crop rectangle. Two small reference and
 * thumbnail types tag their base entities with the Picture data type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPictureFormat
    {
        public AdminPictureFormat()
        {
            PictureFormatId = -1; // default to -1 for insert
            IsCropDirty = false;
            IsHomeCustomisationDefault = false;
            IsLarge = false;
        }

        [DataMember]
        public int PictureFormatId { get; set; }
        [DataMember]
        public int FormatId { get; set; }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public Rectangle Crop { get; set; }
        [DataMember]
        public Size Dimensions { get; set; }
        [DataMember]
        public int MinimumCropWidth { get; set; }
        [DataMember]
        public bool IsCropDirty { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public int? MasterFormatId { get; set; }
        [DataMember]
        public bool HomeCustomisation { get; set; }
        [DataMember]
        public bool IsHomeCustomisationDefault { get; set; }
        [DataMember]
        public bool IsLarge { get; set; }
        /// <summary>
        /// These two flags carry no DataMember attribute, so they are not serialized and come back
        /// false after a round trip.
        /// </summary>
        public bool IsPictureSizeBelowCropSize { get; set; }
        public bool IsClippingRectangleBelowCropSize { get; set; }

        /// <summary>
        /// Only FormatId is compared, so two formats with different crops, dimensions or
        /// PictureFormatId are still equal, and GetHashCode uses the same key to stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            AdminPictureFormat picFormatToCompareTo = obj as AdminPictureFormat;

            if (picFormatToCompareTo == null)
                return false;

            return picFormatToCompareTo.FormatId == this.FormatId;
        }

        public override int GetHashCode()
        {
            return FormatId.GetHashCode();
        }

        public static readonly string FilePathFormat = "{0}-{1}-{2}-{3}{4}";

        /// <summary>
        /// Example: "/img/cat.jpg" with PictureFormatId 5 and dimensions 200x100 gives
        /// "/img/cat-5-200-100.jpg". Only "/" counts as a separator here. With no slash, lastSlash
        /// is -1, Remove(0) yields an empty path, and just the file name is returned.
        /// </summary>
        public static string GetPictureFormatPath(string originalPicturePath, AdminPictureFormat format)
        {
            // get the path and filename without extension
            int lastSlash = originalPicturePath.LastIndexOf("/");
            string path = originalPicturePath.Remove(lastSlash + 1);
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(originalPicturePath);
            string extension = Path.GetExtension(originalPicturePath);

            return path + string.Format(FilePathFormat, new object[] { filenameWithoutExtension, format.PictureFormatId, format.Dimensions.Width, format.Dimensions.Height, extension });
        }

        /// <summary>
        /// Clamps each axis independently into [X, Right] and [Y, Bottom]. For a rectangle at
        /// (10,10) sized 100x50, the point (5,80) becomes (10,60).
        /// </summary>
        public static Point GetNearestPoint(Rectangle format, Point focalPoint)
        {
            int pointX = format.X;
            int pointY = format.Y;


            // this is used when the focal point is outside the format
            if (focalPoint.X > format.X)
            {
                if (focalPoint.X < format.Right)
                {
                    pointX = focalPoint.X;
                }
                else
                {
                    pointX = format.Right;
                }
            }
            if (focalPoint.Y > format.Y)
            {
                if (focalPoint.Y < format.Bottom)
                {
                    pointY = focalPoint.Y;
                }
                else
                {
                    pointY = format.Bottom;
                }
            }

            return new Point(pointX, pointY);
        }

        /// <summary>
        /// Rectangle.Contains includes the left and top edges but excludes Right and Bottom, so a
        /// point clamped onto those edges by GetNearestPoint tests as outside.
        /// </summary>
        public static bool IsFocalPointInPictureFormat(Rectangle format, Point focalPoint)
        {
            return format.Contains(focalPoint);
        }

    }

    [DataContract]
    public class AdminPictureReference : AdminEntityReference
    {
        /// <summary>
        /// Fixes the base entity's data type to Picture, so callers need not supply it.
        /// </summary>
        public AdminPictureReference()
            : base(AdminDataType.Picture)
        { }
    }

    [DataContract]
    public class AdminPictureThumbnail : AdminEntityThumbnail
    {
        public AdminPictureThumbnail() : base(AdminDataType.Picture) { }
    }

}
