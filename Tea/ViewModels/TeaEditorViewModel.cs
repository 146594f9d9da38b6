using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Tea.DataClasses;
using Tea.Localization;

namespace Tea.ViewModels
{
    /// <summary>
    /// Edits one tea in display form: pickers and properties hold localized strings, and Save maps
    /// them back to enum names before storing, so the stored tea never depends on the user's
    /// language.
    /// </summary>
    public class TeaEditorViewModel : INotifyPropertyChanged
    {
        #region properties

        /// <summary>
        /// -1 marks a tea that has not been stored yet; any other value is the id passed to the
        /// editing constructor.
        /// </summary>
        private int m_teaId;
        /// <summary>
        /// Stays null for a new tea until Save creates it; for an existing tea it holds the loaded
        /// record, and Save writes into that same object.
        /// </summary>
        private Tea.DataClasses.Tea m_tea;

        /// <summary>
        /// The name of the tea
        /// </summary>
        private string m_name;

        /// <summary>
        /// The name of the brand / tea maker / producer
        /// </summary>
        private string m_brand;

        /// <summary>
        /// contains all possible types of tea
        /// </summary>
        private ObservableCollection<string> m_teaTypes;

        /// <summary>
        /// The tea type (green, black, white)
        /// </summary>
        private string m_type;

        /// <summary>
        /// When preparing this tea, you can either provide information about 
        /// the amount of water in cups, milliliters or oz.
        /// This observable collection contains all those water units
        /// </summary>
        private ObservableCollection<string> m_waterUnits;

        /// <summary>
        /// Reflects the amount of water that is needed when preparing this tea
        /// </summary>
        private double m_waterAmount;

        /// <summary>
        /// Reflects the unit of the amount of water that is needed when preparing this tea
        /// </summary>
        private string m_WaterUnitType;

        /// <summary>
        /// Contains all the possible tea units (as opposed to water units). Such as: gr, teaspoon
        /// </summary>
        private ObservableCollection<string> m_teaUnits;

        /// <summary>
        /// The unit type of the tea itself
        /// </summary>
        private string m_teaUnitType;

        /// <summary>
        /// The amount of tea that should be used when preparing this tea.
        /// </summary>
        private double m_teaAmount;

        /// <summary>
        /// Contains all possible temperature units (Celsius, Fahrenheit and Kelvin)
        /// </summary>
        private ObservableCollection<string> m_temperatureUnits;

        /// <summary>
        /// Reflects the temperature to brew this tea with
        /// </summary>
        private int m_temperature;

        /// <summary>
        /// Reflects the unit of the temperature
        /// </summary>
        private string m_temperatureUnit;

        /// <summary>
        /// Title of the application
        /// </summary>
        private string m_Apptitle;

        /// <summary>
        /// Title of the page
        /// </summary>
        private string m_titleText;

        /// <summary>
        /// Reflects the preparation duration of this tea
        /// </summary>
        private TimeSpan m_duration;

        #endregion

        /// <summary>
        /// Gets a value indicating whether the view model is currently editing 
        /// an old or new Tea object.
        /// </summary>
        /// <returns></returns>
        public Boolean IsNewTea()
        {
            // Save reads this after CreateTea as well, so it must depend only on m_teaId, which
            // Save never changes.
            return m_teaId == -1;
        }

        /// <summary>
        /// The viewmodel used when creating a brand new tea
        /// </summary>
        public TeaEditorViewModel()
        {
            // Must be set before anything reads IsNewTea.
            m_teaId = -1;

            AppTitle = Tea.Localization.Tea.TeaEditor_Apptitle;
            TitleText = Tea.Localization.Tea.TeaEditor_TitleText_NewTea;
            // The picker lists are filled before the defaults below are set, so each default is an
            // entry the pickers already hold.
            InitializePickers();

            // Defaults for a new tea: three minutes at 100 degrees Celsius, one teaspoon of leaves
            // to one cup of water.
            Duration = new TimeSpan(0, 3, 0);
            Temperature = 100;
            TemperatureUnit = Tea.Localization.Tea.Celsius;
            TeaAmount = 1;
            TeaUnitType = Tea.Localization.Tea.teaspoons;
            WaterAmount = 1;
            WaterUnitType = Tea.Localization.Tea.cups;
        }

        public TeaEditorViewModel(int teaID)
        {
            m_teaId = teaID;
            InitializePickers();
            // Runs after InitializePickers, so the unit strings it sets can be found among the
            // picker entries.
            LoadTeaValues();
        }

