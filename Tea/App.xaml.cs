using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Resources;

namespace Tea
{
    using System.IO.IsolatedStorage;
    using Tea.Services;
    using Tea.ViewModels;

    public partial class App : Application
    {
        /// <summary>
        /// Created on first read and kept for the app's lifetime, so every page shares this one
        /// service instance.
        /// </summary>
        public static Tea.Services.DataRequestService DataService
        {
            get
            {
                if(m_dataService == null)
                {
                    m_dataService = new Tea.Services.DataRequestService();
                }
                return m_dataService;
            }

        }
        private static Tea.Services.DataRequestService m_dataService;
        #region Properties
        private static MainViewModel viewModel = null;

        /// <summary>
        /// A static ViewModel used by the views to bind against.
        /// </summary>
        /// <returns>The MainViewModel object.</returns>
        public static MainViewModel ViewModel
        {
            // Stays null until first read, so the view model is built only when a page or
            // Activated needs it.
            get
            {
                // Delay creation of the view model until necessary
                if (viewModel == null)
                {
                    viewModel = new MainViewModel();
                }

                return viewModel;
            }
        }

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }
        #endregion




        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();


            // Talnoren - Setting Crash Reporter
            Talnoren.WP7DACPRemote.Utilities.CrashReporter.Initialize(RootFrame);
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Ensure that application state is restored appropriately
            if (!ViewModel.IsDataLoaded)
            {
                // After tombstoning the process restarts and the static view model is new and must
                // reload. After a dormant switch it is still in memory, and IsDataLoaded skips the
                // reload.
                ViewModel.LoadData();
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {

        }

        #region Phone application initialization
        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// Code to execute if a navigation fails
        /// </summary>
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Nothing here recovers from a failed navigation; it only pauses under a debugger.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        /// <summary>
        /// Code to execute on Unhandled Exceptions
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With no debugger the exception stays unhandled and the runtime ends the app; this
            // handler only pauses under a debugger.
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }


        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Keeps a second call from replacing RootFrame and attaching the handlers again.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new TransitionFrame();
            // Fires on the first completed navigation only, since the handler unsubscribes itself,
            // so the first page is loaded before the frame is shown.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }

}
