using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A property was deleted; Id is the deleted property, -1 when not given.
    /// </summary>
    public class DeletePropertyEvent
    {
        public DeletePropertyEvent()
            : this(-1)
        {
        }

        public DeletePropertyEvent(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
