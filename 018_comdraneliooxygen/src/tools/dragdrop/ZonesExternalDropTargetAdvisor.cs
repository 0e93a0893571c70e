/*
 * Handles drops of zones into a template region's zone list. Dragged types must be OxygenAdminZone
 * or ExternalZone. They are valid when the zone's accepted mime types include the page type of the
 * template selected in the enclosing ZonesToolViewModel. The dropped object becomes a fresh
 * OxygenAdminZone tagged with the region's name and is inserted by the base. Every zone's Position
 * is then renumbered to its list index.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.viewmodel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ZonesExternalDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        #region Overriden methods

        public override object GetValidDataObject(object obj)
        {
            OxygenAdminZone adminZone = null;

            // The dual-zone test must come first: a dual zone is also an OxygenAdminZone and would
            // otherwise be copied as a plain zone.
            if (obj is OxygenAdminDualZone)
                adminZone = new OxygenAdminDualZone((OxygenAdminDualZone)obj);
            else if (obj is OxygenAdminZone)
                adminZone = new OxygenAdminZone((OxygenAdminZone)obj);
            else if (obj is ExternalZone)
                adminZone = OxygenAdminZone.CreateInstance((ExternalZone)obj);

            // When TargetUI's DataContext is not a TemplateRegion, CellName is cleared to null.
            TemplateRegion tr = TargetUI.DataContext as TemplateRegion;

            if (tr != null)
                adminZone.CellName = tr.Name;
            else
                adminZone.CellName = null;

            return adminZone;
        }

        public override bool MustCheckChildrenFirst
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// collectionType is ignored and the base rules are not consulted.
        /// </summary>
        public override bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            bool result = false;

            if (typeof(OxygenAdminZone).IsAssignableFrom(draggedType) ||
                typeof(ExternalZone).IsAssignableFrom(draggedType))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// An ExternalZone is tested directly and an OxygenAdminZone through its ExternalZone. If
        /// no UserControl ancestor exists, or obj is neither type, the drop is valid.
        /// </summary>
        public override bool IsValidDataObject(object obj)
        {
            ExternalZone e = obj as ExternalZone;

            if (e != null)
            {
                UserControl ucRoot = TreeHelper.FindParentOfTypeInVisualTree<UserControl>(TargetUI);

                if (ucRoot != null)
                {
                    return e.AcceptedMimeType.Contains(((ZonesToolViewModel)ucRoot.DataContext).SelectedTemplate.PageType);
                }
            }

            OxygenAdminZone oaz = obj as OxygenAdminZone;

            if (oaz != null)
            {
                UserControl ucRoot = TreeHelper.FindParentOfTypeInVisualTree<UserControl>(TargetUI);

                if (ucRoot != null)
                {
                    return oaz.ExternalZone.AcceptedMimeType.Contains(((ZonesToolViewModel)ucRoot.DataContext).SelectedTemplate.PageType);
                }
            }

            return true;
        }

        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            OxygenAdminZone oaz = (OxygenAdminZone)obj;

            // Position is set to the drop index before the base inserts the zone.
            oaz.Position = index;

            base.OnDropItem(source, target, oaz, index, e);

            // Set the right position once all has been done
            IList<OxygenAdminZone> oazs = (IList<OxygenAdminZone>)target.ItemsSource;

            // Renumbering keeps Position equal to the list index. For example, inserting at index
            // 1 into zones at 0, 1, 2 yields 0, 1, 2, 3 with the new zone at 1. ItemsSource must
            // be an IList<OxygenAdminZone>.
            for (int i = 0; i < oazs.Count; i++)
            {
                oazs[i].Position = i;
            }
        }

        #endregion Overriden methods
    }
}
