/*
 * Supplies the data carried when a bookmark item is dragged. A BookMarkO2Entity yields its
 * underlying entity. An OxygenAdminContextElement is copied into a new instance with the same Id,
 * Name and Type. Anything else passes through unchanged.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using System;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class BookmarkDragSourceAdvisor : DefaultDragSourceAdvisor
    {
        #region Overriden methods

        public override object GetDragDataFromDataContext(object dataContextSource)
        {
            BookMarkO2Entity bme2 = dataContextSource as BookMarkO2Entity;

            if (bme2 != null)
                return bme2.GetUnderlyingEntity();

            OxygenAdminContextElement oe = dataContextSource as OxygenAdminContextElement;
            if (oe != null)
            {
                // Add an other one because if we keep the reference, conflicts will occur
                // while adding second context to an object
                return new OxygenAdminContextElement()
                {
                    Id = oe.Id,
                    Name = oe.Name,
                    Type = oe.Type
                };
            }

            // Any other data context, including null, comes back as it was given.
            return dataContextSource;
        }

        #endregion Overriden methods
    }
}
