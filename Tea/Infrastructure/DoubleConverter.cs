/*
 * Converts between a Double in the view model and text in a control: Convert formats it with
 * ToString, ConvertBack parses it with Double.TryParse, and null becomes an empty string one way
 * and 0.0 the other.
 */
using System;
using System.Windows.Data;

namespace Tea.Infrastructure
{
    public class DoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if(value == null)
            {
                return string.Empty;
            }
            else
            {

                // Unboxing needs a boxed Double; a value of any other type throws
                // InvalidCastException.
                Double dataValue = (Double)value;

                return dataValue.ToString();
            }
        }

        public object ConvertBack(object value, System.Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            
            if (value == null)
            {

                return 0.0;
            }

            string data = value.ToString();
            double doubleValue = 0.0;
            // Text that does not parse, such as "abc", yields 0.0 instead of an error.
            bool converted = Double.TryParse(data, out doubleValue);

            if (converted)
            {
                return doubleValue;
            }

            return 0.0;
        }

    }
}
