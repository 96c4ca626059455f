/*
 * Mirrors the four-byte Win32 BLENDFUNCTION structure for interop.
 */
using System.Runtime.InteropServices;

namespace Sybase.DataWindow.Win32 
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the bytes in declared order without padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct BLENDFUNCTION
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    } 
}
