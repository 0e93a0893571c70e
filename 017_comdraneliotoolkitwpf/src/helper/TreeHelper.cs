using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace com.dranelio.toolkit.wpf.helper
{
    /// <summary>
    /// Walks up the visual or logical tree to the nearest element of a type, starting with the
    /// element itself.
    /// </summary>
    public static class TreeHelper
    {
        public static T FindParentOfTypeInVisualTree<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                T found = current as T;
                if (found != null)
                    return found;

                current = GetVisualParent(current);
            }
            return null;
        }

        public static T FindParentOfTypeInLogicalTree<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                T found = current as T;
                if (found != null)
                    return found;

                current = LogicalTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// Visual parent; a content element (a Run in a TextBlock...) is not in the visual tree,
        /// so its logical parent is taken.
        /// </summary>
        private static DependencyObject GetVisualParent(DependencyObject element)
        {
            if (element is Visual || element is Visual3D)
                return VisualTreeHelper.GetParent(element);

            ContentElement contentElement = element as ContentElement;
            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;
                FrameworkContentElement frameworkContentElement = contentElement as FrameworkContentElement;
                return frameworkContentElement != null ? frameworkContentElement.Parent : null;
            }
            return null;
        }
    }
}
