/*
 * Declares the minimal contract for an epg item: a settable name and integer id, separate from the
 * admin identifier interfaces.
 */
#region Using directives

using System.Runtime.Serialization;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.epg
{
    #region Base

    public interface IAdminEpgReference
    {
        #region Properties

        [DataMember]
        string Name { get; set; }

        [DataMember]
        int Id { get; set; }
        #endregion
    }
    #endregion
}
