/*
 * Keeps a DataTable and a DataWindow, reached through the pointer m_pDW, in step in both
 * directions. BindDataTable must run first: it records both column counts, the DataTable column
 * type names and its primary key names, rejects mismatched counts, and can hook change events on
 * both sides. Retrieve copies DataTable rows into the DataWindow, and Update writes DataWindow
 * deletes, inserts and edits back to the DataTable, matching rows by primary key values. Live
 * edits flow through the event handlers, and the shared bProcessingItemChanged flag stops a change
 * made by this class on one side from echoing back to the other.
 */
namespace Sybase.DataWindow {
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using SemanticFunctions = DataWindowInterop.SemanticFunctions;
	using Services = DataWindowInterop.Services;
	
	internal class DataSetServices{
		
		//the following are initialized in the constructor only
		protected readonly IntPtr		m_pDW			= IntPtr.Zero;
		protected readonly Shared		SHR;
		/// <summary>
		/// Columns are paired by position when loading rows (DataWindow column n takes DataTable
		/// ordinal n-1) but by name when reading rows back, so both orders must agree.
		/// </summary>
		protected readonly DataTable	m_DataTable		= null;

		//DataWindow .NET Services and SemanticFunctions used by all services
		protected readonly Services					SVC		= null;
		protected readonly SemanticFunctions		SF		= null;
		protected readonly IDataWindowBase			IDW		= null;
		protected DataWindowControl					DW		= null;
		protected DataStore							DS		= null;
		
		protected bool	m_IsBoundToTable = false;
		/// <summary>
		/// Set only while this class itself changes the DataTable, so the ColumnChanging,
		/// RowChanged and RowDeleting handlers return without pushing the same change back into the
		/// DataWindow.
		/// </summary>
		private	bool	bProcessingItemChanged;

		//the following are initialized in method BindDataTable 
		protected short		m_DWColumnCount;
		protected int		m_DataTableColumnCount;
		/// <summary>
		/// Copied from DataTable.PrimaryKey in the same order; an empty array makes Update throw
		/// and FindDWRow return 0, and null before BindDataTable.
		/// </summary>
		private string[]	m_PrimaryKeyNames = null;
		/// <summary>
		/// Indexed by DataTable column ordinal, each entry is the type's FullName, for example
		/// "System.Int32", and serves as the switch key in SetDataWindowItem and SetDataTableValue.
		/// </summary>
		protected string[]	m_DataTableColumnTypes = null;

		/// <summary>
		/// Set to true by BindDataTable only when events are hooked; the setter lets a caller
		/// change the flag without unhooking anything.
		/// </summary>
		internal bool IsBoundToTable {
			get {
				return m_IsBoundToTable;
			}
			set {
				m_IsBoundToTable = value;
			}
		}

		/// <summary>
		/// Only stores its collaborators; the counts stay 0 and the arrays null until BindDataTable
		/// runs.
		/// </summary>
		internal DataSetServices( IntPtr given_pDW,
								  Shared given_SHR,
								  IDataWindowBase given_IDW,
								  DataTable given_DataTable,
								  Services given_SVC,
								  SemanticFunctions given_SF) {
			m_pDW = given_pDW;
			SHR = given_SHR;
			m_DataTable = given_DataTable;
			SVC = given_SVC;
			SF = given_SF;
			IDW = given_IDW;
			m_DWColumnCount = 0;
			m_DataTableColumnCount = 0;
		}

		/// <summary>
		/// The counts must be read before GetDataTableColumnTypes, which sizes its array by
		/// m_DataTableColumnCount, and before ValidateColumns compares them. With hookEvents false
		/// the column arrays are still filled, so Retrieve and Update work, but no live syncing
		/// happens and IsBoundToTable is left unchanged.
		/// </summary>
		internal void BindDataTable( bool hookEvents ) {
			m_DWColumnCount = SVC.GetColumnCount( m_pDW );
			m_DataTableColumnCount = m_DataTable.Columns.Count;
			GetDataTableColumnTypes();
			ValidateColumns();
			GetPrimaryKeyNames();
			if( hookEvents ) {
				// RowChanged and RowDeleting share one handler, which tells them apart by
				// e.Action.
				m_DataTable.ColumnChanging += new System.Data.DataColumnChangeEventHandler( this.OnDataTableColumnChanging ) ;
				m_DataTable.RowChanged += new System.Data.DataRowChangeEventHandler( this.OnDataTableRowChanged ) ;
				m_DataTable.RowDeleting += new System.Data.DataRowChangeEventHandler( this.OnDataTableRowChanged ) ;
				m_DataTable.Disposed += new System.EventHandler( this.OnDataTableDisposed ) ;
				// ItemChanged is subscribed only on a DataWindowControl; for a DataStore, edits
				// flow from the DataTable to the DataWindow but not back.
				if( IDW is DataWindowControl ) {
					DW = (DataWindowControl)IDW;
					(DW as DataWindowControl).ItemChanged += new ItemChangedEventHandler( this.OnDataWindowItemChanged );
				}
				m_IsBoundToTable = true;
			}
		} //end method BindDataTable

