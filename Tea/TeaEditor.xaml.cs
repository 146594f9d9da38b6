/*
 * Lets the user create or edit a tea. The Loaded handler reads the "edit" query parameter: "new"
 * builds an empty TeaEditorViewModel, and an integer builds one for that id. A missing, blank or
 * non-numeric value navigates back instead. The view model becomes the DataContext, and the save
 * button added in the constructor stays on the page unless Save returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Tea.ViewModels;
using Microsoft.Phone.Shell;

namespace Tea
{
    public partial class TeaEditor : PhoneApplicationPage
    {
        private TeaEditorViewModel m_viewModel;

        private ApplicationBarIconButton m_saveButton;
        /// <summary>
        /// Loaded can fire again when the page is shown anew; this flag keeps the existing view
        /// model instead of replacing the bound instance.
        /// </summary>
        private bool m_isInitialized;

        public TeaEditor()
        {
            // Set before InitializeComponent so XAML bindings format values with the current
            // culture rather than the default language.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.ToString());
            InitializeComponent();

            m_saveButton = new ApplicationBarIconButton();
            m_saveButton.Text = Tea.Localization.Tea.Save;
            m_saveButton.IconUri = new Uri("/Images/appbar.save.rest.png", UriKind.Relative);
            m_saveButton.Click += new EventHandler(SaveButton_Click);
            this.ApplicationBar.Buttons.Add(m_saveButton);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (m_viewModel.Save())
            {
                this.NavigationService.GoBack();
            }

        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_isInitialized)
            {
                return;
            }

            if (!this.NavigationContext.QueryString.ContainsKey("edit"))
            {
                //no query is set, so navigate back
                NavigationService.GoBack();
                return;
            }
            String editParameter = this.NavigationContext.QueryString["edit"];
            
            if(String.IsNullOrWhiteSpace(editParameter))
            {
                NavigationService.GoBack();
                return;
            }

            if(editParameter == "new")
            {
                m_viewModel = new TeaEditorViewModel();
            }
            else
            {
                int tid = -1;
                // For example "edit=12" yields tid 12, while "edit=abc" fails parsing and returns
                // to the previous page.
                bool result = Int32.TryParse(editParameter, out tid);
                if (!result)
                {
                    NavigationService.GoBack();
                    return;
                }
                m_viewModel = new TeaEditorViewModel(tid);        
            }

            this.DataContext = m_viewModel;
            m_isInitialized = true;
        }

        #region Input
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Pushes the text into the bound property on every keystroke, because a TextBox
            // binding otherwise updates only on focus loss, so Save could miss the last edit.
            System.Windows.Data.BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);
            expression.UpdateSource();

        }

        private void TextBox_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
        }

        #endregion

    }
}
