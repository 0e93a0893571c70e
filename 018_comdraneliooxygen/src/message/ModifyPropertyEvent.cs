using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A property was saved; screens that show it refresh.
    /// </summary>
    public class ModifyPropertyEvent
    {
        public ModifyPropertyEvent(OxygenAdminProperty property)
        {
            Property = property;
        }

        public OxygenAdminProperty Property { get; private set; }
    }
}