        void InitializePickers()
        {
            LoadTeaTypes();
            LoadWaterUnits();
            LoadTeaUnits();
            LoadTemperatureUnits();
        }

        /// <summary>
        /// Fills the list with one localized name per enum value, in enum order; a value with no
        /// resource key adds a null entry.
        /// </summary>
        void LoadTemperatureUnits()
        {
            TemperatureUnits = new ObservableCollection<string>();
            foreach (Tea.Infrastructure.TemperatureUnit x in GetValues<Tea.Infrastructure.TemperatureUnit>())
            {
                TemperatureUnits.Add(Tea.Localization.Tea.ResourceManager.GetString(x.ToString()));
            }
        }

        void LoadTeaUnits()
        {
            TeaUnits = new ObservableCollection<string>();
            foreach (Tea.Infrastructure.TeaUnit x in GetValues<Tea.Infrastructure.TeaUnit>())
            {
                TeaUnits.Add(Tea.Localization.Tea.ResourceManager.GetString(x.ToString()));
            }

        }

        void LoadWaterUnits()
        {
            WaterUnits = new ObservableCollection<string>();
            foreach (WaterUnitTypes x in GetValues<WaterUnitTypes>())
            {
                WaterUnits.Add(Tea.Localization.Tea.ResourceManager.GetString(x.ToString()));
            }
        }

        void LoadTeaTypes()
        {
            TeaTypes = new ObservableCollection<string>();
            foreach (TeaTypes x in GetValues<TeaTypes>())
            {
                // Tea type resource keys carry a "TeaType_" prefix; unit keys are the bare enum
                // names.
                TeaTypes.Add(Tea.Localization.Tea.ResourceManager.GetString("TeaType_" + x.ToString()));
            }
        }

        /// <summary>
        /// Used when generating the different types when the data should be reloaded after a select 
        /// user actions. Eventhough some of the types don't have a corresponding key in the resource file
        /// there should never be a problem with it since the types are checked before retrieving anything from 
        /// the resource files.
        /// </summary>
        public static T[] GetValues<T>()
        {
            // Get all the values of type T and return as array            
            Type enumType = typeof(T);
            // Only enums are accepted; any other T throws before reflection runs.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            // An enum's values are exactly its public static literal fields, so filtering on
            // IsLiteral leaves out the instance field that holds the underlying value.
            return (
                from field in enumType.GetFields()
                where field.IsLiteral
                select field.GetValue(enumType)).Select(value => (T)value).ToArray();
        }

        /// <summary>
        /// Copies the stored tea into the view properties, turning stored enum names back into
        /// localized text.
        /// </summary>
        void LoadTeaValues()
        {
            TitleText = Tea.Localization.Tea.TeaEditor_TitleText_EditTea;
            m_tea = App.DataService.GetTeaDetails(m_teaId);
            // When editing, the app title shows the tea's name rather than the fixed editor title.
            AppTitle = m_tea.Name;
            Name = m_tea.Name;
            Brand = m_tea.BrandName;

            // An empty stored value falls back to the same default a new tea gets, so the pickers
            // always show a value.
            if (string.IsNullOrEmpty(m_tea.Type))
            {
                Type = Tea.Localization.Tea.TeaType_Black;
            }
            else
            {
                Type = Tea.Localization.Tea.ResourceManager.GetString("TeaType_" + m_tea.Type);
            }

            if (string.IsNullOrEmpty(m_tea.WaterUnitType))
            {
                WaterUnitType = Tea.Localization.Tea.cups;
            }
            else
            {
                WaterUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.WaterUnitType);
            }

            WaterAmount = m_tea.WaterAmount;

            if (string.IsNullOrEmpty(m_tea.TeaUnitType))
            {
                TeaUnitType = Tea.Localization.Tea.teaspoons;
            }
            else
            {
                TeaUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TeaUnitType);
            }

            TeaAmount = m_tea.TeaAmount;

