using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A sub view of the page opened under IdTask changed something: that page becomes dirty.
    /// </summary>
    public class SetDirtyPageEvent
    {
        public SetDirtyPageEvent(Guid idTask)
        {
            IdTask = idTask;
        }

        public Guid IdTask { get; private set; }
    }
}
