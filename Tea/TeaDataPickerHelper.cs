using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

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
