/*
 * Runs a tea brewing countdown page. On load it either resumes a still-pending system alarm or
 * takes a duration from the navigation query, using the default brew time or a matching tea's
 * time. The application bar then starts, pauses, resets and re-times the countdown. Starting
 * schedules a system Alarm under one fixed name to fire when the remaining time runs out, and
 * pausing removes it, which keeps the alarm and the on-screen timer in step. Orientation changes
 * resize the countdown and play a rotation picked from the old and new orientation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Scheduler;
using System.Windows.Resources;
using System.Collections.Generic;
using Coding4Fun.Phone.Controls.Toolkit;
using Microsoft.Phone.Shell;
using Tea.ViewModels;

namespace Tea
{
    public partial class PortraitTimer : PhoneApplicationPage
    {
        /// <summary>
        /// The fixed name of the single alarm this page schedules. Find, Add and Remove all use it,
        /// so a later visit can locate an alarm left by an earlier one.
        /// </summary>
        public const string m_uniqueTeaTimerAlarmID = "Tea-75d14086-4ddb-440e-984f-12275df9bc2e";

        PageOrientation lastOrientation;
        ApplicationBarIconButton m_pauseButton;
        ApplicationBarIconButton m_startButton;
        ApplicationBarIconButton m_resetButton;
        ApplicationBarIconButton m_pickDurationButton;

        /// <summary>
        /// True when the page was opened for the default timer; a duration picked then is also
        /// saved as the default brew time.
        /// </summary>
        bool m_isDefaultTimer;
        /// <summary>
        /// The duration last set from the query or the picker; the picker opens at this value.
        /// </summary>
        TimeSpan m_originalDuration;

        /// <summary>
        /// Guards the Loaded handler so setup, including the TimerFinished subscription, runs once
        /// per page instance.
        /// </summary>
        bool m_isInitialized = false;

        public PortraitTimer()
        {
            InitializeComponent();
            DataContext = App.ViewModel;

            lastOrientation = Orientation;

            // The four buttons are built once here; SetAppButtons later only adds them to or
            // removes them from ApplicationBar.Buttons.
            ApplicationBar.IsVisible = true;
            m_pauseButton = new ApplicationBarIconButton();
            m_pauseButton.Text = Localization.Tea.Pause;
            m_pauseButton.IconUri = new Uri("/Images/appbar.transport.pause.rest.png", UriKind.Relative);
            m_pauseButton.Click += PauseButton_Click;

            m_startButton = new ApplicationBarIconButton();
            m_startButton.Text = Localization.Tea.Start;
            m_startButton.IconUri = new Uri("/Images/appbar.transport.play.rest.png", UriKind.Relative);
            m_startButton.Click += StartButton_Click;

            m_resetButton = new ApplicationBarIconButton();
            m_resetButton.Text = Localization.Tea.Reset;
            m_resetButton.IconUri = new Uri("/Images/appbar.timer.reset.png", UriKind.Relative);
            m_resetButton.Click += ResetButton_Click;

            m_pickDurationButton = new ApplicationBarIconButton();
            m_pickDurationButton.Text = Localization.Tea.SetTime;
            m_pickDurationButton.IconUri = new Uri("/Images/appbar.timer.png", UriKind.Relative);
            m_pickDurationButton.Click += PickDurationButton_Click;

        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Calls to OnNavigatedTo also call PhoneApplicationPage_Loaded
            // So we need to check if we have navigated to this page
            
            if (m_isInitialized)
                return;

            m_isDefaultTimer = false;
            CountDownTimer.TimerFinished += new EventHandler(CountDownTimer_TimerFinished);

            // A registered alarm means a countdown was running, and its BeginTime gives the
            // remaining time. For example, an alarm due three minutes from now resumes the timer
            // at about 3:00.
            ScheduledAction sa = ScheduledActionService.Find(m_uniqueTeaTimerAlarmID);
            if (sa != null)
            {
                TimeSpan newDur = sa.BeginTime - DateTime.Now;
                
                if (newDur > new TimeSpan(0))
                {
                    if (NavigationContext.QueryString["tea"] == "default")
                    {
                        m_isDefaultTimer = true;
                    }

                    newDur = sa.BeginTime - DateTime.Now;
                    CountDownTimer.CountDownDuration = newDur;
                    CountDownTimer.IsCountDownActive = true;
                    // A resumed countdown is already active, so only Pause is offered.
                    SetAppButtons(true, false, false);
                    m_originalDuration = App.ViewModel.DefaultBrewingDuration;
                    m_isInitialized = true;
                    return;
                } else
                {
                    // An alarm whose time has already passed is removed, and setup falls through
                    // to a fresh start.
                    ScheduledActionService.Remove(m_uniqueTeaTimerAlarmID);
                }
            }

            // If the query names an ID that no item in TeaCollection matches, the countdown
            // receives TimeSpan.MinValue.
            TimeSpan newDuration = TimeSpan.MinValue;
            if (NavigationContext.QueryString["tea"] == "default")
            {
                newDuration = App.ViewModel.DefaultBrewingDuration;
                m_isDefaultTimer = true;
            }
            else
            {
                string id = NavigationContext.QueryString["tea"];
                foreach (TeaItemViewModel teaItem in App.ViewModel.TeaCollection)
                {
                    if (teaItem.ID.ToString() == id)
                    {
                        newDuration = teaItem.BrewingDuration;
                        break;
                    }
                }
            }

            CountDownTimer.CountDownDuration = newDuration;
            m_originalDuration = newDuration;

            // A fresh timer waits for the user, so Start and Set time are shown and Pause and
            // Reset are not.
            SetAppButtons(false, true, false);

            m_isInitialized = true;
        }

        private void CountDownTimer_TimerFinished(object sender, EventArgs e)
        {
            // When the countdown ends, Reset is offered beside Start and Set time.
            SetAppButtons(false, true, true);
        }

        private void SetAppButtons(bool pause, bool start, bool reset)
        {
            // The bar is cleared and refilled in a fixed order (Pause, Start, Set time, Reset), so
            // each call fully replaces it; start always brings the picker button along.
            ApplicationBar.Buttons.Clear();
            if (pause)
            {
                ApplicationBar.Buttons.Add(m_pauseButton);
            }
            if (start)
            {
                ApplicationBar.Buttons.Add(m_startButton);
                ApplicationBar.Buttons.Add(m_pickDurationButton);
            }
            if (reset)
            {
                ApplicationBar.Buttons.Add(m_resetButton);
            }

        }

        /// <summary>
        /// Portrait orientations and None show the title and app bar, with TileLenth 173 and
        /// TimerFontSize 54; landscape hides both and uses 200 and 62.
        /// </summary>
        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {

            // Hide TitlePanel in landscape
            if (e.Orientation == PageOrientation.Portrait ||
               e.Orientation == PageOrientation.PortraitUp ||
               e.Orientation == PageOrientation.PortraitDown ||
               e.Orientation == PageOrientation.None)
            {
                TitlePanel.Visibility = Visibility.Visible;
                ApplicationBar.IsVisible = true;
                CountDownTimer.TileLenth = 173;
                CountDownTimer.TimerFontSize = 54;
            }
            else
            {
                TitlePanel.Visibility = Visibility.Collapsed;
                ApplicationBar.IsVisible = false;
                CountDownTimer.TileLenth = 200;
                CountDownTimer.TimerFontSize = 62;
            }

            // The mode depends on the previous orientation. For example, LandscapeLeft reached
            // from LandscapeRight turns 180 degrees counterclockwise, but reached from portrait it
            // turns 90 degrees clockwise. PortraitDown matches no case and leaves Mode unset.
            RotateTransition rt = new RotateTransition();
            switch (e.Orientation)
            {
                case PageOrientation.Landscape:
                case PageOrientation.LandscapeRight:
                    if (lastOrientation == PageOrientation.PortraitUp)
                    {
                        rt.Mode = RotateTransitionMode.In90Counterclockwise;
                    }
                    else
                    {
                        rt.Mode = RotateTransitionMode.In180Clockwise;
                    }
                    break;
                case PageOrientation.LandscapeLeft:
                    if (lastOrientation == PageOrientation.LandscapeRight)
                    {
                        rt.Mode = RotateTransitionMode.In180Counterclockwise;
                    }
                    else
                    {
                        rt.Mode = RotateTransitionMode.In90Clockwise;
                    }
                    break;
                case PageOrientation.PortraitUp:
                case PageOrientation.Portrait:
                    if (lastOrientation == PageOrientation.LandscapeLeft)
                    {
                        rt.Mode = RotateTransitionMode.In90Counterclockwise;
                    }
                    else
                    {
                        rt.Mode = RotateTransitionMode.In90Clockwise;
                    }
                    break;
            }

            // The transition runs on the page the root frame is currently showing.
            PhoneApplicationPage currentPage = (PhoneApplicationPage)((ContentControl)Application.Current.RootVisual).Content;

            ITransition transition = rt.GetTransition(currentPage);
            transition.Completed += delegate
            {
                transition.Stop();
            };
            transition.Begin();

            lastOrientation = e.Orientation;
        }

        private void TapAndHold(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
        }

        /// <summary>
        /// Pausing removes the alarm so it cannot fire while the countdown is halted; Start later
        /// schedules a new one from the remaining time.
        /// </summary>
        private void PauseButton_Click(object sender, EventArgs e)
        {
            CountDownTimer.StopTimer();
            SetAppButtons(false, true, true);
            RemoveAlarm();
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            CountDownTimer.StartTimer();
            SetAppButtons(true, false, false);
            SetAlarm();
        }

        /// <summary>
        /// Any earlier alarm is removed first, because ScheduledActionService.Add rejects a name
        /// that is already registered. BeginTime is now plus the remaining time; for example, 2:30
        /// left at 10:00:00 gives 10:02:30.
        /// </summary>
        public void SetAlarm()
        {
            RemoveAlarm();
            Alarm alarm = new Alarm(m_uniqueTeaTimerAlarmID);
            alarm.Content = Localization.Tea.AlarmText;
            alarm.BeginTime = DateTime.Now.Add(CountDownTimer.RemainingTime);
            alarm.Sound = new Uri("/Sounds/winePing.mp3", UriKind.Relative);

            ScheduledActionService.Add(alarm);
        }

        private void RemoveAlarm()
        {
            // Find returns null when no action has this name, so Remove is called only for an
            // existing alarm.
            ScheduledAction sa = ScheduledActionService.Find(m_uniqueTeaTimerAlarmID);
            if (sa != null)
            {
                ScheduledActionService.Remove(m_uniqueTeaTimerAlarmID);
            }
        }

        /// <summary>
        /// Reset appears on the bar only when the timer is paused or finished.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            CountDownTimer.ResetCountDownDuration();
            SetAppButtons(false, true, false);
        }

        private void PickDurationButton_Click(object sender, EventArgs e)
        {
            DurationPicker.DialogTitle = Localization.Tea.TimeSpanPicker_Header;
            // Picks are capped at 59:59, and the picker opens at the last chosen duration.
            DurationPicker.Max = new TimeSpan(0, 59, 59);
            DurationPicker.Value = m_originalDuration;
            // Unsubscribing before subscribing keeps exactly one handler attached, however often
            // the picker is opened.
            DurationPicker.ValueChanged -= DurationPicker_ValueChanged;
            DurationPicker.ValueChanged += new EventHandler<Coding4Fun.Phone.Controls.Toolkit.ValueChangedEventArgs<TimeSpan>>(DurationPicker_ValueChanged);
            DurationPicker.OpenPicker();
        }

        private void DurationPicker_ValueChanged(object sender, Coding4Fun.Phone.Controls.Toolkit.ValueChangedEventArgs<TimeSpan> e)
        {
            // The picked value becomes both the countdown duration and m_originalDuration; for the
            // default timer, it is also stored as the default through the view model.
            CountDownTimer.CountDownDuration = DurationPicker.Value.Value;
            CountDownTimer.ResetCountDownDuration();
            m_originalDuration = DurationPicker.Value.Value;

            if (m_isDefaultTimer)
            {
                App.ViewModel.UpdateDefaultDuration(DurationPicker.Value.Value);
            }
        }

    }
}