		/// <summary>
		/// Finds the DataTable row whose primary key matches the original key values of this
		/// DataWindow row in the primary buffer, then overwrites every DataWindow column from it
		/// and resets the row status. Throws when no key is defined or no table row matches.
		/// </summary>
		internal void ReselectRow( int rowNumber ) {
			if( m_PrimaryKeyNames != null && m_PrimaryKeyNames.Length > 0 ) {
				DataRow currRow = this.FindDataTableRow( rowNumber, DataBuffer.Primary, true );
				if( currRow == null ) {
					throw new MethodFailureException( "ReselectRow", "DataRow was not found." );
				}
				this.SetDWRowValues( currRow, rowNumber, true );
			}
			else {
				throw new MethodFailureException( "ReselectRow", "ReselectRow was called when no primary keys have been defined." );
			}
		} //end method ReselectRow

		internal void Retrieve() { 
			DataWindowControl dwc = null;
			DataStore ds = null;
			BeginRetrieveEventArgs beginRetrieveArgs = null;
			RowRetrievedEventArgs rowRetrievedArgs = null;
			EndRetrieveEventArgs endRetrieveArgs = null;
			
			// Called before any row is inserted, so the load starts from a fresh state.
			SHR.Reset( m_pDW );
			beginRetrieveArgs = new BeginRetrieveEventArgs();
			// Notifications go to whichever concrete type IDW is; if it is neither, rows still
			// load but no events are raised.
			if( IDW is DataWindowControl ) {
				dwc = (IDW as DataWindowControl);
				dwc.NotifyBeginRetrieve( beginRetrieveArgs );
			}
			else if( IDW is DataStore ) {
				ds = (IDW as DataStore);
				ds.NotifyBeginRetrieve( beginRetrieveArgs );
			}
			// Counts only the rows actually inserted: for table rows [Added, Deleted, Unchanged],
			// RowRetrieved carries 1 and then 2, and EndRetrieve carries 2.
			int rowNumber = 0;
			// Rows already marked Deleted in the DataTable are skipped; their values can't be read.
			foreach( DataRow row in m_DataTable.Rows ) {
				if( row.RowState == DataRowState.Deleted ) {
					continue;
				}
				rowNumber++;
				AddDWRow( row, true );
				rowRetrievedArgs = new RowRetrievedEventArgs( (int)rowNumber );
				if( dwc != null ) {
					dwc.NotifyRowRetrieved( rowRetrievedArgs );
				}
				else if( ds != null ) {
					ds.NotifyRowRetrieved( rowRetrievedArgs );
				}
			}
			endRetrieveArgs = new EndRetrieveEventArgs( (int)rowNumber );
			if( dwc != null ) {
				dwc.NotifyEndRetrieve( endRetrieveArgs );
			}
			else if( ds != null ) {
				ds.NotifyEndRetrieve( endRetrieveArgs );
			}
			// Sorting and filtering run once, after every row has been loaded.
			SHR.Sort( m_pDW );
			SHR.Filter( m_pDW );
		} //end method Retrieve