            if (string.IsNullOrEmpty(m_tea.TemperatureUnitType))
            {
                TemperatureUnit = Tea.Localization.Tea.Celsius;
            }
            else
            {
                TemperatureUnit = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TemperatureUnitType);
            }

            Temperature = m_tea.Temperature;
            // Stored seconds become a TimeSpan; 180 seconds gives 00:03:00.
            Duration = TimeSpan.FromSeconds(m_tea.BrewingSeconds);
        }

        #region observable properties

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (m_name != value)
                {
                    m_name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string Brand
        {
            get
            {
                return m_brand;
            }
            set
            {
                if (m_brand != value)
                {
                    m_brand = value;
                    RaisePropertyChanged("Brand");
                }
            }
        }

        public ObservableCollection<string> TeaTypes
        {
            get
            {
                return m_teaTypes;
            }
            set
            {
                if (m_teaTypes != value)
                {
                    m_teaTypes = value;
                    RaisePropertyChanged("TeaTypes");
                }
            }
        }

        public string Type
        {
            get
            {
                return m_type;
            }
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        public ObservableCollection<string> WaterUnits
        {
            get
            {
                return m_waterUnits;
            }
            set
            {
                if (m_waterUnits != value)
                {
                    m_waterUnits = value;
                    RaisePropertyChanged("WaterUnits");
                }
            }
        }

        public double WaterAmount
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
                    RaisePropertyChanged("WaterAmount");
                }
            }
        }

        public string WaterUnitType
        {
            get
            {
                return m_WaterUnitType;
            }
            set
            {
                if (m_WaterUnitType != value)
                {
                    m_WaterUnitType = value;
                    RaisePropertyChanged("WaterUnitType");
                }
            }
        }

        public ObservableCollection<string> TeaUnits
        {
            get
            {
                return m_teaUnits;
            }
            set
            {
                if (m_teaUnits != value)
                {
                    m_teaUnits = value;
                    RaisePropertyChanged("TeaUnits");
                }
            }
        }

        public string TeaUnitType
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
                    RaisePropertyChanged("TeaUnitType");
                }
            }
        }

        public double TeaAmount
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
                    RaisePropertyChanged("TeaAmount");
                }
            }
        }

        public ObservableCollection<string> TemperatureUnits
        {
            get
            {
                return m_temperatureUnits;
            }
            set
            {
                if (m_temperatureUnits != value)
                {
                    m_temperatureUnits = value;
                    RaisePropertyChanged("TemperatureUnits");
                }
            }
        }

        public int Temperature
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
                    RaisePropertyChanged("Temperature");
                }
            }
        }

        public string TemperatureUnit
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
                    RaisePropertyChanged("TemperatureUnit");
                }
            }
        }

        public string AppTitle
        {
            get
            {
                return m_Apptitle;
            }
            set
            {
                if (m_Apptitle != value)
                {
                    m_Apptitle = value;
                    RaisePropertyChanged("AppTitle");
                }
            }
        }

        public string TitleText
        {
            get
            {
                return m_titleText;
            }
            set
            {
                if (m_titleText != value)
                {
                    m_titleText = value;
                    RaisePropertyChanged("TitleText");
                }
            }
        }

        public TimeSpan Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                if (m_duration != value)
                {
                    m_duration = value;
                    RaisePropertyChanged("Duration");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(string propertyName)
        {
            // take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Saves the tea object. It either retrieves a tea object from the file and sets the properties to 
        /// the new values, or it creates a new tea object and initializes all the properties.
        /// Note that this editor does not support editting relations between teas.
        /// </summary>
        internal bool Save()
        {
            // A failed check stops the save before anything is written, and the user has already
            // seen the message.
            if (!ValidateData())
            {
                return false;
            }

            if (m_tea == null)
            {
                m_tea = new DataClasses.Tea();
            }

            m_tea.Name = Name;
            m_tea.BrandName = Brand;
            // Any fraction of a second is cut off: 90.7 seconds is stored as 90.
            m_tea.BrewingSeconds = (int)Duration.TotalSeconds;
            m_tea.TeaAmount = TeaAmount;
            // Each localized picker string is turned back into its enum name, so the store never
            // holds translated text.
            m_tea.TeaUnitType = GetTeaUnitType(TeaUnitType);
            m_tea.Temperature = Temperature;
            m_tea.TemperatureUnitType = GetTemperatureUnitType(TemperatureUnit);
            m_tea.Type = GetTeaType(Type);
            m_tea.WaterAmount = WaterAmount;
            m_tea.WaterUnitType = GetWaterUnit(WaterUnitType);

            int newId = -1;

            if (IsNewTea())
            {
                // Only new teas get a date added; an update leaves the original date as it was.
                m_tea.DateAdded = DateTime.UtcNow;
                newId = App.DataService.CreateTea(m_tea);

                // A new tea is appended to the main list so it shows without reloading from the
                // store.
                App.ViewModel.TeaCollection.Add(new TeaItemViewModel()
                {
                    BrandName = Brand,
                    BrewingDuration = Duration,
                    ID = newId,
                    TeaName = Name,
                    TeaType = Type
                });
            }
            else
            {
                App.DataService.UpdateTea(m_teaId, m_tea);

                // Only the first item with this id is updated; the list is expected to hold each
                // tea once.
                foreach (TeaItemViewModel tivm in App.ViewModel.TeaCollection)
                {
                    if (tivm.ID == m_teaId)
                    {
                        // Update the item if the tea that just got saved is currently displayed in the 
                        // teaCollection.
                        tivm.BrandName = Brand;
                        tivm.BrewingDuration = Duration;
                        tivm.TeaName = Name;
                        tivm.TeaType = Type;
                        break; // Object has been updated. No need to keep iterating
                    }
                }
            }

            // Teas pinned as gold or silver show their name and duration separately from the list,
            // so those copies are updated too; a new tea cannot be pinned yet.
            if (!IsNewTea() && App.ViewModel.GoldTeaID == m_teaId)
            {
                App.ViewModel.GoldTeaName = Name;
                App.ViewModel.GoldTeaBrewingDuration = Duration;
            }

            if (!IsNewTea() && App.ViewModel.SilverTeaID == m_teaId)
            {
                App.ViewModel.SilverTeaName = Name;
                App.ViewModel.SilverTeaBrewingDuration = Duration;
            }

            return true;
        }

        /// <summary>
        /// Gets the waterunit from the localized string value.
        /// </summary>
        private string GetWaterUnit(string waterUnitType)
        {
            // Finds the enum whose localized name equals the picker text; with no match, including
            // null, cups is stored.
            string watertype = string.Empty;
            foreach (WaterUnitTypes wut in GetValues<WaterUnitTypes>())
            {
                if (Tea.Localization.Tea.ResourceManager.GetString(wut.ToString()) == waterUnitType)
                {
                    watertype = wut.ToString();
                    break;
                }
            }

            if (string.IsNullOrEmpty(watertype))
            {
                return WaterUnitTypes.cups.ToString();
            }
            else
            {
                return watertype;
            }
        }

        /// <summary>
        /// Gets the TeaTypes from the localized string value.
        /// </summary>
        private string GetTeaType(string type)
        {
            // With no match the type falls back to Black, the same default LoadTeaValues uses for
            // an empty stored type.
            string typeString = string.Empty;
            foreach (TeaTypes tt in GetValues<TeaTypes>())
            {
                if (Tea.Localization.Tea.ResourceManager.GetString("TeaType_" + tt.ToString()) == type)
                {
                    typeString = tt.ToString();
                    break;
                }
            }

            if (string.IsNullOrEmpty(typeString))
            {
                return Tea.DataClasses.TeaTypes.Black.ToString();
            }
            else
            {
                return typeString;
            }
        }

        /// <summary>
        /// Gets the TemperaturUnitType from the localized string value.
        /// </summary>
        private string GetTemperatureUnitType(string temperatureUnit)
        {
            // With no match the unit falls back to Celsius.
            string temperatureType = string.Empty;
            foreach (Tea.Infrastructure.TemperatureUnit ttp in GetValues<Tea.Infrastructure.TemperatureUnit>())
            {
                if (Tea.Localization.Tea.ResourceManager.GetString(ttp.ToString()) == temperatureUnit)
                {
                    temperatureType = ttp.ToString();
                    break;
                }
            }

            if (string.IsNullOrEmpty(temperatureType))
            {
                return Tea.Infrastructure.TemperatureUnit.Celsius.ToString();
            }
            else
            {
                return temperatureType;
            }
        }

        /// <summary>
        /// Gets the teaUnit string from the localized value.
        /// </summary>
        private string GetTeaUnitType(string teaUnitType)
        {
            // With no match the unit falls back to teaspoons.
            string unitType = string.Empty;
            foreach (Tea.Infrastructure.TeaUnit t in GetValues<Tea.Infrastructure.TeaUnit>())
            {
                if (Tea.Localization.Tea.ResourceManager.GetString(t.ToString()) == teaUnitType)
                {
                    unitType = t.ToString();
                    break;
                }
            }

            if (string.IsNullOrEmpty(unitType))
            {
                return Tea.Infrastructure.TeaUnit.teaspoons.ToString();
            }
            else
            {
                return unitType;
            }
        }

        /// <summary>
        /// A name is the only required field; all other fields start with defaults.
        /// </summary>
        private bool ValidateData()
        {
            if (string.IsNullOrEmpty(Name))
            {
                MessageBox.Show(Tea.Localization.Tea.Message_NameEmpty);
                return false;
            }

            return true;
        }
    }
}
