namespace Sybase.DataWindow
{
	using System;
	using DataWindowInterop;

	/// <summary>
	/// Collection for DataWindow Data by DataBuffer.
	/// </summary>
	public class Data
	{
		#region ----- Class Attributes -----

		private readonly DataBuffer m_DataBuffer;
		private readonly IntPtr m_pDW;
		private readonly IDataWindowBase IDW;
		private readonly Shared SHR;
		private readonly SemanticFunctions SF;

		#endregion Class Attributes

		#region ----- Constructors -----

		/// <summary>
		/// Constructor called from GetItemValue/GetData/SetData.
		/// </summary>
		/// <param name="given_Buffer">Specific read/write buffer of values to be read/written.</param>
		/// <param name="given_IDW">Reference to calling DataWindowControl or DataStore object.</param>
		/// <param name="given_SF">Reference to Semantic function interface.</param>
		/// <param name="given_Shared">Reference to shared (common) data functions.</param>
		internal Data(DataBuffer given_Buffer, IDataWindowBase given_IDW, SemanticFunctions given_SF, Shared given_Shared)
		{
			IDW = given_IDW;
			SF = given_SF;
			SHR = given_Shared;
			m_DataBuffer = given_Buffer;
			// Only these three owner types carry a DataWindow handle; any other owner throws
			// InvalidOperationException.
			if (IDW is DataWindowControl)
				m_pDW = ((DataWindowControl)IDW).pDW;
			else
				if (IDW is DataStore)
				m_pDW = ((DataStore)IDW).pDW;
			else
				if (IDW is DataWindowChild)
					m_pDW = ((DataWindowChild)IDW).pDW;
				else
					throw new System.InvalidOperationException();
		}
		#endregion Class Constructors

		#region ----- Class Public Methods -----

		/// <summary>
		/// All the rows from the requested buffer.
		/// </summary>
		public object[] Rows
		{
			get
			{
				int numRows;
				// Any buffer other than Primary, Filter or Delete yields null rather than an empty
				// array.
				if ((short)m_DataBuffer == (short)DataBuffer.Primary)
					numRows = SF.RowCount(m_pDW);
				else
					if (m_DataBuffer == DataBuffer.Filter)
					numRows = SF.FilteredCount(m_pDW);
				else
					if (m_DataBuffer == DataBuffer.Delete)
					numRows = SF.DeletedCount(m_pDW);
				else
					return null;

				object[] rows = new object[numRows];

				for (int dwRow = 1, index = 0; dwRow <= numRows; dwRow++, index++)
				{
					rows[index] = SHR.GetRowData(m_pDW, dwRow, m_DataBuffer, false);
				}
				return rows;
			}
			// In the Primary buffer, setting Rows first clears existing rows; in Filter and
			// Delete, new rows are appended. A jagged array inserts one row per element; a flat
			// array is taken as a single row's values. An empty array throws on value[0].
			set
			{
				int countRows = value.Length;
				int dwRow;

				if ((short)m_DataBuffer == (short)DataBuffer.Primary)
				{
					SHR.Reset(m_pDW);
				}

				if (value[0] is object[])
				{
					for (int i = 0; i < countRows; i++)
					{
						dwRow = SHR.InsertRow(m_pDW, 0, m_DataBuffer);
						object[] itemData = (object[])value[i];
						SHR.SetRowData(m_pDW, dwRow, m_DataBuffer, itemData);
					}
				}
				else
				{
					dwRow = SHR.InsertRow(m_pDW, 0, m_DataBuffer);
					object[] itemData = (object[])value;
					SHR.SetRowData(m_pDW, dwRow, m_DataBuffer, itemData);
				}
			}
		}

		/// <summary>
		/// All the rows from the requested buffer.
		/// </summary>
		public object[] OriginalValues
		{
			get
			{
				int numRows;
				if ((short)m_DataBuffer == (short)DataBuffer.Primary)
					numRows = SF.RowCount(m_pDW);
				else
					if (m_DataBuffer == DataBuffer.Filter)
					numRows = SF.FilteredCount(m_pDW);
				else
					if (m_DataBuffer == DataBuffer.Delete)
					numRows = SF.DeletedCount(m_pDW);
				else
					return null;

				object[] rows = new object[numRows];

				for (int dwRow = 1, index = 0; dwRow <= numRows; dwRow++, index++)
				{
					rows[index] = SHR.GetRowData(m_pDW, dwRow, m_DataBuffer, true);
				}
				return rows;
			}
		}

