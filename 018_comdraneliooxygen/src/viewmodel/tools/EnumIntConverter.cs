/*
 * Converts ContextTabIndex values to an integer through GetHashCode for WPF bindings, returns null
 * for any other value, and casts back.
 */
using System;
using System.Windows.Data;


namespace com.dranelio.oxygen.viewmodel.tools
{
  public class EnumIntConverter : IValueConverter
  {
     public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
        if (!(value is ContextTabIndex))
        {
           return null;
        }

        return ((ContextTabIndex)value).GetHashCode();
     }

     public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
        // This is an unboxing cast, so it works only for a boxed ContextTabIndex or a boxed value
        // of its underlying integer type; anything else throws.
        return (ContextTabIndex)value;
     }
  }
}
