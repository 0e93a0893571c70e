/*
 * A property entity with a value; its constructor starts it with empty domain and change-log
 * lists.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminProperty : OxygenAdminPropertySearchable, IOxygenDomainEntity
    {
        [DataMember]
        public string Value { get; set; }

        public OxygenAdminProperty(AdminUserDate userDataModification )
            : base(userDataModification)
        {
            this.Domains = new List<OxygenAdminDomain>();

            this.ChangeLogs = new List<ChangeLog>();
        }

        public DataTable GetDomainsDataTable()
        {
            // Returns null rather than an empty table when there are no domains, so callers must
            // handle null. Each row holds the domain id and a null second column; for example,
            // domains 3 and 8 give {3, null} and {8, null}.
            if (Domains != null && Domains.Count > 0)
            {
                object[][] rows = new object[Domains.Count][];
                int n = 0;
                foreach (OxygenAdminDomain d in Domains)
                    rows[n++] = new object[] { d.Id, null };

                return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, rows);
            }

            return null;
        }
    }
}
