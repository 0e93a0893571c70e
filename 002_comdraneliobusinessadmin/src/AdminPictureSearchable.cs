/*
 * Search entry for a picture, built with the Picture data type, carrying a thumbnail string and an
 * agency; each setter raises its change notification only when the stored value changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace com.dranelio.business.admin 
{
	[DataContract]
	public class AdminPictureSearchable : AdminEntitySearchable, IAdminThumbnailSearchable, IAdminSearchable, IAdminLocalized, IAdminReference, IAdminIdentifier, ICloneable, IAdminThumbnailable {
		protected string _thumbnail;
		private AdminAgencySearchable _agency;
		public AdminPictureSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Picture, language, modificationInfo) {}
		[DataMember]
		public string Thumbnail {
			get {
				return _thumbnail;
			}

			set {
				// String inequality compares text, so assigning an equal string with different
				// identity raises no notification.
				if(_thumbnail != value) {
					_thumbnail = value;
					base.RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");
		[DataMember]
		public AdminAgencySearchable Agency {
			get {
				return _agency;
			}

			set {
				// Casting both sides to object forces a reference check, so an equal but distinct
				// agency instance still replaces the field and notifies.
				if((object)_agency != (object)value) {
					_agency = value;
					base.RaisePropertyChanged(_agencyPropertyChangedEventArgs);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _agencyPropertyChangedEventArgs = new PropertyChangedEventArgs("Agency");
	}
}
