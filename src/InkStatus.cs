/*
 * Defines three ink states; declaration order fixes values 0, 1, 2.
 */
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	public enum InkStatus
	{
		/// <summary>
		/// Zero, so Idle is the default of unset fields.
		/// </summary>
		Idle,
		CollectingInk,
		RecognizingInk
	}
}
