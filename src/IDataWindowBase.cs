namespace Sybase.DataWindow
{
	/// <summary>
	/// What a DataStore, a DataWindowChild and a DataWindowControl share, as the library's
	/// services call them.
	/// </summary>
	public interface IDataWindowBase
	{
		/// <summary>The number of rows in the primary buffer.</summary>
		int RowCount { get; }

		/// <summary>The number of rows in the filter buffer.</summary>
		int FilteredCount { get; }

		/// <summary>The number of rows in the delete buffer.</summary>
		int DeletedCount { get; }

		/// <summary>The style of the DataWindow object.</summary>
		DataWindowStyle Style { get; }

		/// <summary>Inserts a row before the given row (0 appends).</summary>
		int InsertRow(int row);

		/// <summary>Clears all rows.</summary>
		void Reset();

		/// <summary>Gets an object of the DataWindow object by its name.</summary>
		GraphicObject GetObjectByName(string name);
	}
}
