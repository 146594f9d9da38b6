/*
 * Static helpers that keep JPEG images in the application's isolated storage: they write a default
 * placeholder, store incoming image streams, read, test for and delete files by name. Each method
 * opens the user store itself, so the calls share no state and need no set order. Both save paths
 * decode the source into a WriteableBitmap and re-encode it with SaveJpeg, at quality 85 for the
 * placeholder and 90 for other images, so what lands on disk is always JPEG at the source's pixel
 * size. ReadImage decodes those JPEG files back into bitmaps.
 */
using System.IO.IsolatedStorage;
using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.Phone;
using System;
using System.Windows.Resources;
using System.Windows;


namespace Tea.Services
{
    public class ImageStorageHelper
    {
        /// <summary>
        /// Writes placeholder.jpg, re-encoded from the packaged resource, only when the store does
        /// not hold it yet; an existing file is kept.
        /// </summary>
        public static void SaveDefaultImagePlaceHolderIfNotExists()
        {
            // The placeholder sits at the store root, not inside the teeImages directory created
            // below.
            string imageFilename = "placeholder.jpg";
            string imageResource = "Images/placeholder.jpg";

            IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication();

            if (userStore.FileExists(imageFilename))
                return;

            // Creates teeImages when it is missing; this file itself is written outside it.
            if (!userStore.DirectoryExists("teeImages"))
            {
                userStore.CreateDirectory("teeImages");
            }

            var fileStream = userStore.OpenFile(imageFilename, FileMode.Create, FileAccess.ReadWrite);

            Uri uri = new Uri(imageResource, UriKind.Relative);
            // Loads the packaged image through a relative URI into the application's resources.
            StreamResourceInfo sri = Application.GetResourceStream(uri);

            BitmapImage image = new BitmapImage();
            // None makes the bitmap decode at once instead of delaying creation, so its pixel size
            // is known when the WriteableBitmap is built.
            image.CreateOptions = BitmapCreateOptions.None;
            image.SetSource(sri.Stream);

            var writableBitmap = new WriteableBitmap(image);

            // Keeps the original width and height; the 0 and 85 are the orientation and the JPEG
            // quality.
            writableBitmap.SaveJpeg(fileStream, writableBitmap.PixelWidth, writableBitmap.PixelHeight, 0, 85);
            fileStream.Close();
        }

        public static void SaveToIsolatedStorage(Stream imageStream, string fileName)
        {
            // Save image to the IsolatedStorage
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Removing an existing file first makes the new JPEG replace it entirely.
                if (userStore.FileExists(fileName))
                    userStore.DeleteFile(fileName);

                var fileStream = userStore.CreateFile(fileName);

                BitmapImage image = new BitmapImage();
                image.SetSource(imageStream);

                var writableBitmap = new WriteableBitmap(image);

                // Same re-encoding as the placeholder, but at quality 90.
                writableBitmap.SaveJpeg(fileStream, writableBitmap.PixelWidth, writableBitmap.PixelHeight, 0, 90);
                fileStream.Close();
            }
        }

        internal static WriteableBitmap ReadImage(string imageFileName)
        {
            WriteableBitmap bmp = new WriteableBitmap(200, 200);
            using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file gives null, so callers must handle a null result.
                if (!appStorage.FileExists(imageFileName)) return null;

                using (IsolatedStorageFileStream imageStream =
                    appStorage.OpenFile(imageFileName, FileMode.Open, FileAccess.Read))
                {
                    // DecodeJpeg expects JPEG data, which is what both save methods write.
                    bmp = PictureDecoder.DecodeJpeg(imageStream);
                }
            }

            return bmp;
        }

        public static bool ImageExists(string fileName)
        {
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (userStore.FileExists(fileName))
                    return true;
                else
                    return false;
            }
        }

        internal static void DeleteImageIfAvailable(string fileName)
        {
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file is ignored, so calling this twice on one name does no harm.
                if (userStore.FileExists(fileName))
                    userStore.DeleteFile(fileName);
            }
        }
    }
}
