using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace Tea
{
    public partial class TeaTimer : PhoneApplicationPage
    {
        /// <summary>
        /// Captured on the UI thread in the constructor, because timer callbacks run on a pool
        /// thread and cannot touch controls directly.
        /// </summary>
        private SynchronizationContext m_synchronization;
        private Timer m_timer;
        private TimeSpan duration;

        public TeaTimer()
        {
            InitializeComponent();

            m_synchronization = SynchronizationContext.Current;

            TimeSpanPicker.Value = new TimeSpan(0, 3, 0);
        }

        private void StartTeaTimer()
        {
            // An empty picker falls back to three minutes.
            duration = TimeSpanPicker.Value == null ? new TimeSpan(0, 3, 0) : TimeSpanPicker.Value.Value;

            // Primary and secondary start out the same, so the first roll has nothing stale to
            // show.
            MinutesPrimaryText.Text = duration.Minutes.ToString();
            MinutesSecondaryText.Text = duration.Minutes.ToString();

            SecondsPrimaryText.Text = duration.Seconds.ToString();
            SecondsSecondaryText.Text = duration.Seconds.ToString();

            // Ticks once a second; a due time of 0 makes the first tick fire at once, so the
            // display drops one second right away.
            m_timer = new Timer(OnTimer, null, 0, 1000);
        }

        private void OnTimer(object state)
        {
            // Runs on the pool thread; the posted lambda gets this tick's value as its state, so a
            // later tick cannot change what it shows.
            duration = duration.Subtract(new TimeSpan(0, 0, 1));

            m_synchronization.Post(r =>
                {
                    // A tick queued before a stop, or before the stop at zero, leaves the display
                    // alone.
                    if (m_timer == null)
                    {
                        return;
                    }

                    TimeSpan remaining = (TimeSpan)r;
                    string newMinute = remaining.Minutes.ToString();
                    // Minutes roll only when their digit changes; seconds roll on every tick.
                    if (newMinute != MinutesSecondaryText.Text)
                    {
                        // The old digit slides down out of view while the new one slides in from
                        // above, inside the 120-pixel clip.
                        MinutesPrimaryText.Text = MinutesSecondaryText.Text;
                        MinutesSecondaryText.Text = newMinute;
                        MinutesPrimarySB.Begin();
                        MinutesSecondarySB.Begin();
                    }

                    SecondsPrimaryText.Text = SecondsSecondaryText.Text;
                    SecondsSecondaryText.Text = remaining.Seconds.ToString();
                    SecondsPrimarySB.Begin();
                    SecondsSecondarySB.Begin();

                    // Stops at zero, or below should a queued tick get there first; the cleared
                    // field lets the next press start a new countdown.
                    if (remaining.TotalSeconds <= 0)
                    {
                        m_timer.Dispose();
                        m_timer = null;
                    }
                }, duration);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TargetBall_DoubleTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
        }

        /// <summary>
        /// One button toggles start and stop; after a stop, the digits go back to the picker's
        /// value.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (m_timer == null)
            {
                StartTeaTimer();
            }
            else
            {
                m_timer.Dispose();
                m_timer = null;

                // An empty picker falls back to three minutes, as in StartTeaTimer.
                TimeSpan pickerValue = TimeSpanPicker.Value == null ? new TimeSpan(0, 3, 0) : TimeSpanPicker.Value.Value;
                MinutesPrimaryText.Text = pickerValue.Minutes.ToString();
                MinutesSecondaryText.Text = pickerValue.Minutes.ToString();

                SecondsPrimaryText.Text = pickerValue.Seconds.ToString();
                SecondsSecondaryText.Text = pickerValue.Seconds.ToString();
            }
        }
    }
}
