/*
 * Declares internal delegate types for item value changes and callbacks receiving an
 * IDataWindowBase.
 */
namespace Sybase.DataWindow
{
    internal delegate void ItemValueChangedEventHandler(object sender, ItemValueChangedEventArgs e);
    internal delegate void LoopDataWindowCallBackHandler( IDataWindowBase DataWindow );
}
