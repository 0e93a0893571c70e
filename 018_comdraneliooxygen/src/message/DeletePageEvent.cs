using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A page (or page metadata) was deleted; Id is the deleted entity, -1 when not given.
    /// </summary>
    public class DeletePageEvent
    {
        public DeletePageEvent()
            : this(-1)
        {
        }

        public DeletePageEvent(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
