/*
 * Keeps a DataView and a DataWindow in step in both directions. BindDataView binds the table
 * through the base class, then listens to the view's ListChanged and to item-change events from a
 * DataWindowControl or DataStore. Changes in the view are copied into the DataWindow row at the
 * same position, since view index 0 is DataWindow row 1. DataWindow edits go back into the view
 * only while the view cell still equals the DataWindow original value. Three flags are raised
 * around each copy so that a change made by one side is not echoed back by the other side's
 * handler.
 */
namespace Sybase.DataWindow
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Resources;
	using DataWindowInterop;

	internal class DataViewServices : DataSetServices
	{
		private const int ScrollLineDown = 1315;

		private readonly DataView m_DataView;
		/// <summary>
		/// bProcessingItemChanged makes the view's ItemChanged case return early, and
		/// bProcessingRowFocusChanged does the same for ItemAdded. Both are raised only while this
		/// class itself is writing to the view.
		/// </summary>
		private bool bProcessingItemChanged, bProcessingRowFocusChanged;
		/// <summary>
		/// While set, OnItemValueChanged returns at once. Every copy from the view into the
		/// DataWindow raises this flag, so those writes are not copied back into the view.
		/// </summary>
		private bool bSuppressItemValueChangedEvent;

		internal DataViewServices(IntPtr given_pDW, Shared given_SHR, IDataWindowBase given_IDW, DataView given_DataView, Services given_SVC, SemanticFunctions given_SF) : base(given_pDW, given_SHR, given_IDW, given_DataView.Table, given_SVC, given_SF)
		{
			m_DataView = given_DataView;
			bProcessingItemChanged = false;
		}

		internal void BindDataView()
		{
			BindDataTable(false);
			m_DataView.ListChanged += new ListChangedEventHandler(OnDataViewListChanging);
			if (IDW is DataWindowControl)
			{
				DW = (DataWindowControl)IDW;
				DW.ItemValueChanged += new ItemValueChangedEventHandler(OnItemValueChanged);
				// Only a control gets the RowFocusChanging handler, so with a DataStore a new
				// DataWindow row is never added to the view by OnDataWindowRowFocusChanging.
				DW.RowFocusChanging += new RowFocusChangingEventHandler(OnDataWindowRowFocusChanging);
			}
			else
				if (IDW is DataStore)
			{
				DS = (DataStore)IDW;
				DS.ItemValueChanged += new ItemValueChangedEventHandler(OnItemValueChanged);
			}
		}

		internal void Retrieve()
		{
			// The DataWindow is emptied, then loaded in the view's current sort and filter order.
			// The first view row therefore becomes row 1, which the positional mapping in the
			// other handlers relies on.
			bSuppressItemValueChangedEvent = true;
			SHR.Reset(m_pDW);
			DataRow dataRow;
			foreach (DataRowView row in m_DataView)
			{
				dataRow = row.Row;
				AddDWRow(dataRow, true);
			}
			bSuppressItemValueChangedEvent = false;
		}

		internal int InsertRow(int dwRow)
		{
			// Row 0 and buffer 0 are the form used to append to the primary buffer. The new row
			// goes at the end, and its number is returned after the control scrolls to it.
			int insertedRow = SF.InsertRow(m_pDW, 0, 0);

			SF.Scroll(m_pDW, ScrollLineDown, insertedRow);
			return insertedRow;
		}

		/// <summary>
		/// dwRow is 1-based. A row past the view's count has no DataRowView behind it, so only
		/// the DataWindow row is deleted. Otherwise the view row is deleted, and the ItemDeleted
		/// notification removes the DataWindow row.
		/// </summary>
		internal void DeleteRow(int dwRow)
		{
			if (dwRow > m_DataView.Count)
				SF.DeleteRow(m_pDW, dwRow, 0);
			else
			{
				// View indexes are zero-based, so DataWindow row 3 is view item 2.
				DataRowView dataRowView = m_DataView[dwRow - 1];
				dataRowView.BeginEdit();
				dataRowView.Delete();
				dataRowView.EndEdit();
			}
		}

		private void SetDataRowViewValues(int rowNumber, Sybase.DataWindow.DataBuffer dwBuffer, DataRowView dataRowView)
		{
            short old1 = 0;
            ItemStatus status;
			object newValue, oldValue;

			foreach (DataColumn dataColumn in m_DataTable.Columns)
			{
				// Columns are matched by name, so the table's column order does not need to match
				// the DataWindow's.
				old1 = SF.GetColumnNumber(m_pDW, dataColumn.ColumnName);
                // Only items the DataWindow reports as Modified are copied; the other view columns
                // keep their values.
                status = (ItemStatus)SF.GetItemStatus(m_pDW, rowNumber, old1, (short)dwBuffer);
				if (status == ItemStatus.Modified)
				{
					// Here newValue holds the DataWindow original value and oldValue the current
					// one. The current value as text is what gets written, and the original is
					// passed as the comparison value.
					newValue = SHR.GetItemValue(m_pDW, rowNumber, old1, dwBuffer, true);
					oldValue = SHR.GetItemValue(m_pDW, rowNumber, old1, dwBuffer, false);
					SetDataRowViewColumnValue(dataRowView, dataColumn.Ordinal, oldValue.ToString(), newValue, true);
					SF.SetItemStatus(m_pDW, rowNumber, old1, (short)dwBuffer, 0);
				}
			}
		}

		/// <summary>
		/// Writes a DataWindow value into one view column. With checking on, the write happens only
		/// while the view cell still equals the DataWindow original value, so a value changed in
		/// the view in the meantime is not overwritten. Detached rows have no stored value to
		/// compare, so checking is skipped for them. Without checking, a null value is written as
		/// DBNull.
		/// </summary>
		private void SetDataRowViewColumnValue(DataRowView row, int columnNumber, string newValue, object originalValue, bool checkOriginalValue)
		{
			bool bCheck;
			DataRow dRow = row.Row;
			// A row from DataView.AddNew stays Detached until EndEdit, so values copied in
			// OnDataWindowRowFocusChanging are written without any comparison.
			if (dRow.RowState == DataRowState.Detached)
				bCheck = false;
			else
				bCheck = checkOriginalValue;
			if (!bCheck && newValue == null)
			{
				row[columnNumber] = DBNull.Value;
				return;
			}

			// The type name is looked up by column ordinal. A type not listed below writes
			// nothing.
			switch (m_DataTableColumnTypes[columnNumber])
			{
				case "System.Boolean":
					if (!bCheck)
					{
						// Unchecked boolean text maps "1" to true and "0" to false; any other text
						// leaves the cell as it was.
						if (newValue == Convert.ToString(1))
						{
							row[columnNumber] = true;
							break;
						}
						if (newValue == "0")
							row[columnNumber] = false;
						break;
					}
					// The cell is compared as text and the original as a boxed double, so True
					// matches 1 and False matches 0.
					if ((row[columnNumber].ToString() == bool.TrueString && (double)originalValue == 1) || 
						(row[columnNumber].ToString() == bool.FalseString && (double)originalValue == 0))
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						row[columnNumber] = newValue;
					}
					break;
				case "System.Byte":
					// Unchecked writes parse the text into the column type, so text that does not
					// parse throws. Checked writes unbox both the cell and the original as exactly
					// that type.
					if (!bCheck)
						row[columnNumber] = byte.Parse(newValue);
					else
						if ((byte)row[columnNumber] == (byte)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = newValue;
					}

					break;
				case "System.Char":
					if (!bCheck)
						row[columnNumber] = newValue;
					else
						if ((char)row[columnNumber] == (char)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = newValue;
					}
					break;
				case "System.DateTime":
					if (!bCheck)
						row[columnNumber] = newValue;
					else
						if ((System.DateTime)row[columnNumber] == (System.DateTime)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = newValue;
					}
					break;
				case "System.Decimal":
					if (!bCheck)
						row[columnNumber] = decimal.Parse(newValue);
					else
						if ((decimal)row[columnNumber] == (decimal)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = decimal.Parse(newValue);
					}
					break;
				case "System.Double":
					if (!bCheck)
						row[columnNumber] = double.Parse(newValue);
					else
						if ((double)row[columnNumber] == (double)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = double.Parse(newValue);
					}
					break;
				case "System.Int16":
					if (!bCheck)
						row[columnNumber] = short.Parse(newValue);
					else
					{
						if ((short)row[columnNumber] == (short)originalValue)
						{
							if (newValue == null)
								row[columnNumber] = DBNull.Value;
							else
								row[columnNumber] = short.Parse(newValue);
						}
					}
					break;
				case "System.Int32":
					if (!bCheck)
						row[columnNumber] = int.Parse(newValue);
					else
						if ((int)row[columnNumber] == (int)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = int.Parse(newValue);
					}
					break;
				case "System.Int64":
					if (!bCheck)
						row[columnNumber] = long.Parse(newValue);
					else
						if ((long)row[columnNumber] == Convert.ToInt64(originalValue))
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = newValue;
					}
					break;
				case "System.Single":
					if (!bCheck)
						row[columnNumber] = float.Parse(newValue);
					else
						if ((float)row[columnNumber] == (float)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = float.Parse(newValue);
					}
					break;
				case "System.SByte":
					if (!bCheck)
						row[columnNumber] = sbyte.Parse(newValue);
					else
						if ((sbyte)row[columnNumber] == (sbyte)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = sbyte.Parse(newValue);
					}
					break;
				case "System.String":
					if (!bCheck)
						row[columnNumber] = newValue;
					else
						if ((string)row[columnNumber] == (string)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = newValue;
					}
					break;
				case "System.TimeSpan":
					if (!bCheck)
						row[columnNumber] = TimeSpan.Parse(newValue);
					else
						if ((TimeSpan)row[columnNumber] == (TimeSpan)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = TimeSpan.Parse(newValue);
					}
					break;
				case "System.UInt16":
					if (!bCheck)
						row[columnNumber] = ushort.Parse(newValue);
					else
						if ((ushort)row[columnNumber] == (ushort)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = ushort.Parse(newValue);
					}
					break;
				case "System.UInt32":
					if (!bCheck)
						row[columnNumber] = uint.Parse(newValue);
					else
						if ((uint)row[columnNumber] == (uint)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = uint.Parse(newValue);
					}
					break;
				case "System.UInt64":
					if (!bCheck)
						row[columnNumber] = ulong.Parse(newValue);
					else
						if ((ulong)row[columnNumber] == (ulong)originalValue)
					{
						if (newValue == null)
							row[columnNumber] = DBNull.Value;
						else
							row[columnNumber] = ulong.Parse(newValue);
					}
					break;
			}
		}

		/// <summary>
		/// Returns true when the view cell still equals the DataWindow original value, meaning the
		/// view has not changed it since; OnItemValueChanged writes back only then. Type names not
		/// listed, UInt64 among them, return false, so such columns are never written back.
		/// </summary>
		private bool DataRowViewValueChangeOK(DataRowView row, int columnNumber, object originalValue)
		{
			bool valueHasChanged = false;
            float fValue;

			switch (m_DataTableColumnTypes[columnNumber])
			{
				case "System.Boolean":
					if ((row[columnNumber].ToString() == bool.TrueString && (double)originalValue == 1) || 
						(row[columnNumber].ToString() == bool.FalseString && (double)originalValue == 0))
						valueHasChanged = true;
					break;
				case "System.Byte":
					if ((byte)row[columnNumber] == (byte)originalValue)
						valueHasChanged = true;
					break;
				case "System.Char":
					if ((char)row[columnNumber] == (char)originalValue)
						valueHasChanged = true;
					break;
				case "System.DateTime":
					if ((System.DateTime)row[columnNumber] == (System.DateTime)originalValue)
						valueHasChanged = true;
					break;
				case "System.Decimal":
					if ((decimal)row[columnNumber] == (decimal)originalValue)
						valueHasChanged = true;
					break;
				case "System.Double":
					if ((double)row[columnNumber] == (double)originalValue)
						valueHasChanged = true;
					break;
				case "System.Int16":
					// Convert.ToInt16 lets the original arrive as any numeric type, while most
					// other cases need the exact boxed type.
					if ((short)row[columnNumber] == Convert.ToInt16(originalValue))
                       valueHasChanged = true;
					break;
				case "System.Int32":
					if ((int)row[columnNumber] == (int)originalValue)
						valueHasChanged = true;
					break;
				case "System.Int64":
					// Int64 originals must be boxed decimals and Single originals boxed doubles;
					// both are converted first, so decimal 7 compares as 7L.
					long lValue = Convert.ToInt64((decimal)originalValue);
					if ((long)row[columnNumber] == lValue)
						valueHasChanged = true;
					break;
				case "System.SByte":
					if ((sbyte)row[columnNumber] == (sbyte)originalValue)
						valueHasChanged = true;
					break;
				case "System.Single":
					fValue = Convert.ToSingle((double)originalValue);
					if ((float)row[columnNumber] == fValue)
						valueHasChanged = true;
					break;
				case "System.String":
					if ((string)row[columnNumber] == (string)originalValue)
						valueHasChanged = true;
					break;
				case "System.TimeSpan":
					if ((TimeSpan)row[columnNumber] == (TimeSpan)originalValue)
						valueHasChanged = true;
					break;
				case "System.UInt16":
					if ((ushort)row[columnNumber] == (ushort)originalValue)
						valueHasChanged = true;
					break;
				case "System.UInt32":
					if ((uint)row[columnNumber] == (uint)originalValue)
						valueHasChanged = true;
					break;
				default:
					break;
			}

			return valueHasChanged;
		}

		private void OnDataViewListChanging(object sender, ListChangedEventArgs args)
		{
			switch (args.ListChangedType)
			{
				// A view row is mirrored only once it is in the Added state. Rows that
				// OnDataWindowRowFocusChanging adds are skipped, because the DataWindow already
				// holds them.
				case ListChangedType.ItemAdded:
					if (bProcessingRowFocusChanged)
						return;
					DataRowView dataRowView = m_DataView[args.NewIndex];
					DataRow dataRow = dataRowView.Row;
					if (dataRow.RowState == DataRowState.Added)
					{
						bSuppressItemValueChangedEvent = true;
						AddDWRow(dataRow, true);
						// The appended row moves to the view's position of the new row.
						int lastRow = IDW.RowCount;
						// Example: a new view row at index 1 with 4 DataWindow rows moves row 4 to
						// position 2. A row added at the end of the view needs no move.
						if (args.NewIndex + 1 < lastRow)
							SF.RowsMove(m_pDW, lastRow, lastRow, 0, m_pDW, args.NewIndex + 1, 0);
						bSuppressItemValueChangedEvent = false;
					}
					break;
				case ListChangedType.ItemDeleted:
					// The delete is by position, so it holds only while DataWindow rows keep the
					// view's order.
					SF.DeleteRow(m_pDW, args.NewIndex + 1, 0);
					break;
				case ListChangedType.ItemChanged:
					// Edits that OnItemValueChanged writes into the view come back here and are
					// skipped. Any other edit of a modified or added view row is copied into the
					// DataWindow row at the same position.
					if (bProcessingItemChanged)
						return;
					dataRowView = m_DataView[args.NewIndex];
					dataRow = dataRowView.Row;
					if (dataRow.RowState == DataRowState.Modified || dataRow.RowState == DataRowState.Added)
					{
						bSuppressItemValueChangedEvent = true;
						SetDWRowValues(dataRow, args.NewIndex + 1, true);
						bSuppressItemValueChangedEvent = false;
					}
					break;
				case ListChangedType.ItemMoved:
					// Example: a move up from view index 2 to 1 moves DataWindow row 3 before row
					// 2; a move down to index 4 targets row 6, as the moved row leaves its place.
					if (args.NewIndex + 1 > IDW.RowCount)
						return;
					int rowNumber = args.OldIndex + 1;
					int targetRow;
					if (args.NewIndex < args.OldIndex)
						targetRow = args.NewIndex + 1;
					else
						targetRow = args.NewIndex + 2;
					SF.RowsMove(m_pDW, rowNumber, rowNumber, 0, m_pDW, targetRow, 0);
					// The row moved because its values changed, so they are copied as well.
					bSuppressItemValueChangedEvent = true;
					SetDWRowValues(m_DataView[args.NewIndex].Row, args.NewIndex + 1, true);
					bSuppressItemValueChangedEvent = false;
					break;
				case ListChangedType.Reset:
					// A reset of the view clears the DataWindow and reloads every view row through
					// Retrieve.
					SF.Reset(m_pDW);
					Retrieve();
					break;
			}
		}

		internal void OnItemValueChanged(object sender, ItemValueChangedEventArgs args)
		{
			if (bSuppressItemValueChangedEvent)
				return;

			IntPtr pBuffer = IntPtr.Zero;
			// Rows past the view's count, such as rows appended with InsertRow, have no view row
			// yet. Their edits are dropped here, and a focus change adds such rows to the view
			// later.
			int rowIndex = args.RowNumber - 1;
			if (rowIndex >= m_DataView.Count)
				return;
			// Since we know about just this change, don't call OnDataViewListChanging for it.
			bProcessingItemChanged = true;

			// The flags are cleared even when the copy throws, so later edits still get through.
			try
			{
				DataRowView row = m_DataView[rowIndex];
				// DataWindow column numbers are 1-based and used as table positions, so DataWindow
				// column 2 is table column index 1.
				DataColumn column = m_DataTable.Columns[args.ColumnNumber - 1];
				// The original value drives the conflict test, while the new value is read as text
				// for SetDataRowViewColumnValue to parse by column type.
				object originalValue = SHR.GetItemValue(m_pDW, args.RowNumber, args.ColumnNumber, DataBuffer.Primary, true);
				string newValue = SF.GetItemString(m_pDW, args.RowNumber, args.ColumnNumber, ref pBuffer, (short)DataBuffer.Primary, false);
				if (DataRowViewValueChangeOK(row, column.Ordinal, originalValue))
				{
					bSuppressItemValueChangedEvent = true;
					// Need BeginEdit so OnDataViewListChanging isn't called for this change...
					row.BeginEdit();
					// Marking the item NotModified keeps SetDataRowViewValues from copying the
					// same value again when the row loses focus.
					SF.SetItemStatus(m_pDW, args.RowNumber, args.ColumnNumber, (short)DataBuffer.Primary, (int)ItemStatus.NotModified);
					// False skips a second comparison, since DataRowViewValueChangeOK has just
					// made it.
					SetDataRowViewColumnValue(row, column.Ordinal, newValue, originalValue, false);
					row.EndEdit();
				}
			}
			finally
			{
				bSuppressItemValueChangedEvent = false;
				bProcessingItemChanged = false;
			}
		}

		internal void OnDataWindowRowFocusChanging(object sender, RowFocusChangingEventArgs args)
		{
			int currentRow = args.CurrentRowNumber;
			// The status is read with column 0 and treated as a RowStatus. Only New or
			// NewAndModified rows, which have no view row yet, are added to the view.
			RowStatus rowStatus = (RowStatus)SF.GetItemStatus(m_pDW, currentRow, 0, 0);
			if (rowStatus == RowStatus.New || rowStatus == RowStatus.NewAndModified)
			{
				DataRowView newRow = m_DataView.AddNew();
				DataRow dr = newRow.Row;
				// This makes the ItemAdded notification skip the row, because the DataWindow row
				// already exists.
				bProcessingRowFocusChanged = true;
				newRow.BeginEdit();
				SetDataRowViewValues(currentRow, DataBuffer.Primary, newRow);
				newRow.EndEdit();
				bProcessingRowFocusChanged = false;
			}
		}
	}
}
