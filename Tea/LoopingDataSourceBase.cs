using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Primitives;

/// <summary>
/// Provides a base implementation of ILoopingSelectorDataSource
/// </summary>
public abstract class LoopingDataSourceBase : ILoopingSelectorDataSource
{
    /// <summary>
    /// Changed only through SelectedItem, so every change raises SelectionChanged.
    /// </summary>
    private object _selectedItem;

    /// <summary>
    /// Fires when the SelectedItem property has been changed
    /// </summary>
    public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

    /// <summary>
    /// When overridden in a derived class, returns the next item in the collection, relative to specified item. 
    /// </summary>
    /// <param name="relativeTo">The current item</param>
    /// <returns>The next item in the collection after relativeTo</returns>
    public abstract object GetNext(object relativeTo);

    /// <summary>
    /// When overridden in a derived class, returns the previous item in the collection, relative to specified item.   
    /// </summary>
    /// <param name="relativeTo">The current item</param>
    /// <returns>The previous item in the collection before relativeTo</returns>
    public abstract object GetPrevious(object relativeTo);

    /// <summary>
    /// Gets or sets the selected item
    /// </summary>
    public object SelectedItem
    {
        get { return _selectedItem; }
        set
        {
            // The static Equals accepts null on either side and otherwise uses the item's own
            // Equals. Setting an item equal to the current one, or null over null, raises no
            // event.
            if (!Equals(_selectedItem, value))
            {
                var oldValue = _selectedItem;
                _selectedItem = value;
                // The field is updated before the event, so handlers that read SelectedItem see
                // the new item.
                OnSelectionChanged(oldValue, _selectedItem);
            }
        }
    }

    /// <summary>
    /// Fires whenever SelectedItem has changed
    /// </summary>
    /// <param name="oldSelectedItem">The SelectedItem before the change</param>
    /// <param name="newSelectedItem">The SelectedItem after the change</param>
    protected virtual void OnSelectionChanged(object oldSelectedItem, object newSelectedItem)
    {
        // Copied to a local so a handler unsubscribing between the check and the call cannot leave
        // a null delegate.
        var eh = SelectionChanged;
        if (eh != null)
            eh(this, new SelectionChangedEventArgs(new[] { oldSelectedItem }, new[] { newSelectedItem }));
    }
}
