using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides an interface for manipulating the Alignment property.
	/// </summary>
	public class AlignmentProperty : Int32Property
	{
		/// <summary>
		/// The value is carried as an int and cast to and from Alignment.
		/// </summary>
		internal AlignmentProperty( IDataWindowBase IDW,  SemanticFunctions SF, string objectName, string property) : base(IDW, SF, objectName, property)
		{
		}

		/// <summary>
		/// Gets or sets current alignment value.
		/// </summary>
		public Alignment Value
		{
			get
			{
				// The cast is not checked, so an unlisted number passes through as an unnamed
				// Alignment value.
				return (Alignment)base.Value;
			}
			set
			{
				base.Value = (int)value;
			}
		}

		/// <summary>
		/// Gets the alignment value in the specified row.
		/// </summary>
		/// <param name="rowNumber">Row number</param>
		/// <returns>Alignment value</returns>
		public Alignment ValueInRow( int rowNumber )
		{
			int returnValue = base.ValueInRow( rowNumber );
			return (Alignment)returnValue;
		}
	}
}
