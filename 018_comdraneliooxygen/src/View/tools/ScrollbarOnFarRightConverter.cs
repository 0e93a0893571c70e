/*
 * Combines three bound values, read in order as a start position, a visible size and a total
 * extent, into a flag that is true while start plus size ends before the extent. Null or NaN
 * inputs give false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace com.dranelio.oxygen.view.tools
{
    public class ScrollbarOnFarRightConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return false;
            }

            if (values[0] == null || values[1] == null || values[2] == null)
            {
                return false;
            }

            // Double.Equals treats NaN as equal to itself, so this catches NaN where == would not.
            if (values[0].Equals(double.NaN) || values[1].Equals(double.NaN) || values[2].Equals(double.NaN))
            {
                return false;
            }

            double front = 0;
            double size = 0;
            double extent = 0;

            // Values go through text in the current culture; one that fails to parse leaves its
            // variable at 0.
            double.TryParse(values[0].ToString(), out front);
            double.TryParse(values[1].ToString(), out size);
            double.TryParse(values[2].ToString(), out extent);

            // Rounding to two decimals absorbs float noise: 10.004 + 90 against 100.001 compares
            // 100.0 with 100.0 and gives false.
            return Math.Round(front + size, 2) < Math.Round(extent, 2);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