		/// <summary>
		/// Order of work: BeginUpdate, which can cancel before anything changes, then deleted rows,
		/// then filtered rows, then primary rows, then discarding the delete buffer and raising
		/// EndUpdate with the three counts. An exception part-way leaves the rows already handled
		/// changed in the DataTable and their DataWindow status already rewritten.
		/// </summary>
		internal void Update() {
			int dwRowNumber, dwDeletedNumber, dwFilteredNumber;
			int updateCountPrimaryAdded=0,updateCountPrimaryModified=0,updateCountPrimaryDeleted=0;
			DataWindowControl dwc = null;
			DataStore ds = null;
			
			if( m_PrimaryKeyNames.Length == 0 ) {
				throw new System.InvalidOperationException( "DataTable is not updateable." );
			}
			//begin update event
			System.ComponentModel.CancelEventArgs cea = new CancelEventArgs();
			if( IDW is DataWindowControl ) {
				dwc = (IDW as DataWindowControl);
				dwc.NotifyBeginUpdate( cea );
			}
			else if( IDW is DataStore ) {
				ds = (IDW as DataStore);
				ds.NotifyBeginUpdate( cea );
			}
			if( cea.Cancel ) {
				return;
			}

			//process deleted rows
			if( IDW.DeletedCount > 0 ) {
				// The delete buffer is discarded only after this loop, and DeleteDataTableRow sets
				// the guard flag so nothing is removed from the DataWindow meanwhile; this keeps
				// row numbers 1..DeletedCount valid throughout.
				for( dwDeletedNumber = 1; dwDeletedNumber <= IDW.DeletedCount; dwDeletedNumber++ ) {
					if( ! this.DeleteDataTableRow( dwDeletedNumber ) ) {
						throw new MethodFailureException( "UpdateData", "Row to be deleted was not found in the DataTable." );
					}
					updateCountPrimaryDeleted++;
				}
			}
			//process filtered rows
			if( IDW.FilteredCount > 0 ) {
				for( dwFilteredNumber = 1; dwFilteredNumber <= IDW.FilteredCount; dwFilteredNumber++ ) {
					// Rows in the filter buffer must be written too, otherwise edits hidden by a
					// filter would never reach the DataTable; rows with any other status are
					// skipped.
					RowStatus dwFilteredRowStatus = (RowStatus)this.SF.GetItemStatus( m_pDW, dwFilteredNumber, (short)0, (short)DataBuffer.Filter );
					if( dwFilteredRowStatus == RowStatus.New || dwFilteredRowStatus == RowStatus.NewAndModified ) {
						// The status writes come only after a successful add, so a row whose add
						// throws keeps its status.
						this.AddDataTableRow( (int)dwFilteredNumber, Sybase.DataWindow.DataBuffer.Filter );
						this.SF.SetItemStatus( m_pDW, dwFilteredNumber, (short)0, (short)DataBuffer.Filter, 1 );
						this.SF.SetItemStatus( m_pDW, dwFilteredNumber, (short)0, (short)DataBuffer.Filter, 0 );
						updateCountPrimaryAdded++;
					}
					else if( dwFilteredRowStatus == RowStatus.Modified ) {
						// A false result means the DataTable's present value no longer equals the
						// value the DataWindow first held, so the update stops with an exception
						// instead of overwriting it.
						if( ! this.ModifyDataTableRow( dwFilteredNumber, Sybase.DataWindow.DataBuffer.Filter ) ) {
							throw new MethodFailureException( "UpdateData", "Column value changed between retrieval and update." );
						}	
						this.SF.SetItemStatus( m_pDW, dwFilteredNumber, (short)0, (short)DataBuffer.Filter, 0 );
						updateCountPrimaryModified++;
					}
				}
			}
			if( IDW.RowCount > 0 ) {
				for( dwRowNumber = 1; dwRowNumber <= IDW.RowCount; dwRowNumber++ ) {
					// Same handling as the filter loop, applied to the primary buffer.
					RowStatus dwRowStatus = (RowStatus)this.SF.GetItemStatus( m_pDW, dwRowNumber, (short)0, (short)DataBuffer.Primary );
					if( dwRowStatus == RowStatus.New || dwRowStatus == RowStatus.NewAndModified ) {
						this.AddDataTableRow( (int)dwRowNumber, Sybase.DataWindow.DataBuffer.Primary );
						this.SF.SetItemStatus( m_pDW, dwRowNumber, (short)0, (short)DataBuffer.Primary, 1 );
						this.SF.SetItemStatus( m_pDW, dwRowNumber, (short)0, (short)DataBuffer.Primary, 0 );
						updateCountPrimaryAdded++;
					}
					else if( dwRowStatus == RowStatus.Modified ) {
						if( ! this.ModifyDataTableRow( dwRowNumber, Sybase.DataWindow.DataBuffer.Primary ) ) {
							throw new MethodFailureException( "UpdateData", "Column value changed between retrieval and update." );
						}	
						this.SF.SetItemStatus( m_pDW, dwRowNumber, (short)0, (short)DataBuffer.Primary, 0 );
						updateCountPrimaryModified++;
					}
				}
			}

			// The deleted rows are written, so they leave the delete buffer.
			if( IDW.DeletedCount > 0 ) {
				SF.RowsDiscard( m_pDW, 1, IDW.DeletedCount, (short)DataBuffer.Delete );
			}
			//raise end update event
			EndUpdateEventArgs euea = new EndUpdateEventArgs(updateCountPrimaryAdded, updateCountPrimaryModified, updateCountPrimaryDeleted);
			if( dwc != null ) {
				dwc.NotifyEndUpdate( euea );
			}
			else if( ds != null ) {
				ds.NotifyEndUpdate( euea );
			}
		} //end method Update
		
