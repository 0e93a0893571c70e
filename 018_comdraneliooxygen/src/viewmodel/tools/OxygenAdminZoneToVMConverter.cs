/*
 * Two one-way WPF multi-binding converters for admin zones. The first builds a
 * PropertiesZoneViewModel from a zone, an enabled flag and a task id. The second composes a text
 * label for a zone from seven bound values. ConvertBack throws in both.
 */
using com.dranelio.oxygen.admin;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class OxygenAdminZoneToVMConverter : IMultiValueConverter
    {
        /// <param name="values"> [0] = Zone [1] = Enabled [2] = Task id</param>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value count other than three, or any unset value, yields null instead of throwing;
            // the casts still throw if a value is of another type.
            if (values != null && values.Length == 3 && Array.IndexOf(values, DependencyProperty.UnsetValue) < 0)
            {
                // A new view model is built each time the binding is re-evaluated, so state held
                // by an earlier instance is not carried over.
                PropertiesZoneViewModel vm = new PropertiesZoneViewModel((OxygenAdminZone)values[0], (bool)values[1], (Guid)values[2]);
                return vm;
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class OxygenAdminZoneToNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects seven bindings; an unset name yields invalid data, while unset counts and
            // flags default to 0 or false.
            if (values != null && values.Length == 7 && values[0] != System.Windows.DependencyProperty.UnsetValue)
            {
                string zonename = (string)values[0];

                // The two counts are summed, so one modified property and zero modified constant
                // properties is already enough for the star.
                int nbModifiedProps = values[1] != DependencyProperty.UnsetValue ? (int)values[1] : 0;
                int nbModifiedConstProps = values[2] != DependencyProperty.UnsetValue ? (int)values[2] : 0;

                bool isModified = values[3] != DependencyProperty.UnsetValue ? (bool)values[3] : false;
                bool isConstModified = values[4] != null && values[4] != DependencyProperty.UnsetValue ? (bool)values[4] : false;

                string isEnabled = (string)values[6];
                string itemId = (string)values[5];

                string modifiedSign = "";
                if ((nbModifiedProps + nbModifiedConstProps) > 0 | isModified | isConstModified)
                    modifiedSign = " *";

                string itemIdSign = "";
                // A null or empty values[6] drops the parenthesized part of the label.
                if (!string.IsNullOrEmpty(isEnabled))
                {
                    itemIdSign = " (" + isEnabled + ")";
                }

                // For example, name "Header", values[5] "12", values[6] "on" and two modified
                // properties give "[12] Header (on) *".
                return "[" + itemId + "] " + zonename + itemIdSign + modifiedSign;
            }
            return "INVALID DATA";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
