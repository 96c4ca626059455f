using System.Windows.Forms;

namespace Sybase.DataWindow
{
    /// <summary>
    /// Represents the method that will handle the ItemChanged event.
    /// The ItemChanged event occurs when a change to a value has been processed, typically when the value 
    /// changes and the user moves to a different column or row.
    /// The event allows you to check the new value.
    /// </summary>
    public delegate void ItemChangedEventHandler(object sender, ItemChangedEventArgs e);
    /// <summary>
    /// Represents the method that will handle the ItemError event. 
    /// The ItemError event occurs when the DataWindow has received an invalid value and wants to reject it.
    /// The event allows you to provide an alternative error message and process the value further.
    /// </summary>
    public delegate void ItemErrorEventHandler(object sender, ItemErrorEventArgs e);
    /// <summary>
    /// Represents the method that will handle the ItemFocusChanged event. 
    /// The ItemFocusChanged event occurs when focus changes to a different item
    /// </summary>
    public delegate void ItemFocusChangedEventHandler(object sender, ItemFocusChangedEventArgs e);
    /// <summary>
    /// RowFocusChanged event occurs when the focus has changed to a different row
    /// </summary>
    public delegate void RowFocusChangedEventHandler(object sender, RowFocusChangedEventArgs e);
    /// <summary>
    /// RowFocusChanging event occurs before the DataWindow actually changes the focus
    /// </summary>
    public delegate void RowFocusChangingEventHandler(object sender, RowFocusChangingEventArgs e);
    /// <summary>
    /// RowRetrieved event occurs when the ith row is retrieved
    /// </summary>
    public delegate void RowRetrievedEventHandler(object sender, RowRetrievedEventArgs e);
    /// <summary>
    /// ScrollHorizontal event occurs when the Scrolled event on the horizontal scrollbar occurs
    /// </summary>
    public delegate void ScrollHorizontalEventHandler(object sender, ScrollHorizontalEventArgs e);
    /// <summary>
    /// ScrollVertical event occurs when the Scrolled event on the vertical scrollbar occurs
    /// </summary>
    public delegate void ScrollVerticalEventHandler(object sender, ScrollVerticalEventArgs e);
    /// <summary>
    /// SqlPreview event occurs before the DataWindow actually executes a Select, Insert, Delete, or Update statement, and 
    /// enables you to examine the syntax or capture it
    /// </summary>
    public delegate void SqlPreviewEventHandler(object sender, SqlPreviewEventArgs e);
    /// <summary>
    /// TreeViewCollapsed event occurs when the user clicks the minus symbol in the group, thus closing the group.
    /// </summary>
    public delegate void TreeViewCollapsedEventHandler(object sender, TreeViewCollapsedEventArgs e);
    /// <summary>
    /// TreeViewCollapsing event occurs before the user  clicks the minus symbol in the group, thus closing the group.
    /// </summary>
    public delegate void TreeViewCollapsingEventHandler(object sender, TreeViewCollapsingEventArgs e);
    /// <summary>
    /// TreeViewExpanded event occurs when the user clicks the plus symbol in the group, thus  expanding the group
    /// </summary>
    public delegate void TreeViewExpandedEventHandler(object sender, TreeViewExpandedEventArgs e);
    /// <summary>
    /// TreeViewExpanding event occurs before the user clicks the plus symbol in the group, thus  expanding the group
    /// </summary>
    public delegate void TreeViewExpandingEventHandler(object sender, TreeViewExpandingEventArgs e);
}
