/*
 * Loads one stored tea through App.DataService and exposes its fields as bindable properties,
 * turning stored keys into localized text and the image file into a bitmap. Every setter raises
 * PropertyChanged only when the new value differs from the old one. Rating is the only property
 * that writes back: its setter sends the new rating to App.DataService, but not while the
 * constructor is filling the properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Tea.ViewModels
{
    public class TeaDetailsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// True only while the constructor runs; it keeps the first Rating assignment from being
        /// saved back as if the user had changed it.
        /// </summary>
        private Boolean m_isInitializing;
        /// <summary>
        /// The record loaded in the constructor; the properties hold values taken from it and
        /// converted for display.
        /// </summary>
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
        /// <summary>
        /// Backs TemperatureUnitType, the localized name of the stored temperature unit.
        /// </summary>
        private String m_temperatureUnit;
        private Int32 m_temperature;
        private Int32 m_rating;
        private DateTime m_dateAdded;
        private String m_teaNotes;

        public TeaDetailsViewModel(Int32 id)
        {

            // Set before any property assignment so that the Rating setter below skips the data
            // service call.
            m_isInitializing = true;

            // TeaId is assigned first because the image file name below is built from it.
            this.TeaId = id;
            m_tea = App.DataService.GetTeaDetails(id);
            // No handler can subscribe before the constructor returns, so these assignments only
            // fill the fields.
            this.TeaName = m_tea.Name;
            // The tea type is stored as a key and shown through the localized resource "TeaType_"
            // plus that key, the same name that the editor uses.
            this.TeaType = Tea.Localization.Tea.ResourceManager.GetString("TeaType_" + m_tea.Type);
            this.BrandName = m_tea.BrandName;
            // Stored as seconds; for example, 195 becomes 3 minutes 15 seconds.
            this.BrewingDuration = TimeSpan.FromSeconds(m_tea.BrewingSeconds);
            this.DateAdded = m_tea.DateAdded;
            // For id 12 this reads "teaImage_12.jpg"; a null result falls back to the placeholder
            // below.
            this.Image = Tea.Services.ImageStorageHelper.ReadImage("teaImage_" + TeaId.ToString() + ".jpg");

            if (this.Image == null)
            {

                this.Image = Tea.Services.ImageStorageHelper.ReadImage("placeholder.jpg");

            }

            this.Rating = m_tea.Rating;
            this.TeaAmount = m_tea.TeaAmount;
            this.TeaNotes = m_tea.TeaNotes;
            // The stored unit text is itself the resource name; GetString returns null when no
            // resource has that name.
            this.TeaUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TeaUnitType);
            this.Temperature = m_tea.Temperature;
            this.TemperatureUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.TemperatureUnitType);
            this.WaterAmount = m_tea.WaterAmount;
            this.WaterUnitType = Tea.Localization.Tea.ResourceManager.GetString(m_tea.WaterUnitType);

            // From here on, a change to Rating is saved.
            m_isInitializing = false;

        }

        public Int32 TeaId
        {
            get
            {
                return m_teaId;
            }

            // The constructor sets TeaId once; changing it later does not reload the other
            // properties.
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
                // Strings compare by value here, so assigning equal text raises nothing.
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
                // TimeSpan compares by ticks, so assigning a duration of the same length raises
                // nothing.
                if (m_brewingDuration != value)
                {
                    m_brewingDuration = value;
                    this.RaisePropertyChanged("BrewingDuration");
                }
            }

        }

        /// <summary>
        /// Bitmaps compare by reference, so assigning another bitmap with the same pixels still
        /// raises the event.
        /// </summary>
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
                // NaN is unequal to itself, so each assignment of NaN raises PropertyChanged.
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

        /// <summary>
        /// Rating is the only property whose setter saves to storage; the others change only what
        /// is displayed.
        /// </summary>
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

                    if (!m_isInitializing)
                    {

                        // The saved rating is capped at 5 while the field keeps the raw value:
                        // setting 7 stores 7 here and sends 5. The save happens before subscribers
                        // are told of the change.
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

        /// <summary>
        /// Every setter raises it with the property's name as the argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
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
