/*
 * Searchable base for page metadata. One constructor tags the entity as page metadata through the
 * base and stores the given modification info. The parameterless constructor only prepares an
 * empty change-log list.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminPageMetadataSearchable : BaseOxygenDomanialEntity
    {
        public OxygenAdminPageMetadataSearchable()
        {
            this.ChangeLogs = new List<ChangeLog>();
        }

        public OxygenAdminPageMetadataSearchable(AdminUserDate userDataModification) : 
                        base(OxygenDataType.PageMetadata, userDataModification)
        {
            this.ModificationInfo = userDataModification;

            this.ChangeLogs = new List<ChangeLog>();
        }
    }
}
