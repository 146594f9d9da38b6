/*
 * Backs a two-column looping picker, such as a number with a unit, for data binding. The
 * constructor copies the caller's items into two looping data sources, records the starting
 * selections, and subscribes to each source's SelectionChanged. Scrolling a column then updates
 * the matching selected-item property, which raises PropertyChanged. Title and headline stay null
 * until a caller sets them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.ComponentModel;
using Tea.Infrastructure;

namespace Tea.ViewModels
{
    /// <summary>
    /// Every setter raises PropertyChanged only when the new value differs from the stored one, so
    /// assigning the same value again notifies nobody.
    /// </summary>
    public class TeaPickerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The title for this viewmodel
        /// </summary>
        private string m_titleText;

        /// <summary>
        /// The headline for this viewmodel
        /// </summary>
        private string m_headlineText;

        /// <summary>
        /// Contains all items for the primary item
        /// </summary>
        private ListLoopingDataSource<string> m_primaryDataSource;

        /// <summary>
        /// The selected value in the primary data source
        /// </summary>
        private string m_primaryPickerSelectedItem;

        /// <summary>
        /// Contains all items for the secondary item
        /// </summary>
        private ListLoopingDataSource<string> m_secondaryDataSource;

        /// <summary>
        /// The selected value in the secondary data source
        /// </summary>
        private string m_secondaryPickerSelecteditem;

        /// <summary>
        /// Constructor. Accepts several strings to initialize this viewmodel.
        /// </summary>
        /// <param name="primaryItems">The primary items, e.g.: 0, 1, 2, 3</param>
        /// <param name="secondaryItems">The secondary items, e.g.: days, months, years...</param>
        /// <param name="primarySelectedItem">The selected value in the primary list items.</param>
        /// <param name="secondarySelectedItem">The selected value in the secondary list items</param>
        public TeaPickerViewModel(IEnumerable<string> primaryItems, IEnumerable<string> secondaryItems,
            string primarySelectedItem, string secondarySelectedItem)
        {
            // A new List is built from the enumerable, so the sequence is enumerated once here and
            // later changes to the caller's source do not reach the picker.
            List<string> primary = new List<string>(primaryItems);

            PrimaryDataSource = new ListLoopingDataSource<string>
            {
                Items = primary,
                SelectedItem = primarySelectedItem
            };

            // Set on the field, before the handler is attached below, so the starting value is
            // recorded even though the source's own selection assignment cannot reach
            // PrimaryDataSource_SelectionChanged.
            m_primaryPickerSelectedItem = primarySelectedItem;

            // Subscribed only now, after SelectedItem was assigned in the initializer, so building
            // the source does not feed back into this view model.
            PrimaryDataSource.SelectionChanged += 
                new EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(PrimaryDataSource_SelectionChanged);

            List<string> secondary = new List<string>(secondaryItems);
            SecondaryDataSource = new ListLoopingDataSource<string>
            {
                Items = secondary,
                SelectedItem = secondarySelectedItem
            };

            // Same pattern as the primary column: the initial value is recorded directly, then the
            // handler is attached.
            m_secondaryPickerSelecteditem = secondarySelectedItem;

            SecondaryDataSource.SelectionChanged += 
                new EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(SecondaryDataSource_SelectionChanged);


        }

        void PrimaryDataSource_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Data flows only from source to property; assigning PrimaryPickerSelectedItem
            // elsewhere does not move the picker's selection.
            PrimaryPickerSelectedItem = (string)PrimaryDataSource.SelectedItem;
        }

        void SecondaryDataSource_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The cast assumes SelectedItem holds one of the strings supplied in the constructor.
            SecondaryPickerSelectedItem = (string)SecondaryDataSource.SelectedItem;
        }

        public string TitleText 
        {
            get
            {
                return m_titleText;
            }
            set
            {
                if (m_titleText != value)
                {
                    m_titleText = value;
                    RaisePropertyChanged("TitleText");
                }
            }
        }

        /// <summary>
        /// The property and notification name is spelled HeadLineText, so bindings must use that
        /// exact casing.
        /// </summary>
        public string HeadLineText
        {
            get
            {
                return m_headlineText;
            }
            set
            {
                if (m_headlineText != value)
                {
                    m_headlineText = value;
                    RaisePropertyChanged("HeadLineText");
                }
            }
        }

        /// <summary>
        /// Handlers were attached to the instance made in the constructor; a source assigned here
        /// later raises PropertyChanged but is not wired to update PrimaryPickerSelectedItem.
        /// </summary>
        public ListLoopingDataSource<string> PrimaryDataSource
        {
            get
            {
                return m_primaryDataSource;
            }
            set
            {
                if (m_primaryDataSource != value)
                {
                    m_primaryDataSource = value;
                    RaisePropertyChanged("PrimaryDataSource");
                }
            }
        }

        public string PrimaryPickerSelectedItem
        {
            get
            {
                return m_primaryPickerSelectedItem;
            }
            set
            {
                if (m_primaryPickerSelectedItem != value)
                {
                    m_primaryPickerSelectedItem = value;
                    RaisePropertyChanged("PrimaryPickerSelectedItem");
                }
            }
        }

        public ListLoopingDataSource<string> SecondaryDataSource
        {
            get
            {
                return m_secondaryDataSource;
            }
            set
            {
                if (m_secondaryDataSource != value)
                {
                    m_secondaryDataSource = value;
                    RaisePropertyChanged("SecondaryDataSource");
                }
            }
        }

        public string SecondaryPickerSelectedItem
        {
            get
            {
                return m_secondaryPickerSelecteditem;
            }
            set
            {
                if (m_secondaryPickerSelecteditem != value)
                {
                    m_secondaryPickerSelecteditem = value;
                    RaisePropertyChanged("SecondaryPickerSelectedItem");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(string propertyName)
        {
            // take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is this view model, and the name passed must match the property's own
                // name exactly for bindings to refresh.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
