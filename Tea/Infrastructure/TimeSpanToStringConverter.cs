using System;
using System.Windows.Data;

namespace Tea.Infrastructure
{
    /// <summary>
    /// This converter converts a TimeSpan value to a string. Since the value can be null a check is made for that.
    /// The returned string is formatted as minutes:seconds
    /// </summary>
    public class TimeSpanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // A bound value of any other type yields an empty string instead of throwing from the
            // cast below.
            if (!(value is TimeSpan))
            {
                return string.Empty;
            }

            TimeSpan time = (TimeSpan)value;
            
            // Only the Minutes component is shown, so anything of an hour or more wraps, e.g.
            // 1h05m30s shows as "5:30"; callers must keep durations under an hour.
            string result;

            result = "" + time.Minutes;
            result += ":";
            // Seconds are padded to two digits so 65 seconds reads "1:05" rather than "1:5".
            result += time.Seconds.ToString().PadLeft(2, '0');
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();

        }
    }
}
