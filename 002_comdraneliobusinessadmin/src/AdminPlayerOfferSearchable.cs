/*
 * The constructor adds no state and only forwards the offer data-type tag, language and
 * modification info to the base searchable type.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Offer
    /// </summary>
    [DataContract]
    public class AdminPlayerOfferSearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminPlayerOfferSearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Offer, language, modificationInfo) { }

        #endregion
    }
}
