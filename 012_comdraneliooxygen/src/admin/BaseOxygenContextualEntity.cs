/*
 * Abstract serializable base for admin entities bound to a Context, adding integration and backup
 * version numbers, a deletion flag and a directory to the searchable entity. Both constructors
 * create a new Context, so instances never start with it null.
 */
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// KnownType lets the data-contract serializer accept page and property instances where this
    /// base type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OxygenAdminPage))]
    [KnownType(typeof(OxygenAdminProperty))]
    public abstract class BaseOxygenContextualEntity : OxygenAdminEntitySearchable, IOxygenContextualEntity
    {
        [DataMember]
        public Context Context { get; set; }

        [DataMember]
        public int? IntegrationVersion { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public int? BackupVersion { get; set; }

        [DataMember]
        public string Directory { get; set; }

        public BaseOxygenContextualEntity(OxygenDataType dataType, AdminUserDate modificationInfo) : base(dataType, modificationInfo)
        {
            Context = new Context();
        }

        public BaseOxygenContextualEntity()
        {
            Context = new Context();
        }

    }
}
