using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Primitives;
using Microsoft.Phone.Scheduler;
using Tea.Infrastructure;

namespace Talnoren.WP7Tools
{
    public static class Utility
    {
        private static string _ApplicationVersion;
        public static string ApplicationVersion
        {
            get
            {
                // The version is worked out once on first use and cached for later reads.
                if (_ApplicationVersion == null)
                {
                    _ApplicationVersion = GetApplicationVersion();
                }
                return _ApplicationVersion;
            }
        }

        private static string GetApplicationVersion()
        {
            string AssemblyFullName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            string Version = AssemblyFullName.Split('=')[1];
            return Version.Split(',')[0];
        }
    }
}
namespace Tea.Infrastructure{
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
namespace Tea.ViewModels{
    public class TeaDetailsViewModel : INotifyPropertyChanged
    {
        private Boolean m_isInitilaizing;
        private Tea.DataClasses.Tea m_tea;
        private Int32 m_teaId;
        private String m_teaName;
        private String m_teaType;
        private String m_brandName;
        private TimeSpan m_brewingDuration;
        private WriteableBitmap m_image;
        private String m_waterUnitType;
        private Double m_waterAmount;
        private String m_teaUnitType;
        private Double m_teaAmount;
        private String m_temperatureUnit;
        private Int32 m_temperature;
        private Int32 m_rating;
        private DateTime m_dateAdded;
        private String m_teaNotes;

        public TeaDetailsViewModel(Int32 id)
        {

            // While this flag is set the Rating setter only stores the value and does not write it
            // back to the database, so loading a tea does not trigger an update.
            m_isInitilaizing = true;

            this.TeaId = id;
            m_tea = App.DataService.GetTeaDetails(id);
            this.TeaName = m_tea.Name;
            // The tea type is stored as a key and shown through the localized resource "TeaType_"
            // plus that key, the same name that the editor uses.
            this.TeaType = Tea.Localization.Tea.ResourceManager.GetString("TeaType_" + m_tea.Type);
            this.BrandName = m_tea.BrandName;
            this.BrewingDuration = TimeSpan.FromSeconds(m_tea.BrewingSeconds);
            this.DateAdded = m_tea.DateAdded;
            // Each tea's picture is read by a file name built from its id; when none exists the
            // placeholder image is used instead.
            this.Image = Tea.Services.ImageStorageHelper.ReadImage("teaImage_" + TeaId.ToString() + ".jpg");

            if (this.Image == null)
            {

                this.Image = Tea.Services.ImageStorageHelper.ReadImage("placeholder.jpg");

            }

            this.Rating = m_tea.Rating;
            this.TeaAmount = m_tea.TeaAmount;
            this.TeaNotes = m_tea.TeaNotes;
            // Unit types are stored as resource keys and shown in their localized form.
            this.TeaUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TeaUnitType);
            this.Temperature = m_tea.Temperature;
            this.TemperatureUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TemperatureUnitType);
            this.WaterAmount = m_tea.WaterAmount;
            this.WaterUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.WaterUnitType);

