/*
 * Adds two serialized comments-deactivated flags, one original and one translated, to a searchable
 * admin entity, and reports changes to either through the base class's property-change
 * notification.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
	[DataContract]
	public abstract class AdminEntityCommentsDeactivable : AdminEntitySearchable, IAdminCommentsDeactivable {
		/// <summary>
		/// One cached instance is reused on every raise; its name string must match the property
		/// name for change listeners to match it.
		/// </summary>
		private static readonly PropertyChangedEventArgs _originalAreCommentsDeactivatedPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalAreCommentsDeactivated");
		[DataMember]
		public bool OriginalAreCommentsDeactivated {
			get {
				return _originalAreCommentsDeactivated;
			}
			set {
				// Assigning the value already held raises no notification.
				if (_originalAreCommentsDeactivated != value) {
					_originalAreCommentsDeactivated = value;
					RaisePropertyChanged(_originalAreCommentsDeactivatedPropertyChangedEventArgs);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _translatedAreCommentsDeactivatedPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedAreCommentsDeactivated");
		[DataMember]
		public bool TranslatedAreCommentsDeactivated {
			get {
				return _translatedAreCommentsDeactivated;
			}
			set {
				if (_translatedAreCommentsDeactivated != value) {
					_translatedAreCommentsDeactivated = value;
					RaisePropertyChanged(_translatedAreCommentsDeactivatedPropertyChangedEventArgs);
				}
			}
		}
		/// <summary>
		/// Both flags start false until set.
		/// </summary>
		private bool _originalAreCommentsDeactivated;
		private bool _translatedAreCommentsDeactivated;
		/// <summary>
		/// Passes its arguments unchanged to the base and sets neither flag.
		/// </summary>
		public AdminEntityCommentsDeactivable(AdminDataType dataType, AdminLanguage language, AdminUserDate modificationInfo) : base(dataType, 
			language, modificationInfo) {
		}
	}
}
