/*
 * Byte constants for Win32 alpha blending: source-over operation and per-pixel source alpha.
 */
namespace Sybase.DataWindow.Win32
{
    internal enum AlphaFlags : byte
    {
        AC_SRC_OVER = 0x00,
        AC_SRC_ALPHA = 0x01
    }    
}
