using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Scheduler;

namespace Tea
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            // The page language is set from the current culture before InitializeComponent so
            // bindings format numbers and dates in the user's culture rather than the XAML
            // default.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.ToString());
            
            InitializeComponent();

            // Set the data context of the page to the view model
            DataContext = App.ViewModel;

            // The view model keeps a reference to this page, which it can use to navigate through
            // the Navigate method below.
            App.ViewModel.View = this;

            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);

        }

        public void Navigate(System.Uri uri)
        {

            this.NavigationService.Navigate(uri);

        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {

            // The alarm of a running brew is found by the name that PortraitTimer schedules it under.
            ScheduledAction scheduledAction = Microsoft.Phone.Scheduler.ScheduledActionService.Find(PortraitTimer.m_uniqueTeaTimerAlarmID);

            // Only a reminder still in the future starts the countdown; a past BeginTime would
            // give a negative remaining time.
            if (scheduledAction != null && scheduledAction.BeginTime > DateTime.Now)
            {

                // The remaining time is measured from the moment the page loads, e.g. a 14:30
                // begin time seen at 14:25 starts the label at five minutes.
                App.ViewModel.StartLabelTimer(scheduledAction.BeginTime - DateTime.Now);

            }

        }

        // Handle selection changed on ListBox
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The selected item is handed to the view model before the selection is cleared,
            // because clearing it raises SelectionChanged again with a null item.
            App.ViewModel.SelectedTea = TeaList.SelectedItem as Tea.ViewModels.TeaItemViewModel;

            // Reset selected item (no selection)
            TeaList.SelectedItem = null;

        }
    }
}
