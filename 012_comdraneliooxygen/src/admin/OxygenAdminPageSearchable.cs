/*
 * Searchable page model: the domanial entity plus a MIME type that starts as Html. Both
 * constructors set up keywords and an empty change-log list; the typed one tags the entity as a
 * page and sets modification info, which the base chain also sets.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminPageSearchable : BaseOxygenDomanialEntity
    {
        [DataMember]
        public MimeType Type { get; set; }

        public OxygenAdminPageSearchable(AdminUserDate modificationInfo) : base(OxygenDataType.Page, modificationInfo)
        {
            Type = MimeType.Html;
            ModificationInfo = modificationInfo;
            Keywords = new ObservableCollection<AdminKeyword>();
            ChangeLogs = new System.Collections.Generic.List<ChangeLog>();
        }

        public OxygenAdminPageSearchable()
        {
            Type = MimeType.Html;
            Keywords = new ObservableCollection<AdminKeyword>();
            ChangeLogs = new System.Collections.Generic.List<ChangeLog>();
        }
    }
}
