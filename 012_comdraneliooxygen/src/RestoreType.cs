using System;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// Enum to determine the kind of backup to restore
    /// </summary>
    [DataContract]
    public enum RestoreType
    {
        /// <summary>
        /// Production
        /// </summary>
        [EnumMember]
        Prod = 1,

        /// <summary>
        /// Back PreProd
        /// </summary>
        [EnumMember]
        BackupProd = 2
    }
}