		protected void AddDWRow( DataRow given_Row, bool resetStatus )  {
			// The row number returned here is the one that SetDWRowValues fills.
			int rowNumber = SF.InsertRow( m_pDW, 0, (short)0 );
			this.SetDWRowValues( given_Row, rowNumber, true );
		} //end method AddDWRow

		/// <summary>
		/// Walks DataWindow columns 1..m_DWColumnCount while the DataTable ordinal runs 0..count-1,
		/// so DataWindow column 3 takes ordinal 2; ValidateColumns guarantees equal counts, which
		/// keeps the ordinal in range. Each column's item status is written after its value.
		/// </summary>
		protected void SetDWRowValues( DataRow given_Row, int dwRow, bool resetStatus ) {
			short dwColumn = 1;
			short dtColumn = 0;
			while( dwColumn <= m_DWColumnCount ) {
				this.SetDataWindowItem( given_Row, dwRow, dwColumn, dtColumn, Sybase.DataWindow.DataBuffer.Primary );
				SF.SetItemStatus( m_pDW, dwRow, dwColumn, (short)0, 0 );
				dwColumn++;
				dtColumn++;
			} //end while loop
			if( resetStatus ) {
				SF.SetItemStatus( m_pDW, dwRow, (short)0, (short)0, 1 );
				SF.SetItemStatus( m_pDW, dwRow, (short)0, (short)0, 0 );
			}
		} //end method SetDWRowValues

		/// <summary>
		/// Takes a string because it is fed ProposedValue.ToString(), or null for a null value;
		/// parsing uses the current culture, and column types not listed are silently skipped.
		/// </summary>
		protected void SetDataWindowItem( int rowNumber, short columnNumber, DataBuffer buffer, string newValue ) {
			// A null here means the DataTable held null or DBNull; see OnDataTableColumnChanging.
			if( newValue == null ) {
				SF.SetItemNull( m_pDW, rowNumber, columnNumber, (short)buffer );
				return;
			}
			// The conversion is chosen by the DataWindow column type, not the DataTable type; the
			// four numeric kinds all go through double, so "42" becomes 42.0. A parse failure
			// throws out of the DataTable assignment that raised ColumnChanging.
			DataWindowInterop.DWDataType dwType = SF.GetColumnType( m_pDW, columnNumber );
			switch( dwType ) {
				case DataWindowInterop.DWDataType.StringColumn:
					//insert
					SqlString dwNewString = new SqlString( newValue );
					SF.SetItemString( m_pDW, rowNumber, columnNumber, (short)buffer, dwNewString );
					break;
				case DataWindowInterop.DWDataType.LongColumn:
				case DataWindowInterop.DWDataType.ULongColumn:
				case DataWindowInterop.DWDataType.RealColumn:
				case DataWindowInterop.DWDataType.DoubleColumn:
					double tempDouble = Double.Parse( newValue );
					SqlDouble dwNewDouble = new SqlDouble( tempDouble );
					SF.SetItemDouble( m_pDW, rowNumber, columnNumber, (short)buffer, dwNewDouble );
					break;
				case DataWindowInterop.DWDataType.DecimalColumn:
					decimal tempDecimal = Decimal.Parse( newValue );
					SqlDecimal dwNewDecimal = new SqlDecimal( tempDecimal );
					SF.SetItemDecimal( m_pDW, rowNumber, columnNumber, (short)buffer, dwNewDecimal );
					break;
				case DataWindowInterop.DWDataType.DateTimeColumn:
					DateTime tempDateTime = DateTime.Parse( newValue );
					SqlDateTime dwNewDateTime = new SqlDateTime( tempDateTime );
					SF.SetItemDateTime( m_pDW, rowNumber, columnNumber, (short)buffer, dwNewDateTime );
					break;
			}
		}
		
