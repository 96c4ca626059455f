using System;
using System.Text;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents DDDW edit style
	/// </summary>
	public class DDDW : DDLB
	{
		/// <summary>
		/// The name is rebuilt from given_Name rather than appended to, so the ".DDLB." suffix set
		/// by the base constructor is replaced by ".DDDW.".
		/// </summary>
		internal DDDW(string given_Name, IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base(given_Name, given_pDW, given_SF)
		{
			m_Name = given_Name + ".DDDW.";
		}

		/// <summary>
		/// Specifies whether the drop-down DataWindow is automatically retrieved
		/// when it is first displayed.
		/// </summary>
		public bool AutoRetrieve
		{
			get
			{
				return GetBoolean("AUTORETRIEVE");
			}
			set
			{
				SetBoolean("AUTORETRIEVE=", value);
			}
		}

		/// <summary>
		/// Specifies the column in the drop-down DataWindow that the 
		/// underlying DataWindow object column is set to.
		/// </summary>
		public string DataColumn
		{
			get
			{
				return SF.Describe(m_pDW, m_Name + "DATACOLUMN");
			}
			set
			{
				StringBuilder sb = new StringBuilder(m_Name);
				sb.Append("DATACOLUMN=");
				sb.Append("\"");
				sb.Append(value);
				sb.Append("\"");
				string result = SF.Modify(m_pDW, sb.ToString());
				// A non-empty Modify result means the grid rejected the column name. It is raised
				// as InvalidColumnException naming this property.
				if (result != null && result != string.Empty)
				{
					throw new InvalidColumnException("DataColumn property", value);
				}
			}
		}

		/// <summary>
		/// Specifies the column in the drop-down DataWindow control 
		/// whose values are displayed in the edit control. 
		/// </summary>
		public string DisplayColumn
		{
			get
			{
				return SF.Describe(m_pDW, m_Name + "DISPLAYCOLUMN");
			}
			set
			{
				StringBuilder sb = new StringBuilder(m_Name);
				sb.Append("DISPLAYCOLUMN=");
				sb.Append("\"");
				sb.Append(value);
				sb.Append("\"");
				string result = SF.Modify(m_pDW, sb.ToString());
				if (result != null && result != string.Empty)
				{
					throw new InvalidColumnException("DisplayColumn property", value);
				}
			}
		}

		/// <summary>
		/// Specifies the number of rows to be displayed in the DropDownListBox.
		/// </summary>
		/// <remarks>
		/// When using a drop-down DataWindow, use the Lines property to specify the number
		/// of rows to be displayed when the drop-down DataWindow is displayed.
		/// </remarks>
		public Int16 Lines
		{
			get
			{
				string result = SF.Describe(m_pDW, m_Name + "LINES");
				return Int16.Parse(result);
			}
			set
			{
				SF.Modify(m_pDW, m_Name + "LINES=" + value.ToString());
			}
		}

		/// <summary>
		/// This property is not supported by a DDDW.
		/// </summary>
		public new bool Sorted
		{
			// This hides DDLB.Sorted with a fixed false and no setter. A caller holding the object
			// as DDLB still reaches the base property.
			get
			{
				return false;
			}
		}
	}
}
