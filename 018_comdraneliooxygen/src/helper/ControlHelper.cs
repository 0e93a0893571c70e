/*
 * Lazily walks a WPF visual tree depth-first, yielding the start node before its descendants, and
 * returns every node whose runtime type equals the requested type; a null start yields nothing.
 */
namespace com.dranelio.oxygen.helper
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    public static class ControlHelper
    {
        public static IEnumerable<DependencyObject> FindInVisualTreeDown(DependencyObject obj, System.Type type)
        {
            if (obj != null)
            {
                // Only an exact type match counts, so instances of subclasses of the requested
                // type are skipped, although their children are still searched.
                if (obj.GetType() == type)
                {
                    yield return obj;
                }

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    foreach (DependencyObject child in FindInVisualTreeDown(VisualTreeHelper.GetChild(obj, i), type))
                    {
                        if (child != null)
                        {
                            yield return child;
                        }
                    }
                }
            }
        }
    }
}