		/// <summary>
		/// Values or Values from minimum DataWindow row to maximum DataWindow row.
		/// </summary>
		/// <param name="startRow">A DataWindow primary buffer minimum Row number.</param>
		/// <param name="endRow">A DataWindow primary buffer maximum Row number.</param>
		public object[] this[int startRow, int endRow]
		{
			// Both bounds are inclusive and 1-based: rows 3 to 5 give a 3-element array.
			get
			{
				int countRows = endRow - startRow;
				object[] allRows = new object[countRows + 1];
				int destIndex = 0;
				for (int srcRow = startRow; srcRow <= endRow; srcRow++)
				{
					object rowValues = SHR.GetRowData(m_pDW, srcRow, m_DataBuffer, false);
					allRows[destIndex] = rowValues;
					destIndex++;
				}
				return allRows;
			}
			// Missing rows up to endRow are created first. The number of rows written comes from
			// the value's length, not from the range.
			set
			{
				object[] rows = value;
				ValidateRows(startRow, endRow);
				for (int valIndex = 0, dwRow = startRow; valIndex < rows.Length; valIndex++, dwRow++)
				{
					object[] rowValues = (object[])rows[valIndex];
					SHR.SetRowData(m_pDW, dwRow, m_DataBuffer, rowValues);
				}
			}
		}

		/// <summary>
		/// Values or Values from minimum DataWindow row to maximum DataWindow row.
		/// </summary>
		/// <param name="startRow">A DataWindow primary buffer minimum Row number.</param>
		/// <param name="endRow">A DataWindow primary buffer maximum Row number.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object[] this[int startRow, int endRow, bool orig]
		{
			get
			{
				int countRows = endRow - startRow;
				object[] allRows = new object[countRows + 1];
				int destIndex = 0;
				for (int srcRow = startRow; srcRow <= endRow; srcRow++)
				{
					object rowValues = SHR.GetRowData(m_pDW, srcRow, m_DataBuffer, orig);
					allRows[destIndex] = rowValues;
					destIndex++;
				}
				return allRows;
			}
		}

		/// <summary>
		/// Values from a DataWindow row.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		public object[] this[int rowNumber]
		{
			get
			{
				return SHR.GetRowData(m_pDW, rowNumber, m_DataBuffer, false);
			}
			set
			{
				// A row number past the end of this view's buffer appends a new row to that buffer
				// and writes there, so the row actually written can differ from the one asked for.
				if (rowNumber > 0 && GetInsertAt(rowNumber) == 0)
					rowNumber = m_DataBuffer == DataBuffer.Primary ? IDW.InsertRow(0) : SF.InsertRow(m_pDW, 0, (short)m_DataBuffer);
				SHR.SetRowData(m_pDW, rowNumber, m_DataBuffer, value);
			}
		}

