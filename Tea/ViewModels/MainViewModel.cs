/*
 * Holds the main page's state: the list of teas read from App.DataService, the gold and silver
 * favourite slots, and a default brewing duration that doubles as a live countdown. LoadData must
 * run before any favourite is assigned, since it fills TeaCollection and only then parses the
 * stored options that name the favourites. Every property setter ignores an unchanged value and
 * otherwise raises PropertyChanged for binding. The commands and SelectedTea navigate the View
 * page to TeaView, TeaEditor or PortraitTimer with query values those pages read. StartLabelTimer
 * starts a once-a-second tick on a pool thread, and each tick posts the remaining time back to the
 * constructing thread's context.
 */
namespace Tea.ViewModels
{
    using System;
    using System.Collections.Generic;

    using System.Collections.ObjectModel;
    using System.Windows;
    using System.ComponentModel;

    using System.Windows.Input;
    using Tea.Infrastructure;
    using Tea.DataClasses;
    using System.Threading;
    using Microsoft.Phone.Scheduler;
    using Tea.Services;

    public class MainViewModel : INotifyPropertyChanged
    {
        private string m_goldTeaName;
        private bool m_isGoldTeaAvailable;
        private int m_goldTeaID;
        /// <summary>
        /// Context of the constructing thread; OnTimer posts through it because
        /// System.Threading.Timer callbacks run on pool threads.
        /// </summary>
        private SynchronizationContext m_synchronization;
        
        private TimeSpan m_GoldBrewingDuration;
        
        private string m_SilverTeaName;
        
        private bool m_isSilverTeaAvailable;
        
        private int m_SilverTeaID;
        
        private TimeSpan m_SilverTeaBrewingDuration;

        private ObservableCollection<TeaItemViewModel> m_teaCollection;

        private TeaItemViewModel m_selectedTea;

        /// <summary>
        /// The shown value: the stored default, or the remaining time while a countdown runs.
        /// </summary>
        private TimeSpan m_defaultBrewingDuration;

        public MainViewModel()
        {
            this.IsDataLoaded = false;
            m_synchronization = SynchronizationContext.Current;
            this.OpenDefaultTimerCommand = new DelegateCommand(this.OnOpenDefaultTimer);
            this.OpenGoldTeaCommand = new DelegateCommand(this.OnOpenGoldTea);
            this.OpenSilverTeaCommand = new DelegateCommand(this.OnOpenSilverTea);
            this.AddNewTeaCommand = new DelegateCommand(this.OnAddNewTea);
            // Makes sure the placeholder image exists, since TeaView falls back to placeholder.jpg
            // when an image is removed.
            ImageStorageHelper.SaveDefaultImagePlaceHolderIfNotExists();
        }

        public ICommand OpenDefaultTimerCommand { get; set; }
        public ICommand OpenGoldTeaCommand { get; set; }
        public ICommand OpenSilverTeaCommand { get; set; }
        public ICommand AddNewTeaCommand { get; set; }

        private void OnAddNewTea(object parameter)
        {
            // edit=new opens the editor for a new tea, where TeaView passes a tea ID instead.
            this.View.Navigate(new Uri("/TeaEditor.xaml?edit=new", UriKind.Relative));
        }

        private void OnOpenDefaultTimer(object parameter)
        {
            this.View.Navigate(new Uri("/PortraitTimer.xaml?tea=default", UriKind.Relative));
        }
        private void OnOpenGoldTea(object parameter)
        {
            // TeaView resolves show=gold against IsGoldTeaAvailable and GoldTeaID, and goes back
            // if no gold tea is set.
            this.View.Navigate(new Uri("/TeaView.xaml?show=gold" , UriKind.Relative));
        }
        private void OnOpenSilverTea(object parameter)
        {
            this.View.Navigate(new Uri("/TeaView.xaml?show=silver", UriKind.Relative));
        }
        /// <summary>
        /// Must be set before any command runs or a tea is selected, as those navigate through it.
        /// </summary>
        public MainPage View { get; set; }


        public bool IsDataLoaded { get; set; }
        /// <summary>
        /// Opens the data connection once, replaces TeaCollection with a fresh collection from the
        /// store, then applies the options; the order matters because favourite IDs are looked up
        /// in that collection.
        /// </summary>
        internal void LoadData()
        {
            if (!App.DataService.IsInitialized)
            {
                App.DataService.InitializeDataConnection();
            }
            TeaCollection = new ObservableCollection<TeaItemViewModel>(App.DataService.GetTeaCollection());


            Dictionary<OptionKeys, string> options = App.DataService.GetOptions();
            this.ParseOptions(options);
            IsDataLoaded = true;

        }

