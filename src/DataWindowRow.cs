namespace Sybase.DataWindow
{
	using System;
	using DataWindowInterop;

	/// <summary>
	/// Encapsulation of a row in a DW with some consistency with DataRow.
	/// </summary>
	public class DataWindowRow
	{
		#region ----- Class Attributes -----

		private readonly int m_RowNumber;

		private readonly IntPtr m_pDW;
		private readonly Shared SHR;
		private readonly SemanticFunctions SF;
		private readonly DataBuffer m_DataBuffer;

		#endregion Class Attributes

		#region ----- Constructors -----

		/// <summary>
		/// Constructor for row.
		/// </summary>
		internal DataWindowRow(int rowNumber, Shared shr, SemanticFunctions sf, IntPtr pDW, DataBuffer dataBuffer)
		{
			SHR = shr;
			SF = sf;
			m_pDW = pDW;
			m_RowNumber = rowNumber;
			m_DataBuffer = dataBuffer;
		}
		#endregion Class constructors

		#region ----- Public Properties -----

		/// <summary>
		/// The row-level status within this row's buffer.
		/// </summary>
		public RowStatus Status
		{
			get
			{
				return SHR.GetRowStatus(m_pDW, m_RowNumber, m_DataBuffer);
			}
			set
			{
				SHR.SetRowStatus(m_pDW, m_RowNumber, m_DataBuffer, value);
			}
		}

		public object[] Items
		{
			get
			{
				object rowData = SHR.GetRowData(m_pDW, m_RowNumber, m_DataBuffer, false);
				return (object[])rowData;
			}
			set
			{
				SHR.SetRowData(m_pDW, m_RowNumber, m_DataBuffer, value);
			}
		}

		public object[] OriginalItems
		{
			get
			{
				object rowData = SHR.GetRowData(m_pDW, m_RowNumber, m_DataBuffer, true);
				return (object[])rowData;
			}
		}
		#endregion Public properties

		#region ----- Public items Methods -----

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="columnNumber">Column number in DataWindow primary buffer.</param>
		public object this[short columnNumber]
		{
			get
			{
				return SHR.GetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, false);
			}
			set
			{
				SHR.SetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, value);
			}
		}

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="columnNumber">Column number in DataWindow primary buffer.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object this[short columnNumber, bool orig]
		{
			get
			{
				return SHR.GetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, orig);
			}
		}


		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="columnName">Column name in DataWindow primary buffer.</param>
		public object this[string columnName]
		{
			get
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				return SHR.GetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, false);
			}
			set
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				SHR.SetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, value);
			}
		}

		/// <summary>
		/// Value from a DataWindow column.
		/// </summary>
		/// <param name="columnName">Column name in DataWindow primary buffer.</param>
		/// <param name="orig">Fetch modified values or original values, true = Original Values, false = Modified.</param>
		public object this[string columnName, bool orig]
		{
			get
			{
				short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
				return SHR.GetItemValue(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, orig);
			}
		}
		#endregion Public Methods
		
		#region ----- Item Status Property Wrappers -----

		/// <summary>
		/// The status of one item in this row; the setter overloads change that status directly.
		/// </summary>
		public ItemStatus ItemStatus(short columnNumber)
		{
			return SHR.GetItemStatus(m_pDW, m_RowNumber, columnNumber, m_DataBuffer);
		}
		
		public ItemStatus ItemStatus(string columnName)
		{
			short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
			return SHR.GetItemStatus(m_pDW, m_RowNumber, columnNumber, m_DataBuffer);
		}

		public void ItemStatus(short columnNumber, ItemStatus newStatus)
		{
			SHR.SetItemStatus(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, newStatus);
		}

		public void ItemStatus(string columnName, ItemStatus newStatus)
		{
			short columnNumber = SF.GetColumnNumber(m_pDW, columnName);
			SHR.SetItemStatus(m_pDW, m_RowNumber, columnNumber, m_DataBuffer, newStatus);
		}
		#endregion Item Status Property Wrappers
	}
}