            m_isInitilaizing = false;

        }

        public Int32 TeaId
        {
            get
            {
                return m_teaId;
            }

            set
            {
                if (m_teaId != value)
                {
                    m_teaId = value;
                    this.RaisePropertyChanged("TeaId");
                }
            }

        }

        public String TeaName
        {
            get
            {
                return m_teaName;
            }

            set
            {
                if (m_teaName != value)
                {
                    m_teaName = value;
                    this.RaisePropertyChanged("TeaName");
                }
            }

        }

        public String TeaType
        {
            get
            {
                return m_teaType;
            }

            set
            {
                if (m_teaType != value)
                {
                    m_teaType = value;
                    this.RaisePropertyChanged("TeaType");
                }
            }

        }

        public String BrandName
        {
            get
            {
                return m_brandName;
            }

            set
            {
                if (m_brandName != value)
                {
                    m_brandName = value;
                    this.RaisePropertyChanged("BrandName");
                }
            }

        }

        public TimeSpan BrewingDuration
        {
            get
            {
                return m_brewingDuration;
            }

            set
            {
                if (m_brewingDuration != value)
                {
                    m_brewingDuration = value;
                    this.RaisePropertyChanged("BrewingDuration");
                }
            }

        }

        public WriteableBitmap Image
        {
            get
            {
                return m_image;
            }

            set
            {
                if (m_image != value)
                {
                    m_image = value;
                    this.RaisePropertyChanged("Image");
                }
            }

        }

        public String WaterUnitType
        {
            get
            {
                return m_waterUnitType;
            }

            set
            {
                if (m_waterUnitType != value)
                {
                    m_waterUnitType = value;
                    this.RaisePropertyChanged("WaterUnitType");
                }
            }

        }

        public Double WaterAmount
        {
            get
            {
                return m_waterAmount;
            }

            set
            {
                if (m_waterAmount != value)
                {
                    m_waterAmount = value;
                    this.RaisePropertyChanged("WaterAmount");
                }
            }

        }

        public String TeaUnitType
        {
            get
            {
                return m_teaUnitType;
            }

            set
            {
                if (m_teaUnitType != value)
                {
                    m_teaUnitType = value;
                    this.RaisePropertyChanged("TeaUnitType");
                }
            }

        }

        public Double TeaAmount
        {
            get
            {
                return m_teaAmount;
            }

            set
            {
                if (m_teaAmount != value)
                {
                    m_teaAmount = value;
                    this.RaisePropertyChanged("TeaAmount");
                }
            }

        }

        public String TemperatureUnitType
        {
            get
            {
                return m_temperatureUnit;
            }

            set
            {
                if (m_temperatureUnit != value)
                {
                    m_temperatureUnit = value;
                    this.RaisePropertyChanged("TemperatureUnitType");
                }
            }

        }

        public Int32 Temperature
        {
            get
            {
                return m_temperature;
            }

            set
            {
                if (m_temperature != value)
                {
                    m_temperature = value;
                    this.RaisePropertyChanged("Temperature");
                }
            }

        }

        public Int32 Rating
        {
            get
            {
                return m_rating;
            }

            set
            {
                if (m_rating != value)
                {
                    m_rating = value;

                    if (!m_isInitilaizing)
                    {

                        // User changes to the rating are saved at once, with the stored value
                        // capped at 5; the property itself keeps the uncapped value.
                        App.DataService.UpdateRating(this.TeaId, Math.Min(5, value));

                    }
                    this.RaisePropertyChanged("Rating");
                }
            }

        }

        public DateTime DateAdded
        {
            get
            {
                return m_dateAdded;
            }

            set
            {
                if (m_dateAdded != value)
                {
                    m_dateAdded = value;
                    this.RaisePropertyChanged("DateAdded");
                }
            }

        }

        public String TeaNotes
        {
            get
            {
                return m_teaNotes;
            }

            set
            {
                if (m_teaNotes != value)
                {
                    m_teaNotes = value;
                    this.RaisePropertyChanged("TeaNotes");
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
namespace Tea.Infrastructure{
    /// <summary>
    /// A faster version of a title layer where the title is not moved at all. This makes the title itself static relative to the window's edges.
    /// </summary>
    public class NoParalaxTitleLayer : PanningTitleLayer
    {
        protected override double PanRate
        {
            // A pan rate of 1.0 moves the layer together with the content, so it shows no parallax
            // effect.
            get { return 1.0; }
        }
    }

    /// <summary>
    /// A faster version of a background layer that disables paralax for faster performance.
    /// </summary>
    public class NoParalaxBackgroundLayer : PanningBackgroundLayer
    {
        protected override double PanRate
        {
            get { return 1.0; }
        }
    }
}
namespace Tea.DataClasses{
    /// <summary>
    /// This is the data context class that describes our tea database instance.
    /// </summary>
    public class TeaDataContext : DataContext
    {
        // Pass the connection string to the base class.
        public TeaDataContext(string connectionString) : base(connectionString)
        { }

        // Specify a single table for the collection of tea entities.
        public Table<Tea> Teas
        {
            get { return this.GetTable<Tea>(); }
        }

        // Specify a table for the options
        public Table<Option> Options
        {
            get { return this.GetTable<Option>(); }
        }
    }
}
namespace Tea.ViewModels{
    public class TeaItemViewModel : INotifyPropertyChanged
    {

        private String m_teaName;
        private String m_teaType;
        private String m_brandName;
        private Int32 m_ID;
        private TimeSpan m_brewingDuration;

        private String m_image;

        public TeaItemViewModel()
        {
            this.MakeGoldCommand = new DelegateCommand(OnMakeGold);
            this.MakeSilverCommand = new DelegateCommand(OnMakeSilver);
        }

        private void OnMakeGold(object parameter)
        {

            // The command parameter must be the tea item itself; any other parameter leaves tea
            // null.
            TeaItemViewModel tea = parameter as TeaItemViewModel;

            //Assign the tea as favourite
            //Check if other one was favourite and try to unassign it
            App.ViewModel.AssignAndValidateFavouriteTea(tea.ID, true);

            App.DataService.UpdateFavouriteTea(tea.ID, true);

        }

        private void OnMakeSilver(object parameter)
        {

            TeaItemViewModel tea = parameter as TeaItemViewModel;

            App.ViewModel.AssignAndValidateFavouriteTea(tea.ID, false);

            App.DataService.UpdateFavouriteTea(tea.ID, false);

        }

        public ICommand MakeGoldCommand { get; set; }

        public ICommand MakeSilverCommand { get; set; }

        public String TeaName
        {
            get
            {
                return m_teaName;
            }

            set
            {
                if (m_teaName != value)
                {
                    m_teaName = value;
                    this.RaisePropertyChanged("TeaName");
                }
            }

        }

        public String TeaType
        {
            get
            {
                return m_teaType;
            }

            set
            {
                if (m_teaType != value)
                {
                    m_teaType = value;
                    this.RaisePropertyChanged("TeaType");
                }
            }

        }

        public String BrandName
        {
            get
            {
                return m_brandName;
            }

            set
            {
                if (m_brandName != value)
                {
                    m_brandName = value;
                    this.RaisePropertyChanged("BrandName");
                }
            }

        }

        public Int32 ID
        {
            get
            {
                return m_ID;
            }

            set
            {
                if (m_ID != value)
                {
                    m_ID = value;
                    this.RaisePropertyChanged("ID");
                }
            }

        }

        public TimeSpan BrewingDuration
        {
            get
            {
                return m_brewingDuration;
            }

            set
            {
                if (m_brewingDuration != value)
                {
                    m_brewingDuration = value;
                    this.RaisePropertyChanged("BrewingDuration");
                }
            }

        }

        public String Image
        {
            get
            {
                return m_image;
            }

            set
            {
                if (m_image != value)
                {
                    m_image = value;
                    this.RaisePropertyChanged("Image");
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
namespace Tea
{
    /// <summary>
    /// The main class that should be used to show a picker. It handles navigating to and from the picker page.
    /// Use the <see cref="ConfigureTicker"/> and <see cref="OpenPicker"/> methods to control it. The event <see cref="ValueChanged"/>
    /// is fired when the page is closed, and the <see cref="Value"/> property will be set to the users selected value (if one is made).
    /// </summary>
    public class TeaDataPickerHelper
    {
        private Tea.ViewModels.TeaPickerViewModel m_pickerPageViewModel;

        private TeaDataPicker m_valuePickerPage;
        private PhoneApplicationFrame m_frame;
        private object m_frameContentWhenOpened;
        private NavigationInTransition m_savedNavigationInTransition;
        private NavigationOutTransition m_savedNavigationOutTransition;

        /// <summary>
        /// Configures the ticker with the values you pass
        /// </summary>
        /// <param name="title">The title to use for the picker page</param>
        /// <param name="headline">The headline text to use for the picker page</param>
        /// <param name="primaryValues">The strings which will be used as the primary options</param>
        /// <param name="secondaryValues">The strings which will be used as the secondary options</param>
        /// <param name="primarySelectedValue">The primary value that should be selected by default</param>
        /// <param name="secondarySelectedValue">The secondary value that should be selected by default</param>
        public void ConfigureTicker(string title, string headline, string[] primaryValues, string[] secondaryValues,
            string primarySelectedValue, string secondarySelectedValue)
        {
            m_pickerPageViewModel = new ViewModels.TeaPickerViewModel(primaryValues, secondaryValues, primarySelectedValue, secondarySelectedValue );

            m_pickerPageViewModel.HeadLineText = headline;

            m_pickerPageViewModel.TitleText = title;

        }

        /// <summary>
        /// Opens the picker page
        /// </summary>
        public void OpenPicker()
        {

            // A second call while the picker is already open does nothing, since m_frame stays set
            // until the picker closes.
            if (m_frame == null)
            {
                m_frame = System.Windows.Application.Current.RootVisual as PhoneApplicationFrame;
                if (m_frame != null)
                {
                    // The page shown when the picker opens is remembered so that navigating back
                    // to it can be recognised as closing the picker.
                    m_frameContentWhenOpened = m_frame.Content;

                    // Remove built-in navigation transitions
                    UIElement element = m_frameContentWhenOpened as UIElement;
                    if (element != null)
                    {

                        m_savedNavigationInTransition = TransitionService.GetNavigationInTransition(element);
                        // The page's own transitions are cleared while the picker is shown and put
                        // back in ClosePickerPage.
                        TransitionService.SetNavigationInTransition(element, null);

                        m_savedNavigationOutTransition = TransitionService.GetNavigationOutTransition(element);
                        TransitionService.SetNavigationOutTransition(element, null);
                    }

                    m_frame.Navigated += this.OnFrameNavigated;
                    // Subscribed for any frame, this app's TransitionFrame included, so a stopped
                    // navigation closes the helper and lets the picker open again.
                    m_frame.NavigationStopped += this.OnFrameNavigationStoppedOrFailed;
                    m_frame.NavigationFailed += this.OnFrameNavigationStoppedOrFailed;

                    m_frame.Navigate(new Uri("/TeaDataPicker.xaml", UriKind.Relative));
                }
            }

        }

        /// <summary>
        /// When an instance of TeaDataPicker is navigated to, we store it and then hand it off to the virtual NavigateToNewPage method.
        /// 
        /// When the user has navigated away from the TeaDataPicker page, we close it.
        /// </summary>
        private void OnFrameNavigated(object sender, NavigationEventArgs e)
        {

            // Coming back to the page that opened the picker means the user left the picker, so it
            // is closed and the result is reported.
            if (e.Content == m_frameContentWhenOpened)
            {

                this.ClosePickerPage();

                return;
            }

            // Only the first picker page reached is captured and handed the view model; later
            // navigations do not replace it.
            if (m_valuePickerPage == null)
            {
                m_valuePickerPage = e.Content as TeaDataPicker;

                if (m_valuePickerPage != null)
                {
                    this.NavigateToNewPage(e.Content);
                }
            }

        }

        /// <summary>
        /// This method is defined as virtual so that you can inherit from TeaDataPickerHelper and override it,
        /// e.g. to hand a different view model to the picker page.
        /// </summary>
        protected virtual void NavigateToNewPage(object page)
        {
            var tickerPage = page as TeaDataPicker;

            if (tickerPage == null)
            {
                return;
            }

            tickerPage.SetViewModel(m_pickerPageViewModel);
        }

        /// <summary>
        /// If the page fails to navigate, or is stopped, then we close the picker.
        /// </summary>
        private void OnFrameNavigationStoppedOrFailed(object sender, EventArgs e)
        {
            this.ClosePickerPage();
        }

        /// <summary>
        /// Stops navigating to the picker, and removes the current picker page.
        /// </summary>
        private void ClosePickerPage()
        {

            if (m_frame != null)
            {
                // All frame handlers are removed first so that a closed helper gets no more
                // navigation events and can be opened again.
                m_frame.Navigated -= this.OnFrameNavigated;
                m_frame.NavigationStopped -= this.OnFrameNavigationStoppedOrFailed;
                m_frame.NavigationFailed -= this.OnFrameNavigationStoppedOrFailed;

                // Restore built-in navigation transitions
                UIElement element = m_frameContentWhenOpened as UIElement;
                if (element != null)
                {
                    TransitionService.SetNavigationInTransition(element, m_savedNavigationInTransition);
                    m_savedNavigationInTransition = null;

                    TransitionService.SetNavigationOutTransition(element, m_savedNavigationOutTransition);
                    m_savedNavigationOutTransition = null;
                }

                m_frame = null;
                m_frameContentWhenOpened = null;
            }

            if (m_valuePickerPage != null)
            {
                // A previous selection is kept when the page closes without a value, so Value may
                // still hold an older choice.
                if (m_valuePickerPage.Value != null)
                {
                    this.Value = m_valuePickerPage.Value;
                }

                m_valuePickerPage = null;
                m_pickerPageViewModel = null;

                // ValueChanged fires whenever a picker page had been reached, even if the user
                // chose nothing; a failure before the page appeared raises no event.
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, this.Value);
                }
            }
        }
        /// <summary>
        /// This gets set to the value of the picker page when the user makes a selection.
        /// </summary>
        public PickerValueChangedEventArgs Value { get; set; }

        /// <summary>
        /// Fires when the picker page is closed. The helper's Value will then hold the
        /// selected PrimaryValue and SecondaryValue.
        /// </summary>
        public event EventHandler<PickerValueChangedEventArgs> ValueChanged;
    }

    /// <summary>
    /// Simple class to save the value the user selected in the picker, it is used by the ValueChanged event of
    /// the TeaDataPickerHelper.
    /// </summary>
    public class PickerValueChangedEventArgs : EventArgs
    {
        public string PrimaryValue { get; set; }
        public string SecondaryValue { get; set; }
    }
}
namespace Tea{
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

            // The reminder is looked up by this fixed name, so whatever schedules it must register
            // it under exactly the same string or the countdown never starts.
            ScheduledAction scheduledAction = Microsoft.Phone.Scheduler.ScheduledActionService.Find("Tea-75d14086-4ddb-440e-984f-12275df9bc2e");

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
namespace Tea.Infrastructure{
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

                // The bound value must be a Double, or this cast throws.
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
            // Text that cannot be parsed, and a null value, both give 0.0 rather than an error, so
            // bad input is stored as zero.
            bool converted = Double.TryParse(data, out doubleValue);

            if (converted)
            {
                return doubleValue;
            }

            return 0.0;
        }

    }
}
namespace Tea.DataClasses{
    [Table]
    public class Tea
    {

        public Tea()
        {

            // New teas are stamped in UTC and start with no brew date.
            this.DateAdded = DateTime.UtcNow;
            this.LastBrewedDate = null;

        }

        // Define an ID column as the primary key.
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public Int32 ID { get; set; }

        // Define a name column, must not be null.
        [Column(CanBeNull = false)]
        public String Name { get; set; }

        // Define a type column
        [Column]
        public String Type { get; set; }

        [Column]
        public String WaterUnitType { get; set; }

        [Column]
        public Double WaterAmount { get; set; }

        [Column]
        public String TeaUnitType { get; set; }

        [Column]
        public Double TeaAmount { get; set; }

        [Column]
        public String TemperatureUnitType { get; set; }

        [Column]
        public Int32 Temperature { get; set; }

        [Column]
        public Boolean UseCoolingTimer { get; set; }

        [Column]
        public Int32 CoolingSeconds { get; set; }

        [Column]
        public Int32 BrewingSeconds { get; set; }

        [Column]
        public Int32 Rating { get; set; }

        [Column]
        public DateTime DateAdded { get; set; }

        [Column(CanBeNull = true)]
        public DateTime? LastBrewedDate { get; set; }

        [Column]
        public String TeaNotes { get; set; }

        [Column]
        public String BrandName { get; set; }
    }
}
