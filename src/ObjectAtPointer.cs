namespace Sybase.DataWindow
{
	/// <summary>
	/// ObjectAtPointer is returned from <see cref="DataWindowControl.ObjectAtPointer"/>.
	/// </summary>
	public struct ObjectAtPointer
	{
		//
		// Private fields of the struct.
		//
		private readonly GraphicObject m_Gob;
		private readonly DataWindowBand m_Band;
		private readonly int m_Row;

		//
		// Property - Gob.
		//
		/// <summary>
		/// Represents the GraphicObject located at the x, y coordinate.
		/// </summary>
		public GraphicObject Gob
		{
			get
			{
				return m_Gob;
			}
		}

		//
		// Property - Band.
		//
		/// <summary>
		/// Represents the DataWindow band that the x, y coordinate is in.
		/// </summary>
		public DataWindowBand Band
		{
			get
			{
				return m_Band;
			}
		}

		//
		// Property - Row.
		//
		/// <summary>
		/// Represents the row number below the x, y coordinate if in a detail band.
		/// </summary>
		public int RowNumber
		{
			get
			{
				return m_Row;
			}
		}

		//
		// Constructors.
		//
		/// <summary>
		/// Initializes a new instance of <see cref="ObjectAtPointer"/>.
		/// </summary>
		/// <param name="G">The GraphicObject in the position.</param>
		public ObjectAtPointer(GraphicObject G)
		{
			// Row 0 and BandType.None with level 0 mark a hit that has no band or row information.
			m_Gob = G;
			m_Row = 0;
			m_Band = new DataWindowBand(BandType.None, 0, 0);
		}

		//
		// Constructor.
		//
		/// <summary>
		/// Initializes a new instance of <see cref="ObjectAtPointer"/>.
		/// </summary>
		/// <param name="G">The GraphicObject.</param>
		/// <param name="B">The DataWindow band the object is in.</param>
		/// <param name="R">The row the object is in.</param>
		public ObjectAtPointer(GraphicObject G, DataWindowBand B, int R)
		{
			// The band and row are stored as given. R is not checked against B.RowNumber.
			m_Gob = G;
			m_Row = R;
			m_Band = B;
		}

		/// <summary>
		/// Provides the string representation of the object.
		/// </summary>
		/// <returns>The string representation</returns>
		public override string/*!*/ ToString()
		{
			// This begins with the full type name, then Gob, the band text (which starts with its
			// own type name) and the row. There is no comma before "RowNumber=", so the output
			// looks like "...Level=0}RowNumber=3}". If Gob is a reference type and null,
			// Gob.ToString() throws.
			System.Text.StringBuilder s = new System.Text.StringBuilder(base.ToString());
			s.Append("{");
			s.Append(Gob.ToString());
			s.Append(",");
			s.Append(m_Band.ToString());
			s.Append("RowNumber=" + RowNumber.ToString());
			s.Append("}");
			return s.ToString();
		}
	}
}
