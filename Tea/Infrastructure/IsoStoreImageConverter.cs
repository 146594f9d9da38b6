/*
 * Binds a file name to an image read through ImageStorageHelper, using placeholder.jpg whenever
 * the bound value is null, empty or names no stored image. The conversion is one way only.
 */
using System;
using System.Windows.Data;
using Tea.Services;

namespace Tea.Infrastructure
{
    /// <summary>
    /// Converter erstellt ein Image aus IsoStore-File.
    /// </summary>
    public class IsoStoreImageConverter : IValueConverter
    {

        #region Member
        /// <summary>
        /// Every fallback in Convert ends on this name, so it must name a file that
        /// ImageStorageHelper can read.
        /// </summary>
        private const string m_placeholderfilename = "placeholder.jpg";         // const 'placeholder.jpg' an ExtendedImage, Placeholder-Img, etc gekoppelt!
        #endregion Member

        /// <summary>
        /// Returns a bitmap image.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each check below can only switch the name to the placeholder. For example, null
            // gives the placeholder, and "teaImage_3.jpg" with no stored file also gives the
            // placeholder.
            var filename = m_placeholderfilename;

            if (value != null)
            {
                filename = value.ToString();
            }

            if (string.IsNullOrEmpty(filename))
            {
                filename = m_placeholderfilename;
            }

            if (!ImageStorageHelper.ImageExists(filename))
            {
                filename = m_placeholderfilename;
            }

            return ImageStorageHelper.ReadImage(filename);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reached only if a binding tries to write back.
            throw new NotImplementedException();
        }
    }
}
