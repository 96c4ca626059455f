using System;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents InkEdit editstyle
	/// </summary>
	public class InkEdit : SimpleEdit
	{
		internal InkEdit(string given_Name, IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base(given_Name, given_pDW, given_SF)
		{
			// Like the other styles, the name ends in a dot, so keywords added later follow
			// "EDIT." as "<column>.INKEDIT.EDIT.<attribute>".
			m_Name = given_Name + ".INKEDIT.EDIT.";
		}
	}
}
