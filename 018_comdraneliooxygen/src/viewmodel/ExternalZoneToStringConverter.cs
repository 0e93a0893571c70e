/*
 * Shows a bound zone as its name, and any value that is not a zone, including null, as a fixed
 * prompt text. The reverse direction throws NotImplementedException, so only one-way bindings can
 * use it.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.viewmodel
{
    public class ExternalZoneToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = "All Zones. Drop a Zone for specific properties!";

            ExternalZone zone = value as ExternalZone;

            if (zone != null)
                stringValue = zone.Name;

            return stringValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
