using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A domain was created; the domain list and publication screens add it.
    /// </summary>
    public class AddDomainEvent
    {
        public AddDomainEvent(OxygenAdminDomain domain)
        {
            Domain = domain;
        }

        public OxygenAdminDomain Domain { get; private set; }
    }
}
