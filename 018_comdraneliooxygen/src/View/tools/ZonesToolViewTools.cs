/*
 * Exposes one shared command that toggles a PropertiesZoneListView between visible and collapsed
 * when it is invoked twice for the same view within the system double-click time. Static fields
 * hold the pairing state for every binding: lastClickTime is updated on each call with any
 * argument, while lastItemClicked only changes for PropertiesZoneListView items.
 */
using System;
using System.Windows;
using System.Windows.Input;
using com.dranelio.oxygen.view.pane;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.view.tools
{
    public static class ZonesToolViewTools
    {
        public static ICommand ExpandCommand { get; private set; }

        private static DateTime lastClickTime = DateTime.MinValue;
        private static object lastItemClicked = null;

        #region Constructor

        static ZonesToolViewTools()
        {
            ExpandCommand = new RelayCommand<object>(Expand);
        }

        #endregion

        #region Private methods and Functions

        private static void Expand(object item)
        {
            if (item is PropertiesZoneListView)
            {
                PropertiesZoneListView itemClicked = (PropertiesZoneListView)item;

                // When lastItemClicked is null, the cast gives null and the comparison below
                // fails, so the first click never toggles.
                if (lastItemClicked == null || lastItemClicked is PropertiesZoneListView)
                {
                    PropertiesZoneListView propertiesZone = (PropertiesZoneListView)lastItemClicked;

                    if (itemClicked == propertiesZone)
                    {
                        // With a 500 ms double-click time, a repeat at 300 ms toggles; at 600 ms
                        // it does not, but a third click soon after can.
                        if (DateTime.Now.Subtract(lastClickTime).TotalMilliseconds <= System.Windows.Forms.SystemInformation.DoubleClickTime)
                        {
                            Visibility visibility = itemClicked.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;

                            itemClicked.Visibility = visibility;
                        }
                    }
                }

                lastItemClicked = item;
            }

            lastClickTime = DateTime.Now;
        }

        #endregion
    }
}
