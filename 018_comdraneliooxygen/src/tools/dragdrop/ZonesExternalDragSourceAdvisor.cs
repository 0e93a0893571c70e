/*
 * Allows a zone drag to start only when the pointer's original source sits inside a Border named
 * ZoneBorder.
 */
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ZonesExternalDragSourceAdvisor : DragCopyMoveSourceAdvisor
    {
        #region Overriden methods

        /// <summary>
        /// Walks upward through the enclosing Borders until one has that name. For example, a click
        /// in a TextBlock inside Border X inside ZoneBorder finds X first, restarts from X's
        /// parent, then finds ZoneBorder and returns true. With no ZoneBorder above, the search
        /// runs out of Borders and returns false.
        /// </summary>
        public override bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            bool result = false;

            DependencyObject originalSourceAsDO = originalSource as DependencyObject;

            Border identifiedBorder = null;
            Border visitedBorder = null;

            // Each search continues above the last Border found, and it stops when no Border is found
            // or the same Border is found twice in a row.
            while (true)
            {
                identifiedBorder = TreeHelper.FindParentOfTypeInVisualTree<Border>(originalSourceAsDO);

                if (identifiedBorder != null
                    && identifiedBorder.Name == "ZoneBorder")
                {
                    result = true;
                    break;
                }
                else if (identifiedBorder == null || visitedBorder == identifiedBorder)
                {
                    break;
                }
                else
                {
                    visitedBorder = identifiedBorder;
                    originalSourceAsDO = VisualTreeHelper.GetParent(identifiedBorder);
                }
            }

            return result;
        }

        #endregion Overriden methods
    }
}
