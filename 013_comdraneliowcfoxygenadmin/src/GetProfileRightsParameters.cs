using System.Runtime.Serialization;

namespace com.dranelio.wcf.oxygen.admin
{
    /// <summary>
    /// Class for wcf wrapping about getting permission by profile and optionally by feature.
    /// </summary>
    [DataContract]
    public class GetProfileRightsParameters
    {
        private int _profileId;
        /// <summary>
        /// A null FeatureId means the rights are requested for the profile without narrowing to one
        /// feature.
        /// </summary>
        private int? _featureId;

        /// <summary>
        /// Public constructor of GetProfileRightsParameters class.
        /// </summary>
        /// <param name="profileId">
        /// The profile id.
        /// </param>
        /// <param name="featureId">
        /// The feature id.
        /// </param>
        public GetProfileRightsParameters(int profileId, int? featureId = null)
        {
            // Neither id is validated; any value, negative included, is stored.
            this.ProfileId = profileId;
            this.FeatureId = featureId;
        }

        /// <summary>
        /// Gets or sets the profile id.
        /// </summary>
        [DataMember]
        public int ProfileId
        {
            get { return _profileId; }
            set { _profileId = value; }
        }

        /// <summary>
        /// Gets or sets feature id.
        /// </summary>
        [DataMember]
        public int? FeatureId
        {
            get { return _featureId; }
            set { _featureId = value; }
        }
    }
}
