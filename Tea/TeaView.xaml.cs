/*
 * Shows one tea's details page and its app bar actions: edit, pick or take a photo, delete the
 * tea, and remove its image. The page's Loaded handler resolves the "show" query value to a tea ID
 * in m_teaID, either the gold or silver favourite from App.ViewModel or a number, and only then
 * builds the TeaDetailsViewModel; the action handlers all work from m_teaID. Image changes write
 * or delete a file named teaImage_{ID}.jpg through ImageStorageHelper, then update both this
 * page's view model and the matching entry in App.ViewModel.TeaCollection, so the list pages
 * reflect the change.
 */
namespace Tea
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    using System.IO;

    using Microsoft.Phone.Tasks;
    using Tea.ViewModels;
    using System.Windows.Media.Imaging;
    using Tea.Services;
    using System.Threading;
    public partial class TeaView : PhoneApplicationPage
    {
        /// <summary>
        /// Context of the thread that built the page, captured so the photo chooser's result is
        /// handled on that thread.
        /// </summary>
        private SynchronizationContext m_synchronizer;
        private ApplicationBarIconButton m_cameraButton;
        private ApplicationBarIconButton m_deleteTeaButton;
        private ApplicationBarIconButton m_editButton;
        private ApplicationBarMenuItem m_deleteImageMenuItem;
        /// <summary>
        /// A new chooser replaces this on each camera tap, each with its own Completed
        /// subscription.
        /// </summary>
        private PhotoChooserTask selectphoto;
        public TeaView()
        {
            // Set before InitializeComponent so bindings created from the markup format values
            // with the phone's current culture.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.ToString());  
            InitializeComponent();
            m_synchronizer = SynchronizationContext.Current;
            m_editButton = new ApplicationBarIconButton();
            m_editButton.Text = Localization.Tea.Details_Edit;
            m_editButton.IconUri = new Uri("/Images/appbar.edit.png", UriKind.Relative);
            m_editButton.Click += EditButton_Click;
            this.ApplicationBar.Buttons.Add(m_editButton);
            m_cameraButton = new ApplicationBarIconButton();
            m_cameraButton.Text = Localization.Tea.Details_Image;
            m_cameraButton.IconUri = new Uri("/Images/appbar.camera.png", UriKind.Relative);
            m_cameraButton.Click += CameraButton_Click;
            this.ApplicationBar.Buttons.Add(m_cameraButton);

            m_deleteTeaButton = new ApplicationBarIconButton();
            m_deleteTeaButton.Text = Localization.Tea.Details_DeleteTea;
            m_deleteTeaButton.IconUri = new Uri("/Images/appbar.delete.png", UriKind.Relative);
            m_deleteTeaButton.Click += DeleteTeaButton_Click;
            this.ApplicationBar.Buttons.Add(m_deleteTeaButton);




            m_deleteImageMenuItem = new ApplicationBarMenuItem();
            m_deleteImageMenuItem.Text = Localization.Tea.Details_RemoveImage;
            m_deleteImageMenuItem.Click += DeleteImageMenuItem_Click;
            ApplicationBar.MenuItems.Add(m_deleteImageMenuItem);
        }

        private void DeleteTeaButton_Click(object sender, EventArgs e)
        {
            // Only OK is consent; Cancel, or a box closed without a choice, keeps the tea.
            if (System.Windows.MessageBox.Show("Really Delete?", "Delete Tea", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                return;
            // Deletes the stored image file and clears the collection entry's Image before the
            // record goes; null sender and args are fine because that handler reads neither.
            DeleteImageMenuItem_Click(null, null);
            App.DataService.DeleteTea(m_teaID);
            // The match is found first and removed after the loop, as removing inside the foreach
            // would change the collection being enumerated; a tea not in the collection is simply
            // skipped.
            TeaItemViewModel viewModel = null;
            foreach (TeaItemViewModel tea in App.ViewModel.TeaCollection)
            {
                if (m_teaID == tea.ID)
                {
                    viewModel = tea;
                    break;
                }
            }

            if (viewModel != null)
            {
                App.ViewModel.TeaCollection.Remove(viewModel);
            }
            // Clears the gold or silver slot if it held this tea, so the main page stops offering
            // it, before returning to the previous page.
            App.ViewModel.RemoveFromGoldOrSilver(m_teaID);
            this.NavigationService.GoBack();
        }

        private void DeleteImageMenuItem_Click(object sender, EventArgs e)
        {
            // Same name pattern the photo handler saves under, so the two must stay in step; e.g.
            // tea 7 uses teaImage_7.jpg.
            string fileName = "teaImage_" + m_teaID + ".jpg";
            Services.ImageStorageHelper.DeleteImageIfAvailable(fileName);
            var vm = this.DataContext as TeaDetailsViewModel;
            if (vm != null)
            {
                // Shows the placeholder, which MainViewModel's constructor writes to storage if it
                // is absent.
                vm.Image = Services.ImageStorageHelper.ReadImage("placeholder.jpg");
            }
            foreach (TeaItemViewModel tea in App.ViewModel.TeaCollection)
            {
                if (m_teaID == tea.ID)
                {
                    // An empty string marks the list entry as having no image of its own.
                    tea.Image = string.Empty;
                    break;
                }
            }
        }

        private void InitializeViewModel()
        {
            // Built only from the Loaded handler, once m_teaID holds a resolved ID.
            TeaDetailsViewModel vm = new TeaDetailsViewModel(m_teaID);          
            this.DataContext = vm;
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            // TeaEditor reads edit=ID here; the main page passes edit=new for a new tea.
            this.NavigationService.Navigate(new Uri("/TeaEditor.xaml?edit=" + m_teaID, UriKind.Relative));  
        }
        private void CameraButton_Click(object sender, EventArgs e)
        {           
            selectphoto = new Microsoft.Phone.Tasks.PhotoChooserTask();
            selectphoto.ShowCamera = true;
            // The chooser crops the chosen or taken photo to 128 by 128 pixels.
            selectphoto.PixelHeight = 128;
            selectphoto.PixelWidth = 128;
            selectphoto.Completed +=new EventHandler<PhotoResult>(selectphoto_Completed);
            selectphoto.Show();
        }

        void selectphoto_Completed(object sender, Microsoft.Phone.Tasks.PhotoResult e)            
        {
            // Cancel or failure leaves the current image untouched.
            if (e.TaskResult == TaskResult.OK)
            {
                
                // The chosen photo stream travels as Post's state and is cast back to Stream
                // inside; the work runs on the captured page context.
                m_synchronizer.Post((photo) =>
                    {
                        string fileName = "teaImage_" + m_teaID + ".jpg";
                        ImageStorageHelper.SaveToIsolatedStorage((Stream)photo, fileName);    
                        // The saved copy is shown through the view model, as the chooser's own
                        // file path is not a URI the page can load.
                        var vm = this.DataContext as TeaDetailsViewModel;
                        if (vm != null)
                        {
                            vm.Image = ImageStorageHelper.ReadImage(fileName);
                        }
                        foreach (TeaItemViewModel tea in App.ViewModel.TeaCollection)
                        {
                            if (tea.ID == m_teaID)
                            {
                                // Setting empty and then the file name gives two changes even when
                                // the name is unchanged, so the entry's Image changes again after
                                // a new photo is saved under the same name.
                                tea.Image = string.Empty;
                                tea.Image = "teaImage_" + m_teaID + ".jpg";
                               
                                break;
                            }
                        }
                    }
                , e.ChosenPhoto);
                
                
                           
            }            
        }
        /// <summary>
        /// -1 means no tea resolved; it is set only in the Loaded handler, so any action before
        /// that uses -1.
        /// </summary>
        int m_teaID = -1;
        /// <summary>
        /// Any query it can't resolve sends the user back instead of showing the page. Examples:
        /// show=gold with a gold tea of ID 4 sets m_teaID to 4; show=12 sets 12; show=abc fails
        /// parsing and goes back.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!NavigationContext.QueryString.ContainsKey("show"))
            {
                this.NavigationService.GoBack();
                return;
            }

            string fromOptionString = NavigationContext.QueryString["show"];
            if (string.IsNullOrWhiteSpace(fromOptionString))
            {
                this.NavigationService.GoBack();
                return;
            }
            if (fromOptionString == "gold")
            {
                if (App.ViewModel.IsGoldTeaAvailable)
                {
                    m_teaID = App.ViewModel.GoldTeaID;
                }
                else
                {
                    // With no favourite set there is nothing to show.
                    this.NavigationService.GoBack();
                    return;
                }

            }
            else if (fromOptionString == "silver")
            {
                if (App.ViewModel.IsSilverTeaAvailable)
                {

                    m_teaID = App.ViewModel.SilverTeaID;
                }
                else
                {
                    this.NavigationService.GoBack();
                    return;
                }
            }
            else
            {
               
                int id = -1;
                bool success = int.TryParse(fromOptionString, out id);
                if (!success)
                {
                    this.NavigationService.GoBack();
                    return;
                }
                m_teaID = id;

            }
            // Catches show=-1 as well as a favourite whose ID is -1.
            if (m_teaID == -1)
            {
                this.NavigationService.GoBack();
                return;
            }

            this.InitializeViewModel();
        }

        private void PrepareNow_Click(object sender, RoutedEventArgs e)
        {
            // PortraitTimer reads tea=ID here; the main page's default timer passes tea=default
            // instead.
            this.NavigationService.Navigate(new Uri("/PortraitTimer.xaml?tea=" + m_teaID.ToString(), UriKind.Relative));
        }

        
    }
}
