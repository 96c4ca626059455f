using System;
using System.Text;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents an EditMask in a DataWindow.
	/// </summary>
	/// <remarks>
	/// The EditMask EditStyle lets users enter data in a field 
	/// the correct format by masking incorrect input. You create edit masks similar in functionality to C++ picture controls and specify masks in the EditMask painter.
	/// You can create masks using several methods: automatically, by selecting the mask style (number, time, or date), manually,
	/// from a list of predefined masks, or from a list of your own predefined masks.
	/// <br />
	/// For more information on EditMasks, see the <i>User's Guide</i>.
	/// </remarks>
	public class EditMask : EditStyleBase
	{
		private SpinProperties m_Spin;

		/// <summary>
		/// The base name gets ".EDITMASK." appended before SpinProperties is built, so spin
		/// keywords resolve under the edit mask path.
		/// </summary>
		internal EditMask(string given_Name, IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base(given_Name, given_pDW, given_SF)
		{
			m_Name += ".EDITMASK.";
			m_Spin = new SpinProperties(m_pDW, m_Name, SF);
		}
	
		/// <summary>
		/// Specifies whether the insertion point moves automatically when the user types a character
		/// in the last position of a mask control location. 
		/// </summary>
		public bool AutoSkip
		{
			get
			{
				return GetBoolean("AUTOSKIP");
			}
			set
			{
				SetBoolean("AUTOSKIP=", value);
			}
		}

		/// <summary>
		/// Specifies an edit mask, which it stores in the value specified for the editmask pbselect entry.
		/// </summary>		
		public string Mask
		{
			get
			{			
				return SF.Describe(m_pDW, m_Name + "MASK");
			}
			set
			{
				StringBuilder y = new StringBuilder(m_Name);
				y.Append("MASK=");
				y.Append("\"");
				y.Append(value);
				y.Append("\"");
				string x = SF.Modify(m_pDW, y.ToString());
				// Modify returns a non-empty string on failure. The bad mask is then reported as
				// an ArgumentException instead of being silently ignored.
				if (x != null && x != string.Empty)
				{
					throw new ArgumentException(value + " is an invalid EditMask.");
				}
			}
		}

		/// <summary>
		/// Specifies whether a display or edit control allows edits.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return GetBoolean("READONLY");
			}
			set
			{
				SetBoolean("READONLY=", value);
			}
		}

		/// <summary>
		/// Provides access to the spin properties associated with this EditMask.
		/// </summary>
		public SpinProperties Spin
		{
			get
			{
				return m_Spin;
			}
		}
		
		/// <summary>
		/// Specifies whether the edit control uses the format appearance that the 
		/// FormatCode property specifies if the column's display format is changed.
		/// </summary>
		/// <remarks>
		/// If <i>false</i> the appearance conforms to the EditMask.<br />
		/// If <i>true</i> the appearance conforms to the format code. 
		/// </remarks>
		public bool UseFormat
		{
			get
			{
				return GetBoolean("USEFORMAT");
			}
			set
			{
				SetBoolean("USEFORMAT=", value);
			}
		}
	}
}
