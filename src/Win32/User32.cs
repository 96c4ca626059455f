namespace Sybase.DataWindow.Win32
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The user32.dll calls the designer makes to hand a running painter its object.
	/// </summary>
	internal class User32
	{
		[DllImport("user32.dll")]
		public static extern bool BringWindowToTop(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
	}

	/// <summary>
	/// The data block of a WM_COPYDATA message.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct COPYDATASTRUCT
	{
		public nint dwData;
		public int cbData;
		public IntPtr lpData;
	}
}