        /// <summary>
        /// Keys not listed are ignored. Values go through int.Parse, which throws on a non-numeric
        /// value. Example: DefaultBrewingSeconds of "240" sets both the shown and the restored
        /// default to 4 minutes.
        /// </summary>
        private void ParseOptions(Dictionary<OptionKeys, string> options)
        {
            foreach (var option in options)
            {
                switch (option.Key)
                {
                    case OptionKeys.DefaultBrewingSeconds:
                        DefaultBrewingDuration = TimeSpan.FromSeconds(int.Parse(option.Value));
                        m_defaultDurationFromSettings = TimeSpan.FromSeconds(int.Parse(option.Value));
                        break;

                    case OptionKeys.GoldTeaID:
                        AssignAndValidateFavouriteTea(int.Parse(option.Value), true);
                        break;

                    case OptionKeys.SilverTeaID:
                        AssignAndValidateFavouriteTea(int.Parse(option.Value), false);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills a slot from the tea with that ID, copying its name, ID and brewing duration. A
        /// negative ID, or one not in TeaCollection, clears the slot to an empty name, ID -1 and
        /// not available, leaving its old duration. Example: gold ID 3 with teas 1, 3 and 8 takes
        /// tea 3's values; gold ID 5 clears gold.
        /// </summary>
        public void AssignAndValidateFavouriteTea(int teaID, bool isGold)
        {

            if (teaID >= 0)
            {
                foreach (var tea in TeaCollection)
                {
                    if (tea.ID == teaID)
                    {
                        if (isGold)
                        {
                            this.GoldTeaName = tea.TeaName;
                            this.GoldTeaID = tea.ID;
                            this.GoldTeaBrewingDuration = tea.BrewingDuration;
                            this.IsGoldTeaAvailable = true;
                        }
                        else
                        {
                            this.SilverTeaName = tea.TeaName;
                            this.SilverTeaID = tea.ID;
                            this.SilverTeaBrewingDuration = tea.BrewingDuration;
                            this.IsSilverTeaAvailable = true;

                        }
                        // Stops at the first match, so the clearing code below runs only when no
                        // tea matched.
                        return;
                    }
                }

            }
            if (isGold)
            {
                this.GoldTeaName = string.Empty;
                this.GoldTeaID = -1;
                this.IsGoldTeaAvailable = false;
            }
            else
            {
                this.SilverTeaName = string.Empty;
                this.SilverTeaID = -1;
                this.IsSilverTeaAvailable = false;
            }
        }

        public string GoldTeaName
        {
            get
            {
                return m_goldTeaName;
            }
            set
            {
                if (m_goldTeaName == value)
                    return;
                m_goldTeaName = value;
                this.RaisePropertyChanged("GoldTeaName");
            }
        }

        public bool IsGoldTeaAvailable
        {
            get
            {
                return m_isGoldTeaAvailable;
            }
            set
            {
                if (m_isGoldTeaAvailable == value)
                    return;
                m_isGoldTeaAvailable = value;
                this.RaisePropertyChanged("IsGoldTeaAvailable");
            }
        }

        public int GoldTeaID
        {
            get
            {
                return m_goldTeaID;
            }
            set
            {
                if (m_goldTeaID == value)
                    return;
                m_goldTeaID = value;
                this.RaisePropertyChanged("GoldTeaID");
            }
        }

        public TimeSpan GoldTeaBrewingDuration
        {
            get
            {
                return m_GoldBrewingDuration;
            }
            set
            {
                if (m_GoldBrewingDuration == value)
                    return;
                m_GoldBrewingDuration = value;
                this.RaisePropertyChanged("GoldTeaBrewingDuration");
            }
        }

        public string SilverTeaName
        {
            get
            {
                return m_SilverTeaName;
            }
            set
            {
                if (m_SilverTeaName == value)
                    return;
                m_SilverTeaName = value;
                this.RaisePropertyChanged("SilverTeaName");
            }
        }

        public bool IsSilverTeaAvailable
        {
            get
            {
                return m_isSilverTeaAvailable;
            }
            set
            {
                if (m_isSilverTeaAvailable == value)
                    return;
                m_isSilverTeaAvailable = value;
                this.RaisePropertyChanged("IsSilverTeaAvailable");
            }
        }

        public int SilverTeaID
        {
            get
            {
                return m_SilverTeaID;
            }
            set
            {
                if (m_SilverTeaID == value)
                    return;
                m_SilverTeaID = value;
                this.RaisePropertyChanged("SilverTeaID");
            }
        }

        public TimeSpan SilverTeaBrewingDuration
        {
            get
            {
                return m_SilverTeaBrewingDuration;
            }
            set
            {
                if (m_SilverTeaBrewingDuration == value)
                    return;
                m_SilverTeaBrewingDuration = value;
                this.RaisePropertyChanged("SilverTeaBrewingDuration");
            }
        }
        public ObservableCollection<TeaItemViewModel> TeaCollection
        {
            get
            {
                return m_teaCollection;
            }
            set
            {
                if (m_teaCollection == value)
                    return;
                m_teaCollection = value;
                this.RaisePropertyChanged("TeaCollection");
            }
        }
        public TeaItemViewModel SelectedTea
        {
            get
            {
                return m_selectedTea;
            }
            set
            {
                if (m_selectedTea == value)
                    return;
                m_selectedTea = value;
                this.RaisePropertyChanged("SelectedTea");
                // Selecting a tea opens its details page and then sets the selection back to null;
                // that nested set raises PropertyChanged and stops here, so a later choice of the
                // same tea is again a change and navigates again.
                if (m_selectedTea == null)
                    return;
                this.View.Navigate(new Uri("/TeaView.xaml?show=" + m_selectedTea.ID, UriKind.Relative));
                this.SelectedTea = null;
            }
        }

        public TimeSpan DefaultBrewingDuration
        {
            get
            {
                return m_defaultBrewingDuration;
            }
            set
            {
                if (m_defaultBrewingDuration == value)
                    return;
                m_defaultBrewingDuration = value;
                this.RaisePropertyChanged("DefaultBrewingDuration");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Disposing any earlier timer keeps one countdown running at a time. The first tick comes
        /// at once and then every 1000 ms; remaining time is measured from DateTime.Now at start,
        /// not from the number of ticks. Example: a 3-minute span shows 2:10 at 50 seconds in.
        /// </summary>
        internal void StartLabelTimer(TimeSpan span)
        {

            if (m_timer != null)
                m_timer.Dispose();
            
            m_startedTime = DateTime.Now;
            
            m_runningDuration = span;
            m_timer = new System.Threading.Timer(this.OnTimer, null, 0, 1000);
            
        }
        private System.Threading.Timer m_timer;
        TimeSpan m_runningDuration;
        DateTime m_startedTime;
        /// <summary>
        /// Default read from the options or set by UpdateDefaultDuration; DefaultBrewingDuration
        /// returns to it when a countdown ends.
        /// </summary>
        TimeSpan m_defaultDurationFromSettings;

        /// <summary>
        /// Runs on a pool thread. The lookup by PortraitTimer.m_uniqueTeaTimerAlarmID decides
        /// whether the countdown goes on: once no scheduled action has that ID, the timer is
        /// disposed and the posted work restores the stored default.
        /// </summary>
        private void OnTimer(object state)
        {
            TimeSpan current = DateTime.Now - m_startedTime;
            TimeSpan remain = m_runningDuration - current;
            bool timerTerminated = false;
            // Look for an existing notification.
            var reminder = ScheduledActionService.Find(PortraitTimer.m_uniqueTeaTimerAlarmID);
            if (reminder == null)
            {
                m_timer.Dispose();
                timerTerminated = true;
            }
            // The remaining time travels as Post's state, while timerTerminated is captured by the
            // lambda. Example: 180 seconds started and a tick at 182 seconds gives a remain of -2
            // seconds, so the default is shown.
            m_synchronization.Post((r) =>
                {
                    if (timerTerminated)
                    {
                        this.DefaultBrewingDuration = m_defaultDurationFromSettings;
                        return;
                    }     
         
                    if (((TimeSpan)r).TotalSeconds <= 0)
                    {
                        this.DefaultBrewingDuration = m_defaultDurationFromSettings;
                    }
                    else
                    {
                        this.DefaultBrewingDuration = (TimeSpan)r;
                    }
                           
                }, remain);

           // The timer stops once no time is left; the tick just posted restores the stored
           // default.
           if (remain.TotalSeconds <= 0)
           {
                m_timer.Dispose();
           }

    
        }


        /// <summary>
        /// While a countdown runs, each tick overwrites DefaultBrewingDuration with the remaining
        /// time, and the value set here comes back when it ends.
        /// </summary>
        internal void UpdateDefaultDuration(TimeSpan timeSpan)
        {
            this.DefaultBrewingDuration = timeSpan;
            m_defaultDurationFromSettings = timeSpan;
            // Updates the displayed value, the value a finished brew restores, and the stored
            // option.
            App.DataService.UpdateDefaultDuration(timeSpan);
        }





        /// <summary>
        /// Clears every slot, gold and silver, that holds the tea; a cleared slot is stored as -1.
        /// </summary>
        internal void RemoveFromGoldOrSilver(int teaID)
        {
            if (this.GoldTeaID == teaID)
            {
                this.GoldTeaID = -1;
                // A cleared slot's duration becomes TimeSpan.MinValue here, while
                // AssignAndValidateFavouriteTea leaves the old duration in place.
                this.GoldTeaBrewingDuration = TimeSpan.MinValue;
                this.GoldTeaName = string.Empty;
                this.IsGoldTeaAvailable = false;
                // Storing -1 keeps the next LoadData from filling this slot again, as
                // AssignAndValidateFavouriteTea clears a slot with a negative ID.
                App.DataService.UpdateFavouriteTea(-1, true);
            }

            if (this.SilverTeaID == teaID)
            {
                this.SilverTeaID = -1;
                this.SilverTeaBrewingDuration = TimeSpan.MinValue;
                this.SilverTeaName = string.Empty;
                this.IsSilverTeaAvailable = false;
                App.DataService.UpdateFavouriteTea(-1, false);
            }
        }
    }
}
