/*
 * Converts a bound value to Visibility by parsing its text as a Boolean: true gives Visible and
 * false gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Tea.Infrastructure
{
    public class FalseToCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Visible;

            // A null value, or one whose ToString() is not a Boolean literal, lands in the empty
            // catch and keeps the Visible default.
            try
            {
                bool isTrue = bool.Parse(value.ToString());

                if (isTrue)
                {
                    result = Visibility.Visible;
                }
                else
                {
                    result = Visibility.Collapsed;
                }

            }
            catch (Exception)
            {
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Not supported
            return value;
        }
    }
}
