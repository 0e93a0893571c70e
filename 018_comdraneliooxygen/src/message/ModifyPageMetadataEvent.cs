using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A page metadata was saved; screens that show it refresh.
    /// </summary>
    public class ModifyPageMetadataEvent
    {
        public ModifyPageMetadataEvent(OxygenAdminPageMetadata pageMetadata)
        {
            PageMetadata = pageMetadata;
        }

        public OxygenAdminPageMetadata PageMetadata { get; private set; }
    }
}
