using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    /// <summary>
    /// Drag source for zones: a drag may start only when the press lies inside a Border named
    /// "ZoneBorder".
    /// </summary>
    public class ZonesExternalDragSourceAdvisor : DragCopyMoveSourceAdvisor
    {
        #region Overriden methods

        public override bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            bool result = false;

            DependencyObject originalSourceAsDO = originalSource as DependencyObject;

            Border identifiedBorder = null;
            Border visitedBorder = null;

            // The search restarts from the original source every time, so it stops when the same
            // Border is found twice in a row, including when none is found at all.
            while (true)
            {
                identifiedBorder = TreeHelper.FindParentOfTypeInVisualTree<Border>(originalSourceAsDO);

                // Borders with any other name do not start a drag.
                if (identifiedBorder != null
                    && identifiedBorder.Name == "ZoneBorder")
                {
                    result = true;
                    break;
                }
                else if (visitedBorder == identifiedBorder)
                {
                    break;
                }
                else
                    visitedBorder = identifiedBorder;
            }

            // Stays false if the walk ended without reaching "ZoneBorder".
            return result;
        }

        #endregion Overriden methods
    }
}
