/*
 * Records one profile right as a profile, a feature and one of its properties, a sport, an
 * optional language and a ProfileAction value, serialized as a data contract. Each property is set
 * on its own, with no check that links one to another. Each setter notifies through the inherited
 * RaisePropertyChanged only when the assigned value differs from the stored one.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEquinoxeProfileRight : BaseAdminPropertyChanged
    {
        private static readonly PropertyChangedEventArgs _SportPropertyChangedEventArgs = new PropertyChangedEventArgs("Sport");
        private IAdminListable _Sport;
        [DataMember]
        public IAdminListable Sport
        {
            get { return _Sport; }
            // Sport is typed as an interface, so != compares references here, and assigning a
            // different object with the same content still raises a notification.
            set { if (_Sport != value) { _Sport = value; RaisePropertyChanged(_SportPropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _LangPropertyChangedEventArgs = new PropertyChangedEventArgs("Lang");
        private AdminLanguage? _Lang;
        [DataMember]
        public AdminLanguage? Lang
        {
            get { return _Lang; }
            // A null language counts as a value of its own: moving between null and any language
            // raises a notification.
            set { if (_Lang != value) { _Lang = value; RaisePropertyChanged(_LangPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// The notification carries the public property name RightsNum, which is the name that
        /// listeners receive.
        /// </summary>
        private static readonly PropertyChangedEventArgs _RightsPropertyChangedEventArgs = new PropertyChangedEventArgs("RightsNum");
        private ProfileAction _RightsNum;
        [DataMember]
        public ProfileAction RightsNum
        {
            get { return _RightsNum; }
            set { if (_RightsNum != value) { _RightsNum = value; RaisePropertyChanged(_RightsPropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _FeaturePropertyChangedEventArgs = new PropertyChangedEventArgs("Feature");
        private AdminEquinoxeFeature _Feature;
        [DataMember]
        public AdminEquinoxeFeature Feature
        {
            get { return _Feature; }
            set { if (_Feature != value) { _Feature = value; RaisePropertyChanged(_FeaturePropertyChangedEventArgs); } }
        }

        private static readonly PropertyChangedEventArgs _FeaturePropertyPropertyChangedEventArgs = new PropertyChangedEventArgs("FeatureProperty");
        private AdminEquinoxeFeatureProperty _FeatureProperty;
        [DataMember]
        public AdminEquinoxeFeatureProperty FeatureProperty
        {
            get { return _FeatureProperty; }
            set { if (_FeatureProperty != value) { _FeatureProperty = value; RaisePropertyChanged(_FeaturePropertyPropertyChangedEventArgs); } }
        }

        /// <summary>
        /// The notification name is Profile, which matches the public property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ProfileIdPropertyChangedEventArgs = new PropertyChangedEventArgs("Profile");
        private AdminEquinoxeProfileEntity _Profile;
        [DataMember]
        public AdminEquinoxeProfileEntity Profile
        {
            get { return _Profile; }
            set { if (_Profile != value) { _Profile = value; RaisePropertyChanged(_ProfileIdPropertyChangedEventArgs); } }
        }
    } 
}
