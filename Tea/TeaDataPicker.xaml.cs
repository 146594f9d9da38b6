using System.Windows;
using Microsoft.Phone.Controls;
using Tea.ViewModels;

namespace Tea
{
    /// <summary>
    /// The page that TeaDataPickerHelper opens: two looping lists, and Done or Cancel to go back.
    /// </summary>
    public partial class TeaDataPicker : PhoneApplicationPage
    {
        private TeaPickerViewModel m_viewModel;

        public TeaDataPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by Done; stays null when the page is left by Cancel or the back key.
        /// </summary>
        public PickerValueChangedEventArgs Value { get; set; }

        public void SetViewModel(TeaPickerViewModel viewModel)
        {
            m_viewModel = viewModel;
            DataContext = viewModel;
        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            Value = new PickerValueChangedEventArgs();
            Value.PrimaryValue = m_viewModel.PrimaryPickerSelectedItem;
            Value.SecondaryValue = m_viewModel.SecondaryPickerSelectedItem;
            NavigationService.GoBack();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
