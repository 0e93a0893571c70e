/*
 * Converts a boxed double into a flag that is true only when it is above zero, and returns false
 * for null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace com.dranelio.oxygen.view.tools
{
    public class ScrollbarOnFarLeftConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // The unboxing cast needs a boxed double; 0 and NaN both give false.
            return ((double) value > 0) ? true : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
