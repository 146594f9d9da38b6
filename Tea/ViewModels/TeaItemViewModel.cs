/*
 * Holds one row of the tea list for binding and carries two commands that mark a tea as the gold
 * or the silver favourite. Each command expects the row itself as its parameter, updates the
 * favourites in App.ViewModel and then saves the choice through App.DataService. Property setters
 * raise PropertyChanged only when the value changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Tea.Infrastructure;

namespace Tea.ViewModels
{
    public class TeaItemViewModel : INotifyPropertyChanged
    {

        private String m_teaName;
        private String m_teaType;
        private String m_brandName;
        private Int32 m_ID;
        private TimeSpan m_brewingDuration;

        /// <summary>
        /// Holds a string here, unlike the bitmap in TeaDetailsViewModel; bindings receive the text
        /// as stored.
        /// </summary>
        private String m_image;

        public TeaItemViewModel()
        {
            // The commands are created once per item, so each row binds to its own pair.
            this.MakeGoldCommand = new DelegateCommand(OnMakeGold);
            this.MakeSilverCommand = new DelegateCommand(OnMakeSilver);
        }

        private void OnMakeGold(object parameter)
        {

            // A parameter that is not a TeaItemViewModel leaves tea null, and reading tea.ID then
            // throws NullReferenceException.
            TeaItemViewModel tea = parameter as TeaItemViewModel;

            //Assign the tea as favourite
            //Check if other one was favourite and try to unassign it
            App.ViewModel.AssignAndValidateFavouriteTea(tea.ID, true);

            // Saved after the view model update, with the same ID and true, the flag that the gold
            // command passes.
            App.DataService.UpdateFavouriteTea(tea.ID, true);

        }

        private void OnMakeSilver(object parameter)
        {

            TeaItemViewModel tea = parameter as TeaItemViewModel;

            // Makes the same two calls as OnMakeGold in the same order, with false in place of
            // true.
            App.ViewModel.AssignAndValidateFavouriteTea(tea.ID, false);

            App.DataService.UpdateFavouriteTea(tea.ID, false);

        }

        /// <summary>
        /// Replacing a command raises no PropertyChanged, so existing bindings keep the old one.
        /// </summary>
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

        /// <summary>
        /// ID is the key passed to both favourite calls; changing it sends later commands to
        /// another tea.
        /// </summary>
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

        /// <summary>
        /// Reads the event into a local before the null check, so the delegate cannot become null
        /// between the check and the call.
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
