/*
 * A WPF countdown control that shows minutes and seconds as tiles which slide out and in each time
 * a digit changes. StartTimer creates a System.Threading.Timer that ticks on a pool thread every
 * second. Each tick works out the remaining time from the wall clock and posts the display update
 * to the UI context captured when the control is built. StopTimer pauses the countdown, and the
 * next StartTimer resumes it. ResetCountDownDuration and a finished run make the next start begin
 * again from CountDownDuration.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CountDownTimer
{
    public partial class CountDown : UserControl
    {

        /// <summary>
        /// UI thread context captured in the constructor; OnTimer posts every display change
        /// through it because timer callbacks arrive on pool threads.
        /// </summary>
        System.Threading.SynchronizationContext m_synchronization;
		/// <summary>
		/// Exists only while a run is active: created by StartTimer, disposed by StopTimer or on
		/// finishing.
		/// </summary>
		System.Threading.Timer m_timer;
		Boolean m_isTimerRunning;
		/// <summary>
		/// Remaining time at the moment of the latest start or resume; each tick subtracts the time
		/// elapsed since m_startedTime.
		/// </summary>
		TimeSpan m_runningDuration;
		DateTime m_startedTime;
        /// <summary>
        /// True only after a pause, which makes StartTimer resume from RemainingTime instead of
        /// restarting from CountDownDuration.
        /// </summary>
        bool m_isStopped;

        /// <summary>
        /// Main contstructor 
        /// </summary>
        public CountDown ()
        {
            InitializeComponent();
            // The XAML bindings resolve against this control's own properties, such as the colors,
            // font sizes and label texts.
            LayoutRoot.DataContext = this;
            // Must run on the UI thread, since Post later marshals ticks back to whatever context
            // is current here.
            this.m_synchronization = System.Threading.SynchronizationContext.Current;
            // Differs from the 1 minute metadata default, so the change callback fires and
            // ResetCountDownDuration fills the tiles with 3 and 0; this needs the named elements
            // created by InitializeComponent.
            this.CountDownDuration = new TimeSpan(0, 3, 0);
            this.TimerColor = new SolidColorBrush(Color.FromArgb(255, 162, 193, 57));
        }

        /// <summary>
        /// Main timer color
        /// </summary>
        public Brush TimerColor
        {
            get { return (Brush)GetValue(TimerColorProperty); }
            set { SetValue(TimerColorProperty, value); }
        }

        /// <summary>
        /// Timer text color
        /// </summary>
        public Brush TimerTextColor
        {
            get { return (Brush)GetValue(TimerTextColorProperty); }
            set { SetValue(TimerTextColorProperty, value); }
        }

        /// <summary>
        /// Timer label neighboure below timer text color
        /// </summary>
        public Brush TimerLabelTextColor
        {
            get { return (Brush)GetValue(TimerLabelTextColorProperty); }
            set { SetValue(TimerLabelTextColorProperty, value); }
        }

        /// <summary>
        /// Timer font size
        /// </summary>
        public double TimerFontSize
        {
            get { return (double)GetValue(TimerFontSizeProperty); }
            set { SetValue(TimerFontSizeProperty, value); }
        }
        /// <summary>
        /// Timer label font size
        /// </summary>
        public double TimerLabelFontSize
        {
            get { return (double)GetValue(TimerLabelFontSizeProperty); }
            set { SetValue(TimerLabelFontSizeProperty, value); }
        }

        /// <summary>
        /// Minutes attribute explenation
        /// </summary>
        public string MinutesText
        {
            get { return (string)GetValue(MinutesTextProperty); }
            set { SetValue(MinutesTextProperty, value); }
        }

        /// <summary>
        /// Seconds attribute explenation
        /// </summary>
        public string SecondsText
        {
            get { return (string)GetValue(SecondsTextProperty); }
            set { SetValue(SecondsTextProperty, value); }
        }

        #region Data properties
        /// <summary>
        /// defines remaining timeSpan
        /// </summary>
        public TimeSpan RemainingTime
        {
            // Written on the UI thread by each tick, and read back by StartTimer when resuming
            // after a pause.
            get { return (TimeSpan)GetValue(RemainingTimeProperty); }
            set { SetValue(RemainingTimeProperty, value); }
        }

        /// <summary>
        /// Defines initial timeSpan
        /// </summary>
        public TimeSpan CountDownDuration
        {
            // Setting this goes through OnCountDownDurationChanged, which stops any running
            // countdown and redisplays the new duration.
            get { return (TimeSpan)GetValue(CountDownDurationProperty); }
            set { SetValue(CountDownDurationProperty, value); }
        }

        /// <summary>
        /// Defines change behavior
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void OnCountDownDurationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            CountDown control = sender as CountDown;
            control.ApplyDuration((TimeSpan)args.NewValue);
        }

        private void ApplyDuration(TimeSpan duration)
        {
            // Stopping marks the countdown as paused, but the reset below clears that flag, so the
            // next start runs the full new duration.
            if (m_isTimerRunning)
            {
                StopTimer();
            }
            
            // Reads CountDownDuration, which already holds the new value when the change callback
            // runs.
            ResetCountDownDuration();
        }

        /// <summary>
        /// Indicates if timer is Active
        /// </summary>
        public bool IsCountDownActive
        {
            get { return (bool)GetValue(IsCountDownActiveProperty); }
            set { SetValue(IsCountDownActiveProperty, value); }
        }

        public static void OnCountDownActiveChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as CountDown;
            // Runs only when the value actually changes; setting false on a countdown that isn't
            // running falls through to StopTimer, which returns at once.
            if ((bool)args.NewValue)
            {   
                control.StartTimer();
            }
            else
            {
                control.StopTimer();
            }
            
        }
        #endregion

        #region layout properties

        /// <summary>
        /// Propertie with propagation of it's value
        /// </summary>
        public double TileLenth
        {
            get { return (double)GetValue(TileLenthProperty); }
            set { SetValue(TileLenthProperty, value); }
        }

        
        /// <summary>
        /// Using DH flip, we need to configure setters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void OnTileLengthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as CountDown;
            control.SetTileLength((double)args.NewValue);
        }

        private void SetTileLength(double tileLength)
        {
            // Two square tiles side by side with a 15 unit gap; the default 143 gives a width of
            // 301 and a height of 143.
            this.Width = 2 * tileLength + 15;
            this.Height = tileLength;

            // The clip hides tiles while they are outside the control's bounds during the slide
            // animations.
            this.LayoutRoot.Clip = new RectangleGeometry() { Rect = new Rect(0, 0, this.Width, this.Height) };

            // One tile plus the gap: 158 for the default length, so a tile moved by this distance
            // lies fully outside the clip.
            double animationDistance = tileLength + 15;

            // The outgoing tile slides up out of view while the incoming one slides in from this
            // distance below.
            this.MinutesPrimaryAnimation.To = -animationDistance;
                                    
            this.MinutesSecondaryAnimation.From = animationDistance;
        
            this.SecondsPrimaryAnimation.To = -animationDistance;
                                    
            this.SecondsSecondaryAnimation.From = animationDistance;
        
            // Starts the incoming tiles already below the visible area, so they stay hidden until
            // their first animation.
            this.MinutesSecondaryTransform.Y = animationDistance;
        
            this.SecondsSecondaryTransform.Y = animationDistance;

            this.MinutesPrimary.Width = tileLength;
            this.MinutesPrimary.Height = this.TileLenth;
                
            this.MinutesSecondary.Width = this.TileLenth;
            this.MinutesSecondary.Height = this.TileLenth;
                
            this.SecondsPrimary.Width = tileLength;
            this.SecondsPrimary.Height = tileLength;
  
            this.SecondsSecondary.Width = tileLength;
            this.SecondsSecondary.Height = tileLength;
        }



        #endregion layout properties

        #region Timer tools
        /// <summary>
        /// Starts the timer if not already running
        /// </summary>
        public void StartTimer()
        {
            if (m_isTimerRunning)
            {
                return;
            }
            else if (m_isStopped)
            {
                // One second is taken off, so the immediate first tick of the resumed run shows
                // one second less than the paused value, e.g. a pause at 1:30.4 resumes showing
                // 1:29.
                m_runningDuration = this.RemainingTime.Subtract(new TimeSpan(0, 0, 1));
            }
            else
            {
                m_runningDuration = this.CountDownDuration;
                // A fresh run first redisplays the full duration and clears any pause state.
                ResetCountDownDuration();          
            }
            m_startedTime = DateTime.Now;
            m_isTimerRunning = true;
            //update every second
            m_timer = new System.Threading.Timer(OnTimer, null, 0, 1000);
            m_isStopped = false;
        }

        /// <summary>
        /// Stops the timer
        /// </summary>
        public void StopTimer()
        {
            // A countdown that isn't running (never started, paused or finished) is left as it is,
            // so a finished one starts afresh next time rather than resuming from zero.
            if (!m_isTimerRunning)
            {
                return;
            }

            m_timer.Dispose();
            m_timer = null;
            m_isTimerRunning = false;
            m_isStopped = true;
        }

        /// <summary>
        /// Resets the countdown time to the initial duration
        /// </summary>
        public void ResetCountDownDuration()
        {
            // Only the Minutes and Seconds components are shown, so hours are dropped: 1:05:20
            // displays 5 and 20. Both tiles get the value so the display is correct whichever one
            // is in view.
            MinutesPrimaryText.Text = CountDownDuration.Minutes.ToString();
            MinutesSecondaryText.Text = CountDownDuration.Minutes.ToString();
            SecondsPrimaryText.Text = CountDownDuration.Seconds.ToString();
            SecondsSecondaryText.Text = CountDownDuration.Seconds.ToString();
            RemainingTime = CountDownDuration;
            m_isStopped = false;
        }
        
        /// <summary>
        /// Timer Event handler
        /// </summary>
        /// <param name="state"></param>
        private void OnTimer(object state)
        {
            // Perform background operation 
            var currentTime = DateTime.Now;
            // Remaining time comes from the wall clock rather than by counting ticks, so a late
            // tick does not add drift.
            var duration = currentTime - m_startedTime;
            var restTime = m_runningDuration - duration;

            m_synchronization.Post((r) =>
                                       {
                                           // A tick queued before a stop or the finish leaves the
                                           // countdown as it is; m_timer may already be null.
                                           if (!m_isTimerRunning)
                                           {
                                               return;
                                           }

                                           RemainingTime = restTime;

                                           // Clamps the small negative remainder a late final tick
                                           // can produce.
                                           var minutes = Math.Max(restTime.Minutes, 0).ToString();
                                           // A minute tile flips only when its digit changes: the
                                           // old value moves to the outgoing tile and the new one
                                           // to the incoming tile.
                                           if (minutes != MinutesSecondaryText.Text)
                                           {
                                               MinutesPrimaryText.Text = MinutesSecondaryText.Text;
                                               MinutesSecondaryText.Text = minutes;

                                               MinutesPrimarySB.Begin();
                                               MinutesSecondarySB.Begin();
                                           }

                                           var seconds = Math.Max(restTime.Seconds, 0).ToString();
                                           // Seconds flip on every tick, even when the digit is
                                           // unchanged, as on the first tick of a fresh run.
                                           SecondsPrimaryText.Text = SecondsSecondaryText.Text;
                                           SecondsSecondaryText.Text = seconds;
                                           
                                           SecondsPrimarySB.Begin();
                                           SecondsSecondarySB.Begin();
                                           
                                           //Check if the Timer has finished
                                           if (restTime.TotalSeconds <= 1d)
                                           {
                                               m_timer.Dispose();
                                               m_isTimerRunning = false;
                                               // Clearing the pause flag makes the next StartTimer
                                               // begin again from the full CountDownDuration.
                                               m_isStopped = false;
                                               // Raised inside the posted callback, so handlers run
                                               // on the UI thread.
                                               if (TimerFinished != null)
                                               {
                                                   //raise the event TimerFinished
                                                   TimerFinished(this, new EventArgs());
                                               }
                                           }
                                       }, null);
        }
        #endregion
        #region EVENT properties

        /// <summary>
        /// Raised when the countdown has ran out
        /// </summary>
        public event EventHandler TimerFinished;

        #endregion
    }
}
