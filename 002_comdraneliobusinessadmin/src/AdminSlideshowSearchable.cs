/*
 * Search entry for a slideshow, built with the Slideshow data type, whose one added member is a
 * thumbnail string that notifies listeners when it changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace com.dranelio.business.admin 
{
	[DataContract]
	public class AdminSlideshowSearchable : AdminEntitySearchable, IAdminThumbnailSearchable, IAdminSearchable, IAdminLocalized, IAdminReference, IAdminIdentifier, ICloneable, IAdminThumbnailable {
		protected string _thumbnail;
		public AdminSlideshowSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Slideshow, language, modificationInfo) {}
		[DataMember]
		public string Thumbnail {
			get {
				return _thumbnail;
			}

			set {
				// Text equality guards the notification, so setting the same thumbnail twice
				// raises it only once.
				if(_thumbnail != value) {
					_thumbnail = value;
					base.RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
				}
			}
		}
		/// <summary>
		/// One static instance serves every slideshow entry.
		/// </summary>
		private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");
	}
}
