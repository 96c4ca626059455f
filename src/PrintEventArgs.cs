/*
 * Abstract base for print-related event arguments, holding a page count for subclasses.
 */
namespace Sybase.DataWindow
{
    using System;

    public abstract class PrintEventArgs : EventArgs
    {
        // Fields
        protected readonly int m_Pages;

        // Constructors
        protected PrintEventArgs(int Pages)
        {
            this.m_Pages = Pages;
        }
    }
}
