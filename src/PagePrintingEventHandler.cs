/*
 * Declares the public delegate signature for handlers taking PagePrintingEventArgs.
 */
namespace Sybase.DataWindow
{
    public delegate void PagePrintingEventHandler(object sender, PagePrintingEventArgs e);
}
