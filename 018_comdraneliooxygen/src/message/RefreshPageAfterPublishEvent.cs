using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A page was published, unpublished or restored from the domain tree; an open copy reloads.
    /// </summary>
    public class RefreshPageAfterPublishEvent
    {
        public RefreshPageAfterPublishEvent(OxygenAdminPage page, BaseDomainTreeNodeEntity.PublicationType type)
        {
            Page = page;
            Type = type;
        }

        public OxygenAdminPage Page { get; private set; }
        public BaseDomainTreeNodeEntity.PublicationType Type { get; private set; }
    }
}
