using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A page was saved; screens that show it refresh.
    /// </summary>
    public class ModifyPageEvent
    {
        public ModifyPageEvent(OxygenAdminPage page)
        {
            Page = page;
        }

        public OxygenAdminPage Page { get; private set; }
    }
}