		/// <summary>
		/// Counterpart of the string overload, converting by the DataTable column's type; a null
		/// cell becomes a DataWindow null.
		/// </summary>
		protected void SetDataWindowItem( DataRow row, int dwRow, short dwColumnNumber, short dataRowColumnNumber, DataBuffer buffer ) {
			if( row.IsNull( (int)dataRowColumnNumber ) ) {
				SF.SetItemNull( m_pDW, dwRow, dwColumnNumber, (short)buffer );
				return;
			}
			// Types without a case fall to default and leave the DataWindow item unchanged.
			switch( m_DataTableColumnTypes[(int)dataRowColumnNumber] ) {
				case "System.Boolean":
					// Booleans are stored as numbers: true as 1, false as 0; SetDataTableValue
					// maps them back.
					if( (bool)row[(int)dataRowColumnNumber] == true ) {
						SqlDouble dwNewValue = new SqlDouble( 1 );
						SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewValue );
					}
					else {
						SqlDouble dwNewValue = new SqlDouble( 0 );
						SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewValue );
					}
					break;
				case "System.Byte":
					SqlByte dwNewByte = new SqlByte( (byte)row[(int)dataRowColumnNumber] );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer,  (SqlDouble)dwNewByte );
					break;
				case "System.DateTime":
					SqlDateTime dwNewDateTime = new SqlDateTime( (DateTime)row[(int)dataRowColumnNumber] );
					SF.SetItemDateTime( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewDateTime );
					break;
				case "System.Decimal":
					SqlDecimal dwNewDecimal = new SqlDecimal( (decimal)row[(int)dataRowColumnNumber] );
					SF.SetItemDecimal( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewDecimal );
					break;
				case "System.Double":
					SqlDouble dwNewDouble = new SqlDouble( (double)row[(int)dataRowColumnNumber] );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewDouble );
					break;
				case "System.Int16":
					SqlInt16 dwNewInt16 = new SqlInt16( (short)row[(int)dataRowColumnNumber] );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, (SqlDouble)dwNewInt16 );
					break;
				case "System.Int32":
					SqlInt32 dwNewInt32 = new SqlInt32( (int)row[(int)dataRowColumnNumber] );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, (SqlDouble)dwNewInt32 );
					break;
				case "System.Int64":
					// Int64 and UInt64 go through decimal rather than double because double holds
					// only 53 bits of mantissa; 9007199254740993 would round through double but is
					// exact as decimal.
					Decimal tempDecimal = Convert.ToDecimal( (Int64)row[(int)dataRowColumnNumber] );
					SqlDecimal dwNewInt64 = new SqlDecimal( tempDecimal );
					SF.SetItemDecimal( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewInt64 );
					break;
				case "System.SByte":
					SqlDouble dwNewSByte = new SqlDouble( Convert.ToDouble( row[(int)dataRowColumnNumber] ) );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer,  dwNewSByte );
					break;
				case "System.Single":
					SqlSingle dwNewSingle = new SqlSingle( (float)row[(int)dataRowColumnNumber] );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer,  (SqlDouble)dwNewSingle );
					break;
				// A Char is sent as a one-character string, so 'A' becomes "A".
				case "System.Char":
				case "System.String":
					SqlString dwNewString = new SqlString( row[(int)dataRowColumnNumber].ToString() );
					SF.SetItemString( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewString );
					break;
				case "System.UInt16":
					SqlDouble dwNewUInt16 = new SqlDouble( Convert.ToDouble( row[(int)dataRowColumnNumber] ) );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewUInt16 );
					break;
				case "System.UInt32":
					SqlDouble dwNewUInt32 = new SqlDouble( Convert.ToDouble( row[(int)dataRowColumnNumber] ) );
					SF.SetItemDouble( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewUInt32 );
					break;
				case "System.UInt64":
					Decimal tempUInt64 = Convert.ToDecimal( row[(int)dataRowColumnNumber] );
					SqlDecimal dwNewUInt64 = new SqlDecimal( tempUInt64 );
					SF.SetItemDecimal( m_pDW, dwRow, dwColumnNumber, (short)buffer, dwNewUInt64 );
					break;
				default:
					break;
			} //end switch
		} //end method SetDataWindowItem


		/// <summary>
		/// Each DataTable column finds its DataWindow column by name, reads the current value from
		/// the given buffer and stores it with no comparison. The row is added under the guard flag
		/// so the RowChanged handler does not insert it into the DataWindow a second time.
		/// </summary>
		private void AddDataTableRow( int rowNumber, DataBuffer dwBuffer ) {
			DataRow newRow = m_DataTable.NewRow();
			
			foreach( DataColumn dc in m_DataTable.Columns ) {
				short columnNumber = this.SF.GetColumnNumber( m_pDW, dc.ColumnName );
				object dwValue = SHR.GetItemValue( m_pDW, (int)rowNumber, (short)columnNumber, dwBuffer, false ); 
				this.SetDataTableValue( newRow,
										dc.Ordinal,
										dwValue,
										null,
										false );
			}
			// The table's RowChanged event must not add this row to the DataWindow again.
			bProcessingItemChanged = true;
			try {
				m_DataTable.Rows.Add( newRow );
			}
			finally {
				bProcessingItemChanged = false;
			}
		}

		
		/// <summary>
		/// Matches on the original key values held in the delete buffer; returns false when no
		/// table row matches, which Update turns into an exception.
		/// </summary>
		private bool DeleteDataTableRow( int rowNumber ) {
			DataRow dataRow = FindDataTableRow( rowNumber, DataBuffer.Delete, true );
			if( dataRow != null ) {
				// The table's RowDeleting event must not look for this row in the DataWindow.
				bProcessingItemChanged = true;
				try {
					dataRow.Delete();
				}
				finally {
					bProcessingItemChanged = false;
				}
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// Runs from RowDeleting, before the DataTable marks the row deleted, so the row's key
		/// values can still be read. Searches the primary buffer, then the filter buffer, and
		/// deletes from whichever holds the row; throws if neither does.
		/// </summary>
		private void DeleteDWRow( DataRow given_Row ) {
			//assume primary buffer unless row not found
			DataBuffer dwBuffer = DataBuffer.Primary;
			int rowNumber = FindDWRow( given_Row, dwBuffer );
			if( rowNumber == 0 ) {
				//try fitlered buffer
				dwBuffer = DataBuffer.Filter;
				rowNumber = FindDWRow( given_Row, dwBuffer );
			}
			if( rowNumber == 0 ) {
				throw new System.InvalidOperationException( "DataWindow row not found for delete." );
			}
			SF.DeleteRow( m_pDW, rowNumber, (short)dwBuffer );
		}
		
		/// <summary>
		/// Builds the key array in DataTable.PrimaryKey order from the DataWindow item strings of
		/// the given buffer, original or current values as chosen by bOriginalData. Any exception
		/// from Rows.Find is caught, so callers only ever see a row or null.
		/// </summary>
		private DataRow FindDataTableRow( int rowNumber, DataBuffer dwBuffer, bool bOriginalData ) {
			IntPtr textPointer = IntPtr.Zero;
			DataRow foundRow = null;

			object[] primaryKeys = new Object[m_PrimaryKeyNames.Length];
			for( int i=0; i<m_PrimaryKeyNames.Length; i++ ) {
				primaryKeys[i] = SF.GetItemString( m_pDW, rowNumber, m_PrimaryKeyNames[i], ref textPointer, (short)dwBuffer, bOriginalData );
			}
			try {
				foundRow = m_DataTable.Rows.Find( primaryKeys );
			}
			catch( Exception ) {
			}
		
			return foundRow;
		} //end method FindDataTableRow
		
		/// <summary>
		/// Linear scan returning the first 1-based row whose key items all equal the table row's
		/// key values as strings, or 0. For keys {Id, Region} and a row with Id=7 and Region="N", a
		/// DataWindow row matches only if its items read "7" and "N"; text formatted differently
		/// does not match. Buffers other than Primary and Filter leave rowCount at 0.
		/// </summary>
		private int FindDWRow( DataRow given_Row, DataBuffer dwBuffer ) {
			//used by primary and secondary buffers
			bool found = false;
			IntPtr textPointer = IntPtr.Zero;
			int rowCount = 0;
			int rowFound = 0;
			if( (short)dwBuffer == (short)DataBuffer.Primary ) {
				rowCount = IDW.RowCount;
			}
			else if( dwBuffer == DataBuffer.Filter ) {
				rowCount = IDW.FilteredCount;
			}
			// Without a primary key no row can be matched.
			if( rowCount == 0 || m_PrimaryKeyNames.Length == 0 ) {
				return 0;
			}
			for( int i = 1; i <= rowCount; i++ ) {
				found = true;
				for( int j=0; j < m_PrimaryKeyNames.Length; j++ ) {
					string dwValue = SF.GetItemString( m_pDW, i, m_PrimaryKeyNames[j], ref textPointer, (short)dwBuffer, false );
					// Reads the row's current value; inside ColumnChanging that is still the value
					// before the change, so editing a key column still finds the DataWindow row.
					string dataValue = given_Row[m_PrimaryKeyNames[j]].ToString();
					if( dataValue != dwValue ) {
						found = false;
						break;
					}
				}
				if( found ) {
					rowFound = i;
					break;
				}
			}
			return rowFound;
		}

		/// <summary>
		/// Entries follow the column collection's order, which is the ordinal order used as the
		/// index elsewhere.
		/// </summary>
		private void GetDataTableColumnTypes() {
			m_DataTableColumnTypes = new string[ m_DataTableColumnCount ];
			int ordinal = 0;
			foreach( DataColumn dc in m_DataTable.Columns ) {
				m_DataTableColumnTypes[ordinal] = dc.DataType.FullName;
				ordinal++;
			}
		}
		
		/// <summary>
		/// A table with no primary key yields an empty array, not null.
		/// </summary>
		private void GetPrimaryKeyNames() {
			DataColumn[] primaryKeyColumns = m_DataTable.PrimaryKey;
			m_PrimaryKeyNames = new string[ m_DataTable.PrimaryKey.Length ];
			for( int i=0; i < m_PrimaryKeyNames.Length; i++ ) {
				m_PrimaryKeyNames[i] = primaryKeyColumns[i].ColumnName;
			}
		}
		
		/// <summary>
		/// Always looks in the primary buffer by original key values, whatever dwBuffer is. The
		/// text is assigned as is, leaving the conversion to the column's type to the DataTable.
		/// </summary>
		private void ModifyDataTableColumn( int rowNumber, string columnName, string newValue, DataBuffer dwBuffer ) {
			DataRow dataRow = FindDataTableRow( rowNumber, DataBuffer.Primary, true );
			if( dataRow != null ) {
				dataRow[ columnName ] = newValue;
			}
			else {
				throw new System.InvalidOperationException( "Need a better exception here." );
			}
		}

		/// <summary>
		/// Only columns whose DataWindow status is Modified are written, each guarded by comparing
		/// the table's present value with the DataWindow original. The first mismatch returns
		/// false, and columns already written in this row stay written.
		/// </summary>
		private bool ModifyDataTableRow( int rowNumber, DataBuffer dwBuffer ) {
			DataRow dataRow = FindDataTableRow( rowNumber, dwBuffer, true );
			ItemStatus itemStatus;
			short columnNumber;
			object givenValue, originalValue;
			
			foreach( DataColumn dc in m_DataTable.Columns ) {
				itemStatus = SHR.GetItemStatus( m_pDW, (int)rowNumber, dc.ColumnName, dwBuffer );
				columnNumber = SF.GetColumnNumber( m_pDW, dc.ColumnName );
				if( itemStatus == ItemStatus.Modified ) {
					givenValue = SHR.GetItemValue( m_pDW, (int)rowNumber, (short)columnNumber, dwBuffer, false ); 
					originalValue = SHR.GetItemValue( m_pDW, (int)rowNumber, (short)columnNumber, dwBuffer, true );
					if( ! this.SetDataTableValue( dataRow, dc.Ordinal, givenValue, originalValue, true ) ) {
						return false;
					} 
				}
			}
			return true;
		}

		/// <summary>
		/// Searches the primary buffer, then the filter buffer, and finds the column by the
		/// DataTable column's name; throws if neither buffer holds the row.
		/// </summary>
		private void ModifyDWColumn( DataRow given_Row,DataColumn given_Column, string newValue) {
			DataBuffer dwBuffer = DataBuffer.Primary;
			int rowNumber = FindDWRow( given_Row, dwBuffer );
			if( rowNumber == 0 ) {
				//try fitlered buffer
				dwBuffer = DataBuffer.Filter;
				rowNumber = FindDWRow( given_Row, dwBuffer );
			}
			if( rowNumber == 0 ) {
				throw new System.InvalidOperationException( "DataWindow row not found for modify." );
			}
			short columnNumber = SF.GetColumnNumber( m_pDW, given_Column.ColumnName );
			this.SetDataWindowItem( rowNumber, columnNumber, dwBuffer, newValue );
		}
		
		/// <summary>
		/// Writes givenValue into the row, and when compareOriginalValue is true, first requires
		/// the row's present value to equal originalValue. Returns false when that check fails or
		/// the column type has no case.
		/// </summary>
		private bool SetDataTableValue( DataRow row,
										int columnNumber,
										object givenValue,
										object originalValue,
										bool compareOriginalValue) {
			bool processed = true;
			object setValue;

			//Nulls are returned as doubles(0)
			if( givenValue == null ) {
				setValue = DBNull.Value;
			}
			else {
				setValue = givenValue;
			}

			// A null on either side matches only a null on the other.
			if( compareOriginalValue && ( row.IsNull( columnNumber ) || originalValue == null ) ) {
				if( !( row.IsNull( columnNumber ) && originalValue == null ) ) {
					return false;
				}
				row[columnNumber] = setValue;
				return true;
			}
			switch( m_DataTableColumnTypes[columnNumber] ) { 
				case "System.Boolean":
					if( !compareOriginalValue ) {
						// DataWindow numbers map back to bool: 1 becomes true and 0 becomes false.
						if( (double)setValue == 1 ) {
							row[columnNumber] = true;
						}
						else if( (double)setValue == 0 ) {
							row[columnNumber] = false;
						}
					}
					else {
						if( ((row[columnNumber].ToString() == bool.TrueString) && ((double)originalValue == 1)) 
								|| ((row[columnNumber].ToString() == bool.FalseString) && ((double)originalValue == 0)) ) {
							if( setValue == null ) 
								row[columnNumber] = DBNull.Value;
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Byte":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (byte)row[columnNumber] == (int)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Char":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (char)row[columnNumber] == (char)originalValue ) {
							if( setValue == null ) 
								row[columnNumber] = DBNull.Value;
							else
								row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.DateTime":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (DateTime)row[columnNumber] == (DateTime)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Decimal":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (decimal)row[columnNumber] == (decimal)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Double":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (double)row[columnNumber] == (double)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Int16":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (short)row[columnNumber] == (short)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Int32":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (int)row[columnNumber] == (int)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Int64":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}		 
					else {
						// Int64 and UInt64 originals arrive as Decimal and Single originals as
						// Double, matching how SetDataWindowItem sent them, so they are converted
						// before comparing; an Int64 cell of 10 equals an original of 10m.
						Int64 originalValueInt64 = Convert.ToInt64( (Decimal)originalValue );
						if( (Int64)row[columnNumber] == originalValueInt64 ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.SByte":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (sbyte)row[columnNumber] == (int)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.Single":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}		 
					else {
						Single originalValueSingle = Convert.ToSingle( (Double)originalValue );
						if( (Single)row[columnNumber] == originalValueSingle ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.String":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (string)row[columnNumber] == (string)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.UInt16":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (UInt16)row[columnNumber] == (UInt16)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.UInt32":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}
					else {
						if( (UInt32)row[columnNumber] == (UInt32)originalValue ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				case "System.UInt64":
					if( !compareOriginalValue ) {
						row[columnNumber] = setValue;
					}		 
					else {
						UInt64 originalValueUInt64 = Convert.ToUInt64( (Decimal)originalValue );
						if( (UInt64)row[columnNumber] == originalValueUInt64 ) {
							row[columnNumber] = setValue;
						}
						else {
							processed = false;
						}
					}
					break;
				// An unlisted type stores nothing and reports failure, which makes Update throw
				// for a modified column of that type.
				default:
					processed = false;
					break;
			} //end switch
			return processed;
		} //end method SetDataTableValue
 
		/// <summary>
		/// Compares counts only; names and types are not checked.
		/// </summary>
		private void ValidateColumns() {
			if( m_DWColumnCount != m_DataTableColumnCount ) {
				throw new System.InvalidOperationException( "The number of columns in the DataWindow and the DataTable do not match" );
			}
		} //end method ValidateColumns

		/// <summary>
		/// Fires before the DataTable applies the change. A Detached row is skipped because it is
		/// not yet in the table; its values reach the DataWindow later, when it is added as a whole
		/// row.
		/// </summary>
		private void OnDataTableColumnChanging( object sender, DataColumnChangeEventArgs e ) {
			if( bProcessingItemChanged ) {
				return;
			}
			if( e.Row.RowState == System.Data.DataRowState.Detached ) {
				return;
			}
			// DBNull and null both become a null string, which SetDataWindowItem turns into a
			// DataWindow null.
			this.ModifyDWColumn( e.Row, e.Column, ( e.ProposedValue == null || e.ProposedValue == DBNull.Value ) ? null : e.ProposedValue.ToString() );
		}

		/// <summary>
		/// Called for both RowChanged and RowDeleting: Delete removes the matching DataWindow row
		/// and Add inserts a new one. Edits to existing rows need nothing here, because
		/// ColumnChanging already carried them over.
		/// </summary>
		private void OnDataTableRowChanged( object sender, DataRowChangeEventArgs e ) {
			if( bProcessingItemChanged ) {
				return;
			}
			if( e.Action == System.Data.DataRowAction.Delete ) {
				this.DeleteDWRow( e.Row );
			}
			else if( e.Action == System.Data.DataRowAction.Add ) {
				this.AddDWRow( e.Row, false );
			}
			else if( e.Action == System.Data.DataRowAction.Rollback ) {
				//find row in the datawindow
				int dwRow = this.FindDWRow( e.Row, DataBuffer.Primary );
			}
		} //end method OnDataTableRowChanged

		/// <summary>
		/// The DataWindow is reset when the bound table is disposed.
		/// </summary>
		private void OnDataTableDisposed( object sender, EventArgs e ) {
			IDW.Reset();
		} //end method OnDataTableDisposed

		private void OnDataWindowItemChanged( object sender, ItemChangedEventArgs e ) {
			// The flag is cleared even when ModifyDataTableColumn throws, so later DataTable edits
			// still reach the DataWindow.
			bProcessingItemChanged = true;
			try {
				// The row is looked up in the primary buffer, and the edited text is assigned to
				// the same-named DataTable column.
				this.ModifyDataTableColumn( e.RowNumber, e.ColumnName, e.Data, DataBuffer.Primary );
			}
			finally {
				bProcessingItemChanged = false;
			}
		} //end method OnDataWindowItemChanged

	} //end class DataSetServices
} //end namespace Sybase.DataWindow 
