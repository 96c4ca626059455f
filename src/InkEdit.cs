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
			// Unlike the other styles, the name ends in ".EDIT" with no trailing dot, so keywords
			// added later are joined straight onto "EDIT".
			m_Name = given_Name + ".INKEDIT.EDIT";
		}
	}
}
