/*
 * Maps a Boolean binding to Visibility and back: true to Visible, false to Collapsed, and in
 * reverse Visible to true and Collapsed to false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Tea.Infrastructure
{
    public class TrueToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Visible;

            // Parsing value.ToString() accepts the string "False" as well as a bool. Null or
            // unparsable input is swallowed and yields Visible.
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
            Visibility visibility = Visibility.Visible;
            // A value that is not a boxed Visibility fails the cast and is returned unchanged
            // instead of a bool.
            try
            {
                visibility = (Visibility)value;
            }
            catch (Exception)
            {
                return value;
            }

            if (visibility == Visibility.Visible)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
