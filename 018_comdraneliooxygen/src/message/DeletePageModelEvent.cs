using System;
using System.Collections.Generic;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.message
{
    /// <summary>
    /// A page model was deleted; Id is the deleted page model.
    /// </summary>
    public class DeletePageModelEvent
    {
        public DeletePageModelEvent(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
