/*
 * Binding converter that yields true only for an admin reference of type Topic whose NetsportId is
 * a ticker. Otherwise it yields false, including for null.
 */
using System;
using com.dranelio.business.admin;
using System.Windows.Data;

namespace com.dranelio.oxygen.component.converter
{
    [ValueConversion(typeof(IAdminReference), typeof(Boolean))]
      public class IsTickerTopicConverter : IValueConverter
      {
            #region IValueConverter Members
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  // A null value passes the cast. Any value that is not an IAdminReference throws
                  // InvalidCastException.
                  IAdminReference reference = (IAdminReference)value;
                  if (reference != null && reference.DataType == AdminDataType.Topic && AdminStoryEntity.IsTicker(reference.NetsportId))
                        return true;
                  return false;
            }
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  // Returning UnsetValue makes the converter one-way for bindings.
                  return System.Windows.DependencyProperty.UnsetValue;
            }
            #endregion
      }
}
