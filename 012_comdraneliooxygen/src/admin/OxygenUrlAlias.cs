/*
 * Context element for a URL alias, typed AliasUrl from construction.
 */
using System.Data;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenUrlAlias : OxygenAdminContextElement
    {

        [DataMember]
        public string UrlName { get; set; }

        public OxygenUrlAlias()
        {
            Type = TypeNu.AliasUrl;
        }

        /// <summary>
        /// Reads id, name and URL name from the row; a cast throws if its column is absent or holds
        /// DBNull.
        /// </summary>
        public OxygenUrlAlias(DataRow row) : this()
        {
            Id = (int)row["URL_ID"];
            Name = (string)row["URL_NAME_CH"];
            UrlName = (string)row["URL_URLNAME_CH"];
        }

        public override string ToString()
        {
            return string.Format("UrlAlias : {0} - {1} - {2}", Id, Name, UrlName);
        }
    }
}
