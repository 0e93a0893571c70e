using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A domain was saved; screens that show it take its new name.
    /// </summary>
    public class ModifyDomainEvent
    {
        public ModifyDomainEvent(OxygenAdminDomain domain)
        {
            Domain = domain;
        }

        public OxygenAdminDomain Domain { get; private set; }
    }
}
