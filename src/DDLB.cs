using System;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a drop-down list box editstyle
	/// </summary>
	public class DDLB : ScrollableEdit
	{
		/// <summary>
		/// The name is appended to, so it ends in ".DDLB." after whatever prefix the base
		/// constructor set.
		/// </summary>
		internal DDLB(string given_Name, IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base(given_Name, given_pDW, given_SF)
		{
			m_Name += ".DDLB.";
		}

		/// <summary>
		/// If this property is true, the object is a DropDownListBox with the text box enabled.
		/// </summary>
		public bool AllowEdit
		{
			get
			{
				return GetBoolean("ALLOWEDIT");
			}
			set
			{
				SetBoolean("ALLOWEDIT=", value);
			}
		}

		/// <summary>
		/// This property is not supported for a drop-down list box and will always return false.
		/// </summary>
		public bool AutoVerticalScroll
		{
			get
			{
				// This property is fixed at false and has no setter, so nothing about it is sent
				// to the grid.
				return false;
			}
		}

		/// <summary>
		/// Specifies the maximum number of characters that a user can enter in an edit control
		/// </summary>
		public Int16 TextLimit
		{
			get
			{
				return GetTextLimit();
			}
			set
			{
				SetTextLimit(value);
			}
		}

		/// <summary>
		/// Specifies the width of the drop-down portion of an edit control that 
		/// has the dddw called by the edit control.
		/// </summary>
		private int PercentWidth
		{
			get
			{ 
				string result = SF.Describe(m_pDW, m_Name + "PERCENTWIDTH");
				return int.Parse(result);
			}
			set
			{
				// Only the upper bound is checked. Values of 100 or less, including negatives,
				// pass through to Modify.
				if (value > 100) 
					throw new ArgumentException("Invalid PercentWidth property value");
				
				SF.Modify(m_pDW, m_Name + "PERCENTWIDTH=" + value.ToString());
			}	
		}

		/// <summary>
		/// Specifies whether the contents of a drop-down list box are displayed.
		/// </summary>
		public bool ShowList
		{
			get
			{
				string result = SF.Describe(m_pDW, m_Name + "SHOWLIST");
				return Shared.ParseBooleanFromYesNo(result);
			}
			set
			{
				SF.Modify(m_pDW, m_Name + "SHOWLIST=" + Shared.ParseYesNoFromBoolean(value));
			}
		}

		
		/// <summary>
		/// Specifies whether the down arrow in an edit control that uses the DropDownListBox style 
		/// is displayed as a border or as a separate control.
		/// </summary>
		/// <remarks>
		/// In Windows, a control with ShowRightArrow == <i>true</i> appears with the down arrow in a control
		/// that also looks like the down portion of a spin control.
		/// In other platforms, where such a control does not exist, the border will look like a Windows border.
		/// </remarks>
		public bool ShowRightArrow
		{
			get
			{
				// The right-arrow flag is stored under the USEASBORDER keyword.
				string result = SF.Describe(m_pDW, m_Name + "USEASBORDER");
				return Shared.ParseBooleanFromYesNo(result);
			}
			set
			{
				SF.Modify(m_pDW, m_Name + "USEASBORDER=" + Shared.ParseYesNoFromBoolean(value));
			}
		}

		/// <summary>
		/// Specifies whether the items in a drop-down list box are sorted during display.
		/// </summary>
		public bool Sorted
		{
			get
			{
				string result = SF.Describe(m_pDW, m_Name + "SORTED");
				return Shared.ParseBooleanFromYesNo(result);
			}
			set
			{
				SF.Modify(m_pDW, m_Name + "SORTED=" + Shared.ParseYesNoFromBoolean(value));
			}
		}
	}
}
