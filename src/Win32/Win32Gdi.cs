/*
 * Exposes the GDI32 DeleteObject function for freeing a GDI object handle.
 */
namespace  Sybase.DataWindow.Win32
{
	using System;
	using System.Runtime.InteropServices;
	internal class Win32Gdi
	{
		[DllImport("Gdi32.dll",CharSet=CharSet.Auto,SetLastError=false)]
		public static extern bool DeleteObject(IntPtr hObject);
	}
}
