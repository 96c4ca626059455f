using System;
using System.Text;
using System.Data.SqlTypes;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a DataWindow object.
	/// </summary>
	public class dwObject
	{
		/// <summary>
		/// Each Get/SetAttribute call re-parses its syntax into the mutable fields below, so one
		/// instance cannot run two calls concurrently.
		/// </summary>
		private readonly string m_Name;
		private readonly IntPtr m_pDW;
		private readonly IDataWindowBase IDW;
		private readonly Shared SHR;
		private readonly DataWindowInterop.SemanticFunctions SF;
		private readonly DataWindowInterop.Services SVC;
		private dwObjectType m_Type;
		private string m_Syntax;
		private string m_NamedObject;
		private string[] m_SyntaxArray;
		private int m_SyntaxElements;
		private bool m_IsDataWindow = false;
		private bool m_IsData = false;
		private bool m_IsNamedObject = false;
		private int[] m_Values;
		private int m_RowCount;
		private DataBuffer m_DataBuffer;
		private bool m_OriginalData = false;
		private bool m_SelectedRows;
		private GraphicObject m_Gob;

		/// <summary>
		/// Default constructor; should not be used
		/// </summary>
		public dwObject() { }

		/// <summary>
		/// The grid handle comes from the concrete host type, and any other IDataWindowBase
		/// implementation is rejected. The named object must exist unless the name is "DataWindow"
		/// in any case.
		/// </summary>
		internal dwObject(string given_Name, IDataWindowBase given_IDW, DataWindowInterop.SemanticFunctions given_SF, DataWindowInterop.Services given_Services, Shared given_Shared)
		{
			m_Name = given_Name;
			IDW = given_IDW;
			SF = given_SF;
			SHR = given_Shared;
			SVC = given_Services;

			// Determine my dw_ Handle
			// Stores 0 or handle
			if (IDW is DataWindowControl)
				m_pDW = ((DataWindowControl)IDW).pDW;
			else if (IDW is DataStore)
				m_pDW = ((DataStore)IDW).pDW;
			else if (IDW is DataWindowChild)
				m_pDW = ((DataWindowChild)IDW).pDW;
			else throw new InvalidOperationException();

			// Check for the whole DW object first.
			// No point in going through check of all the subobjects.
			if (m_Name.ToUpper() == "DATAWINDOW")
			{
				m_Type = dwObjectType.DataWindow;
				return;
			}

			GraphicObject aGOB = IDW.GetObjectByName(m_Name);
			if (aGOB == null)
			{
				throw new InvalidOperationException(m_Name + " does not exist in this DataWindow object.");
			}
			if (aGOB is GraphicObjectComputedColumn)
			{
				m_Type = dwObjectType.ComputedColumn;
				return;
			}
			else if (aGOB is GraphicObjectColumn)
			{
				m_Type = dwObjectType.Column;
				return;
			}
			else if (aGOB is GraphicObjectButton)
			{
				m_Type = dwObjectType.Button;
				return;
			}
			else if (aGOB is GraphicObjectGraph)
			{
				m_Type = dwObjectType.Graph;
				return;
			}
			else if (aGOB is GraphicObjectPicture)
			{
				m_Type = dwObjectType.Bitmap;
				return;
			}
			else if (aGOB is GraphicObjectReport)
			{
				// A graphic object matching none of these types leaves m_Type at its default
				// value.
				m_Type = dwObjectType.Report;
			}
		}
		
		/// <summary>
		/// Returns the name of the dwObject
		/// </summary>
		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// Returns the type of DataWindow object
		/// </summary>
		public dwObjectType ObjectType
		{
			get { return m_Type; }
		}

		/// <summary>
		/// Returns a value of an object, expression, or the properties of the DataWindow control.
		/// </summary>
		/// <param name="syntax">
		/// Can be a valid data item name in the DataWindow object, a DataWindow expression, or a description string.
		/// </param>
		/// <returns>
		/// The value of the requested portion of the DataWindow object. If funcion not successful, null is returned.
		/// Values are returned as the datatype in which the object, expression, or property is defined.
		/// Use the ObjectType property to determine the type of dwObject, then use the functions available on that object.
		/// </returns>
		public object GetAttribute(string syntax)
		{
			m_Syntax = syntax;

			ParseSyntax(syntax);

			if (m_IsDataWindow)
				return DoDescribe(syntax);

			if (m_IsData)
			{
				object returnArray = GetDataItems();
				return returnArray;
			}

			if (m_IsNamedObject)
			{
				// A named object with no subscript and no SELECTED is treated as a property path
				// and goes straight to Describe.
				if (m_Values == null && !m_SelectedRows)
					return DoDescribe(syntax);

				// A null m_Gob is also read as column data, using the column number looked up by
				// name.
				if (m_Gob == null || m_Gob is GraphicObjectEditableColumn)
				{
					object returnArray = null;
					short colNumber = SF.GetColumnNumber(m_pDW, m_NamedObject);
					returnArray = GetColumnItems(colNumber);
					return returnArray;
				}
				else if (m_Gob is GraphicObjectReport)
				{
					StringBuilder sb = new StringBuilder();

					// Build tail of syntax after report name or array reference [rownumber]
					for (int i = 1; i <= m_SyntaxArray.Length - 1; i++)
					{
						if (m_SyntaxArray[i].ToUpper() != "OBJECT")
						{
							sb.Append( m_SyntaxArray[i] );
							if (i < m_SyntaxArray.Length - 1)
								sb.Append( "." );
						}
					}

					// Check for row number
					DataWindowChild aChild = null;
					if (m_Values != null)
						aChild = SHR.GetNestedChild(m_pDW, m_NamedObject, m_Values[0]);
					else
						aChild = SHR.GetNestedChild(m_pDW, m_NamedObject);

					// The child is freed after the nested call returns, or throws.
					dwObject anObject = aChild.Get_dwObject();

					// Using the rest of the syntax, call the rest of the function on the object
					object obj;
					try
					{
						obj = anObject.GetAttribute( sb.ToString() );
					}
					finally
					{
						SHR.FreeNestedChild(m_pDW, aChild.pDW);
					}

					// Return the object
					return obj;
				}
				else if (m_Gob is GraphicObjectComputedColumn)
				{
					object returnArray = GetComputedItems((GraphicObjectComputedColumn)m_Gob);
					return returnArray;
				}
				else
					throw new MethodFailureException("dwObject", m_NamedObject + " cannot have a data specification.");
			}
			return null;
		}

		/// <summary>
		/// Modifies an aspect of the dwObject by specifying a new value for an attribute of the object, subobject, or control.
		/// </summary>
		/// <param name="syntax">
		/// Describes the attribute of the object, control, or subobject within the DataWindow control to modify
		/// by new value.
		/// </param>
		/// <param name="newValue">
		/// The value to which the specified attribute is set.
		/// </param>
		public void SetAttribute(string syntax, object newValue)
		{
			m_Syntax = syntax;

			ParseSyntax(syntax);

			// Reading the selection flag is only meaningful for Get, so SELECTED in a set path
			// fails before anything is modified.
			if (m_SelectedRows)
				throw new InvalidExpressionException("dwObject", "SELECTED may not be used in SetAttribute.");

			if (m_IsDataWindow)
			{
				DoModify(syntax, newValue);
				return;
			}

			if (m_IsData)
			{
				SetDataItems(newValue);
				return;
			}

			if (m_IsNamedObject)
			{
				if (m_Values == null)
				{
					DoModify(syntax, newValue);
					return;
				}

				if ((m_Gob != null) && (m_Gob is GraphicObjectColumn))
				{
					// A row range or a row and column goes to SetDataItems; one row sets one cell.
					if (m_Values.Length > 1)
						SetDataItems(newValue);
					else
					{
						short colNumber = SF.GetColumnNumber(m_pDW, m_NamedObject);
						SHR.SetItemValue(m_pDW, m_Values[0], colNumber, m_DataBuffer, newValue);
					}
				}
				else if (m_Gob is GraphicObjectReport)
				{
					StringBuilder sb = new StringBuilder();
					for (int i = 1; i <= m_SyntaxArray.Length - 1; i++)
					{
						if (m_SyntaxArray[i].ToUpper() != "OBJECT")
						{
							sb.Append( m_SyntaxArray[i] );
							if (i < m_SyntaxArray.Length - 1)
								sb.Append( "." );
						}
					}
					DataWindowChild aChild = null;
					if (m_Values != null)
						aChild = SHR.GetNestedChild(m_pDW, m_NamedObject, m_Values[0]);
					else
						aChild = SHR.GetNestedChild(m_pDW, m_NamedObject);

					dwObject anObject = aChild.Get_dwObject();
					try
					{
						anObject.SetAttribute(sb.ToString(), newValue);
					}
					finally
					{
						// The report get path frees the child through SHR, while this set path
						// uses SVC.
						SVC.FreeNestedChild(m_pDW, aChild.pDW);
					}
				}
				else
					throw new MethodFailureException("dwObject", m_NamedObject + " cannot have a data specification.");
			}
		}

		/// <summary>
		/// Invokes actions on the dwObject
		/// </summary>
		/// <remarks>
		/// This function is for future use.
		/// </remarks>
		public void Invoke()
		{
			return;
		}

		private string CreateModifyAttribute(object newValue)
		{
			StringBuilder sb;
			// A char is wrapped in single quotes.
			if (newValue is System.Char)
			{
				sb = new StringBuilder("'");
				sb.Append(newValue.ToString());
				sb.Append("'");
				return sb.ToString();
			}
			if (newValue is System.String)
			{
				string str = (string)newValue;
				// YES and NO go unquoted so the grid reads them as keywords. For example, "yes" is
				// sent as "yes", but "Arial" is sent as "'Arial'".
				if (str.ToUpper() == "YES" || str.ToUpper() == "NO")
				{
					return str;
				}
				// Value is a string - check for ' or " inside and surround value accordingly
				char c;
				if (str.IndexOf("'") >= 0)
					c = '\"';
				else
					c = '\'';

				sb = new StringBuilder( c.ToString() );
				sb.Append(str);
				sb.Append(c);
				return sb.ToString();
			}
			else
				return newValue.ToString();
		}
		
		private object DoDescribe(string syntax)
		{
			// Time to call PB for the value now
			string result = SF.Describe(m_pDW, syntax);
			
			// Check for failure
			if (result == System.Convert.ToString('!'))
			{
				throw new MethodFailureException("GetAttribute", "Submitted syntax = " + syntax + "\r\n" +
																"Original syntax = " + m_Syntax);
			}

			return result;
		}

		private void DoModify(string syntax, object newValue)
		{
			string addSpecifier = CreateModifyAttribute(newValue);

			// Time to call modify to set the value
			string result = SF.Modify(m_pDW, syntax + "=" + addSpecifier);
			
			// Check for failure
			if (result != null && result != string.Empty)
			{
				throw new MethodFailureException("SetAttribute", "Error string = " + result +  "\r\n" +
																"Original syntax = " + m_Syntax + "\r\n" + 
																"Original new value = " + newValue.ToString() + "\r\n" +
																" Submitted syntax = " + syntax + "\r\n" +
																" Submitted new value = " + addSpecifier);
			}
		}

		private object GetComputedItems(GraphicObjectComputedColumn GOB)
		{
			short colNumber = SF.GetColumnNumber(m_pDW, m_NamedObject);
			return GetColumnItems(colNumber);
		}

		private object GetColumnItems(short columnNumber)
		{
			if (m_SelectedRows)
			{
				// The selection is counted first to size the array exactly. The fill loop then
				// scans rows 1 through m_RowCount in the same order.
				int SelectedRowCount = GetSelectedRowCount();
				if (SelectedRowCount == 0)
					return null;

				object[] ReturnArray = new object[SelectedRowCount];
				int j = 0;
				for (int i = 1; i <= m_RowCount; i++)
				{
					if (SF.IsSelected(m_pDW, i))
					{
						ReturnArray[j] = SHR.GetItemValue(m_pDW, i, columnNumber, m_DataBuffer, m_OriginalData);
						j++;
					}
				}
				return ReturnArray;
			}
			else 
			{
				// One subscript value means a single row. Two values mean an inclusive row range.
				// For example, [3,5] yields rows 3, 4 and 5 as three values.
				if (m_Values.Length == 1)	// Single Value
				{
					return SHR.GetItemValue(m_pDW, m_Values[0], columnNumber, m_DataBuffer, m_OriginalData);
				}
				else if (m_Values.Length == 2)	// Range of values
				{
					int firstRow = m_Values[0];
					int lastRow = m_Values[1];
					// This assumes lastRow is at least firstRow. A reversed range gives a zero or
					// negative size and the array allocation fails.
					int itemsReturn = (lastRow - firstRow) + 1;
					object[] range = new object[itemsReturn];
						
					int k = firstRow;
					int l = 0;
					while (k <= lastRow)
					{
						range[l] = SHR.GetItemValue(m_pDW, k, columnNumber, m_DataBuffer, m_OriginalData);
						k++;
						l++;
					}
					return range;
				}
			}
			return null;
		}
		
		private object GetDataItems()
		{
			// Simple type means that Row number/data/filter rule/delete rule are not used
			// Available return types are simple object, 1D array or 2D array
			if (m_Values == null && !m_SelectedRows)
			{
				// Return 1D array - all data in whole row, but not as an array of attributes
				object[] ReturnArray = new object[m_RowCount];

				int i = 1;
				int j = 0;
				while (i <= m_RowCount)
				{
					object row = SHR.GetRowData(m_pDW, i, m_DataBuffer, m_OriginalData);
					ReturnArray[j] = row;
					i++;
					j++;
				}
				return ReturnArray;
			}
			else if (m_SelectedRows)
			{
				// Return 1D array - all data in whole row, but not as an array of attributes
				int rows = GetSelectedRowCount();
				if (rows == 0)
					return null;

				object[] ReturnArray = new object[rows];

				rows = 0;
				for (int i = 1; i <= m_RowCount; i++)
				{
					if (SF.IsSelected(m_pDW, i))
					{
						object row = SHR.GetRowData(m_pDW, i, m_DataBuffer, m_OriginalData);
						ReturnArray[rows] = row;
						rows++;
					}
				}
				return ReturnArray;
			} 

			// Check for single/range rows
			// Check for range/single column
			else
			{
				if (m_Values.Length == 1)		// Single Row, all columns
					return SHR.GetRowData(m_pDW, m_Values[0], m_DataBuffer, m_OriginalData);
				
				else if (m_Values.Length == 2)	// Single Row, explicit column
				{
					// With a data path, two subscripts mean row and column. With a column name,
					// the same two values mean a row range.
					object cellValue = SHR.GetItemValue(m_pDW, m_Values[0], (short)m_Values[1], m_DataBuffer, m_OriginalData);
					return cellValue;
				}
				else if (m_Values.Length == 4)	// Range of values required - rows, columns or both
				{
					int startRow = m_Values[0];
					int endRow = m_Values[2];
					int rowRange = (endRow - startRow) + 1;
					short startColumn = (short)m_Values[1];
					short endColumn = (short)m_Values[3];
					short columnRange = (short)((endColumn - startColumn) + 1);

					object[] superArray = new object[rowRange];
					int s = 0;

					for (int i = startRow; i <= endRow; i++)
					{
						object[] cellValues = new object[columnRange];
						short m = 0;
						for (short j = startColumn; j <= endColumn; j++)
						{
							cellValues[m] = SHR.GetItemValue(m_pDW, i, j, m_DataBuffer, m_OriginalData);
							m++;
						}
						superArray[s] = cellValues;
						s++;
					}
					return superArray;
				}
			}
			return null;
		}
		
		private void SetDataItems(object newValue)
		{
			// With no subscript, the grid is emptied and rebuilt. newValue must be an object[] of
			// row arrays, each inserted at position 0 in turn.
			if (m_Values == null)	// All rows, all columns
			{
				SHR.Reset(m_pDW);
				int iRowReturned;
				object[] superArray = (object[])newValue;

				for (int i = 0; i < superArray.Length; i++)
				{
					iRowReturned = SHR.InsertRow(m_pDW, 0);
					m_RowCount = SF.RowCount(m_pDW);
					object[] data = (object[])superArray[i];
					SHR.SetRowData(m_pDW,iRowReturned, m_DataBuffer, data);
				}
			}

			// Check for single/range rows
			// Check for range/single column
			else if (m_Values.Length == 1)	// Single Row, no column specified - all columns in row required
			{
				// newValue must be an object[] holding one value per column of the row.
				SHR.SetRowData(m_pDW, m_Values[0], m_DataBuffer, (object[])newValue);
			}

			else if (m_Values.Length == 2)
			{
				if (m_IsNamedObject)	// Single Column, only rows specified
				{
					int startRow = m_Values[0];
					int endRow = m_Values[1];

					int rowRange = (endRow - startRow) + 1;
					
					object[] cellValues = (object[])newValue;
					
					// A length mismatch is rejected before any cell is written, so a failed call
					// leaves the column unchanged.
					if (cellValues.Length != rowRange)
					{
						throw new ArgumentException("Row range does not equal the number of values specified");
					}

					short hCol = SF.GetColumnNumber(m_pDW, m_NamedObject);
					
					int k = 0;
					for (int i = startRow; i <= endRow; i++)
					{
						SHR.SetItemValue(m_pDW, i, hCol, m_DataBuffer, cellValues[k]);
						k++;
					}
				}
				else	// Single row & column specified
				{
					SHR.SetItemValue(m_pDW, m_Values[0], (short)m_Values[1], m_DataBuffer, newValue);
				}
			}

			else if (m_Values.Length == 4)	// Range of values required - rows, columns or both
			{
				int startRow = m_Values[0];
				int endRow = m_Values[2];
				short startColumn = (short)m_Values[1];
				short endColumn = (short)m_Values[3];

				object[] data;
				int i;
				short j;
				// A single-row range takes a flat array of values. A multi-row range takes an
				// array of row arrays.
				if (startRow == endRow)	// Single row, range of columns
				{
					data = (object[])newValue;
					i = startRow;
					int k = 0;
					for (j = startColumn; j <= endColumn; j++)
					{
						SHR.SetItemValue(m_pDW, i, j, m_DataBuffer, data[k]);
						k++;
					}
				}
				else
				{
					object[] superArray = (object[])newValue;
					int l = 0;
					short m;
					for (i = startRow; i <= endRow; i++)
					{
						data = (object[])superArray[l];
						m = 0;
						for (j = startColumn; j <= endColumn; j++)
						{
							SHR.SetItemValue(m_pDW, i, j, m_DataBuffer, data[m]);
							m++;
						}
						l++;
					}
				}
			}
		}

		private void ParseSyntax(string syntax)
		{
			// All parse state is reset first, because these fields are shared across calls and the
			// code below sets only some of them.
			m_IsDataWindow = false;
			m_IsData = false;
			m_IsNamedObject = false;
			m_OriginalData = false;
			m_SelectedRows = false;
			m_Values = null;
			m_SyntaxArray = syntax.Split('.');
			m_SyntaxElements = m_SyntaxArray.Length;

			// Only an exact "DataWindow" in any case counts as the whole object. A first part that
			// is "data" alone or with a subscript, such as "Data[1]", is a data path; a name such
			// as "data_name" is a named object.
			if (m_SyntaxArray[0].Length == 10 && m_SyntaxArray[0].Substring(0,10).ToUpper() == "DATAWINDOW")
				m_IsDataWindow = true;
			else if (m_SyntaxArray[0].Length >= 4 && m_SyntaxArray[0].Substring(0,4).ToUpper() == "DATA" && (m_SyntaxArray[0].Length == 4 || m_SyntaxArray[0][4] == '['))
				m_IsData = true;
			else
				m_IsNamedObject = true;

			if (m_IsDataWindow)
				return;

			if (m_IsData)
			{
				// For data paths the subscript comes from the whole syntax string, so the first
				// "[" anywhere in it is used.
				m_Values = GetArrayBoundaries(syntax);
				ParseDataSpecifiers();
			}

			if (m_IsNamedObject)
			{
				ParseNamedObject(syntax);
			}
		}

		private void ParseNamedObject(string syntax)
		{
			int indx = 0;
			m_NamedObject = m_SyntaxArray[0];
			string tempName = m_NamedObject;
			
			indx = m_NamedObject.IndexOf('[');
			// The subscript is stripped so the object lookup uses the bare name. For example,
			// "emp_id[2]" becomes "emp_id".
			if (indx > 0)
				tempName = m_NamedObject.Substring(0, indx);

			try 
			{
				m_Gob = SHR.GetObjectByName(m_pDW, tempName);
			}
			catch
			{
				// Pass this back to the user as an argument exception
				throw new ArgumentException( "Invalid object name specified." );
			}

			// See what type the object is:
			if (m_Gob is GraphicObjectColumn || m_Gob is GraphicObjectComputedColumn)
			{
				// Check subscript of name itself
				if (syntax.IndexOf('[') > 0)
				{
					
					m_Values = GetArrayBoundaries(syntax);
					ParseDataSpecifiers();
					// The bare name is restored after parsing, so later column-number lookups do
					// not see the subscript.
					m_NamedObject = tempName;
				}
				
				// Or there may be a subsequent argument, BUT - only if there was no way to
				// construct value boundaries in the subscript reference, syntax like obj.1.2
				if (m_Values == null && m_SyntaxArray.Length > 1)
				{
					if (ParseDataSpecifiers() && !m_SelectedRows)
					{
						m_Values = new int[2];
						m_Values[0] = 1;
						m_Values[1] = m_RowCount;
					}
				}
				return;
			}
			
			if (m_Gob is GraphicObjectReport) // report or child within that
			{
				// A subscript used on a report refers to a row, not a column
				if (indx > 0)
				{
					// The report row subscript is parsed from the first part only, so a subscript
					// deeper in the path does not count as the report row.
					m_Values = GetArrayBoundaries(m_NamedObject);
				}
				m_NamedObject = tempName;
			}
		}

		private bool ParseDataSpecifiers()
		{
			// The buffer and row count default to the primary buffer, so a path without specifiers
			// still reads the visible rows.
			bool validSpecifiers = false;
			// Set up defaults for data, row count
			m_DataBuffer = DataBuffer.Primary;
			m_RowCount = SF.RowCount(m_pDW);

			if (m_SyntaxArray.Length == 1)
			{
				// Just the column name requested
				m_SelectedRows = false;
				m_DataBuffer = DataBuffer.Primary;
				m_RowCount = SF.RowCount(m_pDW);
			}

			if (m_SyntaxArray.Length > 1)
			{
				// Parts are upper-cased in place, so later code comparing these parts sees the
				// upper-case form.
				m_SyntaxArray[1] = m_SyntaxArray[1].ToUpper();
				// Selected is valid for data and column name
				if (m_SyntaxArray[1] == "SELECTED")
				{
				// No DataWindow data area was specified
				// EG obj.SELECTED or data.SELECTED
					m_SelectedRows = true;
					m_DataBuffer = DataBuffer.Primary;
					m_RowCount = SF.RowCount(m_pDW);
					validSpecifiers = true;	// Doubles for data or column
				}
				else if (m_SyntaxArray[1].StartsWith("PRIMARY"))	// Stop at first space in case syntax has space and ORIGINAL/CURRENT
				{
					m_DataBuffer = DataBuffer.Primary;
					m_RowCount = SF.RowCount(m_pDW);
					validSpecifiers = true;
				}
				else if (m_SyntaxArray[1].StartsWith("FILTER"))
				{
					m_DataBuffer = DataBuffer.Filter;
					m_RowCount = SF.FilteredCount(m_pDW);
					validSpecifiers = true;
				}
				else if (m_SyntaxArray[1].StartsWith("DELETE"))
				{
					m_DataBuffer = DataBuffer.Delete;
					m_RowCount = SF.DeletedCount(m_pDW);
					validSpecifiers = true;
				}
				else if (m_SyntaxArray[1].StartsWith("ORIGINAL"))
				{
					m_DataBuffer = DataBuffer.Primary;
					m_RowCount = SF.RowCount(m_pDW);
					m_OriginalData = true;
					validSpecifiers = true;
				}
				else if (m_SyntaxArray[1].StartsWith("CURRENT"))
				{
					m_DataBuffer = DataBuffer.Primary;
					m_RowCount = SF.RowCount(m_pDW);
					m_OriginalData = false;
					validSpecifiers = true;
				}
				else
					// Continue - may be just a row specifier (eg Column.3)
					return false;

				if (m_SyntaxArray.Length > 2)
				{
					m_SyntaxArray[2] = m_SyntaxArray[2].ToUpper();
					if (m_SyntaxArray[2] == "SELECTED")
					{
						m_SelectedRows = true;
						m_RowCount = SF.RowCount(m_pDW);
						validSpecifiers = true;
					}
					else if (m_SyntaxArray[2].StartsWith("ORIGINAL"))
					{
						m_RowCount = SF.RowCount(m_pDW);
						m_OriginalData = true;
						validSpecifiers = true;
					}
					else if (m_SyntaxArray[2].StartsWith("CURRENT"))
					{
						m_RowCount = SF.RowCount(m_pDW);
						m_OriginalData = false;
						validSpecifiers = true;
					}
					else
						throw new MethodFailureException("dwObject", "Syntax error : " + m_Syntax);
				}

				// A fourth part may only be SELECTED, for example "col.Primary.Original.Selected".
				// Any longer path goes unchecked.
				if (m_SyntaxArray.Length == 4)
				{
					m_SyntaxArray[3] = m_SyntaxArray[3].ToUpper();
					if (m_SyntaxArray[3] == "SELECTED")
					{
						m_SelectedRows = true;
						m_RowCount = SF.RowCount(m_pDW);
					}
					else
						throw new MethodFailureException("dwObject", "Syntax error : " + m_Syntax);
				}

			}
			return validSpecifiers;
		}

		private int[] GetArrayBoundaries(string syntax)
		{
			// Find the first [
			int indx;
			string worker;
			string workingSyntax = syntax.ToUpper();
			indx = workingSyntax.IndexOf("[");
			// Check whether there is any array reference
			if (indx < 0)
				return null;
			
			// Only the text between the first "[" and the next "." is parsed. For example,
			// "data[1,2].x" gives "1,2]".
			workingSyntax = workingSyntax.Substring(indx + 1);

			indx = workingSyntax.IndexOf(".");

			if (indx > 0)
				workingSyntax = workingSyntax.Substring(0, indx);

			worker = workingSyntax;
			// Can have array - but only [xx]
			worker = worker.Trim(']');
			string[] indicies = worker.Split(',');
			int[] values = new int[indicies.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = int.Parse(indicies[i]);
			}

			return values;
		}

		/// <summary>
		/// This calls IsSelected on every row from 1 to m_RowCount, so its cost grows with the size
		/// of the buffer.
		/// </summary>
		private int GetSelectedRowCount()
		{
			int SelectedRows = 0;
			for (int i = 1; i <= m_RowCount; i++)
			{
				if (SF.IsSelected(m_pDW, i))
					SelectedRows++;
			}
			return SelectedRows;
		}
	}
}
