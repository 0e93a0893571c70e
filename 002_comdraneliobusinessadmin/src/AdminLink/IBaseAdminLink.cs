/*
 * Declares what a link exposes: a stored and a friendly URL form, a link type, a page string and
 * the admin entity it targets, all settable.
 */
#region Using directives

using System.Runtime.Serialization;

#endregion

namespace com.dranelio.business.admin.AdminLink
{
    #region Base Link
    public interface IBaseAdminLink
    {
        #region Properties
        [DataMember]
        string DatabaseUrl { get; set; }

        [DataMember]
        string FriendlyUrl { get; set; }

        [DataMember]
        BaseLinkType LinkType { get; set; }

        [DataMember]
        IAdminReference LinkedEntity { get; set; }

        [DataMember]
        string Page { get; set; }
        #endregion
    }
    #endregion
}
