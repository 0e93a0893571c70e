/*
 * Two one-way binding converters that turn an external zone into short display text for the zone
 * lists.
 */
using com.dranelio.oxygen.common;
using System;
using System.Globalization;
using System.Windows.Data;

namespace com.dranelio.oxygen.view.tools
{
    public class ZoneToTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast directly, so it must be an ExternalZone; IsHead true gives "Head"
            // and false gives "Body".
            if(((ExternalZone)value).IsHead)
            {              
                return "Head";
            }

            return "Body";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ZoneToDynamicTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This uses a type test, so only an ExternalDualZone gets the "D" marker, while a
            // plain zone or null gives an empty string.
            if (value is ExternalDualZone)
            {
                return "D";
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }          
}
