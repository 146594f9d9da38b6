/*
 * Saves the details of an unhandled exception to a file in isolated storage. After the first page
 * of the next run is shown, it reads and deletes that file and offers to send its text by e-mail.
 * Initialize must be called with the root frame before either handler can run. The frame is kept
 * in a static field so the one-shot navigation handler can detach itself.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Talnoren.WP7Tools;

namespace Talnoren.WP7DACPRemote.Utilities
{
    /// <summary>
    /// Keeps the report of an unhandled exception in isolated storage, and on the next start offers
    /// to send it by e-mail. The report is deleted whatever the answer.
    /// </summary>
    public static class CrashReporter
    {
        /// <summary>
        /// The writer and the reader share this one file name.
        /// </summary>
        private const string m_reportFileName = "CrashReport.txt";

        private static PhoneApplicationFrame m_frame;

        public static void Initialize(PhoneApplicationFrame frame)
        {
            m_frame = frame;
            Application.Current.UnhandledException += OnUnhandledException;
            m_frame.Navigated += OnFrameNavigated;
        }

        private static void OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // CreateFile overwrites an existing report, so only the last crash is kept; the lines
            // hold the time, the assembly version and the exception text.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(store.CreateFile(m_reportFileName)))
            {
                writer.WriteLine(DateTime.Now);
                writer.WriteLine(Utility.ApplicationVersion);
                writer.WriteLine(e.ExceptionObject);
            }
        }

        /// <summary>
        /// Runs once, for the first page; the question waits until that page has been shown.
        /// </summary>
        private static void OnFrameNavigated(object sender, NavigationEventArgs e)
        {
            // Detaching first means later navigations skip the offer.
            m_frame.Navigated -= OnFrameNavigated;
            m_frame.Dispatcher.BeginInvoke(OfferPreviousReport);
        }

        private static void OfferPreviousReport()
        {
            string report;
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(m_reportFileName))
                {
                    return;
                }

                using (StreamReader reader = new StreamReader(store.OpenFile(m_reportFileName, FileMode.Open, FileAccess.Read)))
                {
                    report = reader.ReadToEnd();
                }
                // The file is deleted before the question is asked, so Cancel discards the report.
                store.DeleteFile(m_reportFileName);
            }

            if (MessageBox.Show("The app closed unexpectedly last time. Send the error report by e-mail?", "Error report", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EmailComposeTask email = new EmailComposeTask();
                email.Subject = "Error report";
                email.Body = report;
                email.Show();
            }
        }
    }
}
