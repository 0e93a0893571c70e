using System;
using com.dranelio.business.admin;
using com.dranelio.business.admin.exceptions;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown whe the entity is locked for modification or publication
    /// </summary>
    [System.SerializableAttribute]
    public class OxygenEntityLockedException : AdminEntityLockedException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lockInfo"></param>
        public OxygenEntityLockedException(AdminLock lockInfo)
            : base(lockInfo)
        {
        }
    }
}