		/// <summary>
		/// Value from a DataWindow row.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object[] this[int rowNumber, bool orig]
		{
			get
			{
				object rowValues = SHR.GetRowData(m_pDW, rowNumber, m_DataBuffer, orig);
				return (object[])rowValues;
			}
		}

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		/// <param name="columnNumber">Column number in DataWindow primary buffer.</param>
		public object this[int rowNumber, short columnNumber]
		{
			get
			{
				return SHR.GetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, false);
			}
			set
			{
				SHR.SetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, value);
			}
		}

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		/// <param name="columnNumber">Column number in DataWindow primary buffer.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object this[int rowNumber, short columnNumber, bool orig]
		{
			get
			{
				return SHR.GetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, orig);
			}
		}


		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		/// <param name="columnName">Column name in DataWindow primary buffer.</param>
		public object this[int rowNumber, string columnName]
		{
			get
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				return SHR.GetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, false);
			}
			set
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				SHR.SetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, value);
			}
		}

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="rowNumber">Row number in DataWindow primary buffer.</param>
		/// <param name="columnName">Column name in DataWindow primary buffer.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object this[int rowNumber, string columnName, bool orig]
		{
			get
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				return SHR.GetItemValue(m_pDW, rowNumber, columnNumber, m_DataBuffer, orig);
			}
		}


		/// <summary>
		/// Values or Original Values from a section of a DataWindow.
		/// </summary>
		/// <param name="startRow">A DataWindow primary buffer minimum Row number.</param>
		/// <param name="startCol">A DataWindow primary buffer minimum column number.</param>
		/// <param name="endRow">A DataWindow primary buffer maximum Row number.</param>
		/// <param name="endCol">A DataWindow primary buffer maximum column number.</param>
		public object[] this[int startRow, short startCol, int endRow, short endCol]
		{
			// This getter returns current values; use the overload that takes orig to read
			// original values. Rows 1 to 2 and columns 2 to 4 give 2 rows of 3 values each.
			get
			{
				int countRows = endRow - startRow;
				int countCols = endCol - startCol;
				object[] allRows = new object[countRows + 1];
				int destIndex = 0;
				for (int srcRow = startRow; srcRow <= endRow; srcRow++)
				{
					object[] rowValues = new object[countCols + 1];
					short rowColIndex = 0;
					for (short srcCol = startCol; srcCol <= endCol; srcCol++)
					{
						rowValues[rowColIndex] = SHR.GetItemValue(m_pDW, srcRow, srcCol, m_DataBuffer, false);
						rowColIndex++;
					}
					allRows[destIndex] = rowValues;
					destIndex++;
				}
				return allRows;
			}
			// Each inner array must hold at least endCol - startCol + 1 values, one for each
			// column in the range.
			set
			{
				object[] rows = value;
				ValidateRows(startRow, endRow);
				int valIndex = 0;
				for (int dwRow = startRow; dwRow <= endRow; dwRow++)
				{
					object[] rowValues = (object[])rows[valIndex];
					short colInRow = 0;
					for (short dwCol = startCol; dwCol <= endCol; dwCol++)
					{
						SHR.SetItemValue(m_pDW, dwRow, dwCol, m_DataBuffer, rowValues[colInRow]);
						colInRow++;
					}
					valIndex++;
				}
			}
		}

		/// <summary>
		/// Values or Original Values from a section of a DataWindow.
		/// </summary>
		/// <param name="startRow">A DataWindow primary buffer minimum Row number.</param>
		/// <param name="startCol">A DataWindow primary buffer minimum column number.</param>
		/// <param name="endRow">A DataWindow primary buffer maximum Row number.</param>
		/// <param name="endCol">A DataWindow primary buffer maximum column number.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object[] this[int startRow, short startCol, int endRow, short endCol, bool orig]
		{
			get
			{
				int countRows = endRow - startRow;
				int countCols = endCol - startCol;
				object[] allRows = new object[countRows + 1];
				int destIndex = 0;
				for (int srcRow = startRow; srcRow <= endRow; srcRow++)
				{
					object[] rowValues = new object[countCols + 1];
					short rowColIndex = 0;
					for (short srcCol = startCol; srcCol <= endCol; srcCol++)
					{
						rowValues[rowColIndex] = SHR.GetItemValue(m_pDW, srcRow, srcCol, m_DataBuffer, orig);
						rowColIndex++;
					}
					allRows[destIndex] = rowValues;
					destIndex++;
				}
				return allRows;
			}
		}


		/// <summary>
		/// Get the specified row from the buffer from this class.  This call means don't have to
		/// pass buffer to subsequent row methods.  Row passed is still always 1-based though.
		/// </summary>
		/// <param name="rowNumber">Row number to fetch.  1-based.</param>
		public DataWindowRow GetRow(int rowNumber)
		{
			return new DataWindowRow(rowNumber, SHR, SF, m_pDW, m_DataBuffer);
		}
		#endregion Class Public Methods

		#region ----- Utility Private Methods -----

		/// <summary>
		/// Pads the buffer with inserted rows until endRow exists. Example: Primary has 3 rows and
		/// endRow is 5, so 2 rows are inserted. When the buffer already has enough rows, the count
		/// is zero or negative and nothing is inserted.
		/// </summary>
		private void ValidateRows(int startRow, int endRow)
		{
			if ((short)m_DataBuffer == (short)DataBuffer.Primary)
			{
				if (endRow > IDW.RowCount)
				{
					int numberRows = endRow - IDW.RowCount;
					for (int dwRow = 0; dwRow < numberRows; dwRow++)
						SF.InsertRow(m_pDW, 0, (short)m_DataBuffer);
				}
			}
			else
				if (m_DataBuffer == DataBuffer.Filter)
			{
				int numberRows = endRow - IDW.FilteredCount;
				for (int dwRow = 0; dwRow < numberRows; dwRow++)
					SF.InsertRow(m_pDW, 0, (short)m_DataBuffer);
			}
			else
				if (m_DataBuffer == DataBuffer.Delete)
			{
				int numberRows = endRow - IDW.DeletedCount;
				for (int dwRow = 0; dwRow < numberRows; dwRow++)
					SF.InsertRow(m_pDW, 0, (short)m_DataBuffer);
			}
		}
		/// <summary>
		/// Returns 0, meaning insert at the end, when the row number is past the buffer's count or
		/// the buffer is not recognised.
		/// </summary>
		private int GetInsertAt(int rowNumber)
		{
			if ((short)m_DataBuffer == (short)DataBuffer.Primary)
			{
				if (rowNumber > IDW.RowCount)
					return 0;
				else
					return rowNumber;
			}
			else
				if (m_DataBuffer == DataBuffer.Filter)
			{
				if (rowNumber > IDW.FilteredCount)
					return 0;
				else
					return rowNumber;
			}
			else
				if (m_DataBuffer == DataBuffer.Delete)
			{
				if (rowNumber > IDW.DeletedCount)
					return 0;
				else
					return rowNumber;
			}
			return 0;
		}
		#endregion Utility Private Methods

	}
}
