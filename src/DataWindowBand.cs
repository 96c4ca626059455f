using System;

namespace Sybase.DataWindow
{
	/// <summary>
	/// The DataWindowBand class is returned from <see cref="DataWindowControl.ObjectAtPointer"/>.
	/// </summary>
	public struct DataWindowBand
	{
		//
		// Private fields of the struct.
		//
		private readonly BandType m_Band;
		private readonly int m_Level;
		private readonly int m_RowNumber;

		//
		// Constructor.
		//
		internal DataWindowBand(BandType T, int L, int R)
		{
			// The values are stored without range checks. ObjectAtPointer(G) passes BandType.None,
			// 0, 0 to mean "no band".
			m_Band = T;
			m_Level = L;
			m_RowNumber = R;
		}

		/// <summary>
		/// The type of the band.
		/// </summary>
		public BandType Type
		{
			get
			{
				return m_Band;
			}
		}

		/// <summary>
		/// Returns the one based group number if you are in a band.
		/// </summary>
		public int Level
		{
			get
			{
				return m_Level;
			}
		}
        
		/// <summary>
		/// Returns the row number.
		/// </summary>
		internal int RowNumber
		{
			get
			{
				return m_RowNumber;
			}
		}

		/// <summary>
		/// Provides the string representation of the object.
		/// </summary>
		/// <returns>The string representation</returns>
		public override string/*!*/ ToString()
		{
			// The text starts with base.ToString(), which for a struct is the type's full name,
			// e.g. "Sybase.DataWindow.DataWindowBand{Type=None,Level=0}". RowNumber is left out of
			// it.
			System.Text.StringBuilder s = new System.Text.StringBuilder(base.ToString());
			s.Append("{Type="); 
			s.Append(m_Band.ToString());
			s.Append(",");			
			s.Append("Level="); 			
			s.Append(m_Level.ToString());
			s.Append("}");
			return s.ToString();
		}
	}
}
