using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides an interface for manipulating the Border Style property.
	/// </summary>
	public class BorderStyleProperty : Int16Property
	{
		/// <summary>
		/// The value is stored as a short, which matches ColumnBorderStyle's underlying type, so
		/// the casts below lose nothing.
		/// </summary>
		internal BorderStyleProperty( IDataWindowBase IDW,  SemanticFunctions SF, string objectName, string property) : base(IDW, SF, objectName, property)
		{
		}

		/// <summary>
		/// Returns the current value of the property
		/// </summary>
		public ColumnBorderStyle Value
		{
			get
			{
				short returnValue = base.Value;
				// The cast is not range-checked. A stored number outside None..Raised (0..6) comes
				// back as an unnamed enum value.
				return (ColumnBorderStyle)returnValue;
			}
			set
			{
				base.Value = (short)value;
			}
		}

		/// <summary>
		/// Returns the value of the property in a specified row
		/// </summary>
		/// <param name="rowNumber">The row number for searching</param>
		/// <returns>border style object</returns>
		public ColumnBorderStyle ValueInRow( int rowNumber )
		{
			short returnValue = base.ValueInRow( rowNumber );
			return (ColumnBorderStyle)returnValue;
		}
	}
}
