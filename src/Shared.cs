/*
 * Runs DataWindow operations on a handle passed in as an IntPtr named pDW. Each method first
 * checks that pDW is not IntPtr.Zero. Where it matters, it also checks the style of the DataWindow
 * held in IDW. It then calls SVC or SF and turns the integer return code into a managed exception,
 * using the DW_RC_* constants and the Choose*Exception helpers. GetItemValue and SetItemValue look
 * up the column type and dispatch to the typed Get/SetItem* methods, converting between boxed CLR
 * values and SqlTypes. Shared state changes what later calls do: DSS (set by Retrieve(DataTable))
 * and DVS with IsBoundToDataTable (set by BindDataView) reroute or refuse many operations, while
 * DbError is cleared before database calls and read back by ChooseDbErrorException afterwards.
 */
using System;
using System.Text;
using System.IO;
using System.Data.SqlTypes;
using System.Collections;
using System.Data;
using System.Data.Common;
using Sybase.PowerBuilder.Db;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Each instance is tied to one IDW, SVC and SF, but pDW is passed to every method instead of
	/// being stored, so calls always act on the handle the caller currently holds.
	/// </summary>
	internal class Shared
	{
		/// <summary>
		/// These codes are compared against the integer results of the SVC and SF calls. DWM_USER
		/// works out to 1024 + 256 = 1280. Several methods accept 1 or any positive rc as success
		/// by their own checks, alongside DW_RC_OK.
		/// </summary>
		internal const int
            WM_USER = 1024,
			//Base DWM code.
			DWM_USER	= WM_USER + 256,
			//Status codes
			DW_RC_OK = 0,
			DW_RC_BADROW = -1,
			DW_RC_BADCOL = -2,
			DW_RC_NOCURRENT = -3,
			DW_RC_BADTYPE = -4,
			DW_RC_BADARG = -5,
			DW_RC_NULL = -6,
			DW_RC_BADEXPR = -7,
			DW_RC_IOERROR = -8,
			DW_RC_CANCEL = -9,
			DW_RC_INVALIDDW = -13,
			DW_RC_INVALIDGRAPH = -14,
			DW_RC_BADINDEX = -15;

		/// <summary>
		/// Class for Services and semantic functions
		/// </summary>
		private DataWindowInterop.Services SVC;
		private DataWindowInterop.SemanticFunctions SF;
		
		/// <summary>
		/// IDataWindowBase
		/// </summary>
		private IDataWindowBase IDW;

		/// <summary>
		/// Set only by Retrieve(DataTable) and never cleared in this class. While it is non-null,
		/// ReselectRow and UpdateData go through it, and DbCancel, SetSqlUpdate and SetSqlSelect
		/// throw.
		/// </summary>
		private DataSetServices DSS;
		/// <summary>
		/// Replaced on each BindDataView after the old instance's event handlers are detached.
		/// DeleteRow and InsertRow delegate to it while IsBoundToDataTable is true, and
		/// SetSqlSelect refuses to run while it is non-null.
		/// </summary>
		private DataViewServices DVS;
		/// <summary>
		/// Becomes true in BindDataView and nothing in this class sets it back to false. While
		/// true, DeleteRow and InsertRow go to DVS. Filter, Sort, ReselectRow, RowsCopy,
		/// RowsDiscard, RowsMove, ResetTransObject, ResetUpdateStatus, GetSqlSelect and UpdateData
		/// throw InvalidOperationException.
		/// </summary>
		private bool IsBoundToDataTable;

		/// <summary>
		/// User database errors
		/// </summary>
		internal DbErrorInfo DbError;

		
		/// <summary>
		/// Leaves SVC, SF and IDW null and both service fields null. Any method that reaches them
		/// then throws NullReferenceException.
		/// </summary>
		internal Shared()
		{
		}
		/// <summary>
		/// The Parameterized Constructor for the class
		/// </summary>
		/// <param name="SVC">Instance of class 'Services'</param>
		/// <param name="IDW">DataWindow object</param>
		/// <param name="SF">Instance of class 'SemanticFunctions'</param>
		internal Shared(DataWindowInterop.Services SVC,IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF)
		{
			this.IDW = IDW;
			this.SVC = SVC;
			this.SF = SF;
			// A new instance starts with no DataTable source and no bound view. It stays that way
			// until Retrieve(DataTable) or BindDataView runs.
			DSS=null;
			DVS=null;
			IsBoundToDataTable = false;
		}
                
		/// <summary>
		/// Reads every column of one row, in column order, through GetItemValue. Null items come
		/// back as null entries, and a Blob column aborts the whole read with an exception.
		/// </summary>
		internal object[] GetRowData ( IntPtr pDW, int rowNumber, DataBuffer buffer, bool orig )
		{
			// Column numbers start at 1 on the DataWindow side, while the array starts at 0, so i
			// and j advance together with j = i - 1. For example, with 3 columns, columns 1..3
			// fill ret[0..2]. A count of 0 gives an empty array.
			short count = SVC.GetColumnCount ( pDW );

			object[] ret = new object[count];
			short j = 0;

			for ( short i = 1; i <= count; ++i, ++j )
				ret[j] = GetItemValue ( pDW, rowNumber, i, buffer, orig );

			return ret;
		}


		/// <summary>
		/// Writes newValues[j] into column j + 1 through SetItemValue, one column at a time. If a
		/// later column fails, the earlier columns have already been written.
		/// </summary>
		internal void SetRowData ( IntPtr pDW, int rowNumber, DataBuffer buffer, object[] newValues  )
		{
			short count = SVC.GetColumnCount ( pDW );
			
			// The length is compared with the column count before any write, so an array of the
			// wrong size changes nothing.
			if ( newValues.Length != count )
			{
				throw new MethodFailureException ( "dwObject", "SetRowData - incorrect number of columns." );
			}
			short j = 0;
			for ( short i = 1; i <= count; ++i, ++j )
			{
				SetItemValue ( pDW, rowNumber, i, buffer, newValues[j] );
			}
		}


		/// <summary>
		/// Returns null for a null item before looking at the type. This means the typed getters
		/// below never hit a Null when .Value is read. Otherwise the column type picks both the
		/// getter and the CLR type of the boxed result.
		/// </summary>
		internal object GetItemValue ( IntPtr pDW, int rowNumber, short columnNumber, DataBuffer buffer, bool orig )
		{
			IntPtr iRet = IntPtr.Zero;
			
			if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("GetItemValue");

			if ( IsItemNull ( pDW, rowNumber, columnNumber, buffer, orig ) )
				return null;
			
			object retValue = null;

			DWDataType colType = SF.GetColumnType(pDW, columnNumber);

			switch ( colType )
			{
				case DataWindowInterop.DWDataType.Integer:
				{
					// Integer columns are read as double and truncated toward zero by the cast.
					// For example, 42.0 gives 42 and 3.9 gives 3.
					double tempvalue = GetItemDouble ( pDW, rowNumber, columnNumber, buffer, orig ).Value;
					int tempint = (int) tempvalue;
					retValue = tempint;
					break;
				}
				
				case DataWindowInterop.DWDataType.UnsignedInteger:
				{
					// The double read back is cast to uint. For example, 7.0 gives 7u, boxed as
					// uint rather than int.
					double tempvalue = GetItemDouble ( pDW, rowNumber, columnNumber, buffer, orig ).Value ;
					uint tempUint = (uint) tempvalue;
					retValue = tempUint ;
					break;
				}

				case DataWindowInterop.DWDataType.Decimal:
				{
					// Decimal columns are read as decimal directly, so their precision does not
					// pass through double.
					decimal tempvalue = GetItemDecimal(pDW, rowNumber, columnNumber, buffer, orig).Value;
                    retValue = tempvalue;
					break;
				}

				case DataWindowInterop.DWDataType.Double:
				{
					double tempvalue = GetItemDouble ( pDW, rowNumber, columnNumber, buffer, orig ).Value;
					retValue = tempvalue;
					break;
				}

				case DataWindowInterop.DWDataType.Real:
				{
					// Real values arrive as double and are narrowed to float. For example, 0.1
					// becomes the nearest float rather than the same double.
					double tempvalue = GetItemDouble ( pDW, rowNumber, columnNumber, buffer, orig ).Value;
                    float tempreal = (float)tempvalue;
                    retValue = tempreal;
					break;
				}

				case DataWindowInterop.DWDataType.String:
				case DataWindowInterop.DWDataType.Char:
				{
					// String and Char columns both box as System.String.
					String tempvalue = GetItemString ( pDW, rowNumber, columnNumber, buffer, orig ).Value;
					retValue = tempvalue;
					break;
				}

				case DataWindowInterop.DWDataType.Date:
				case DataWindowInterop.DWDataType.DateTime:
				case DataWindowInterop.DWDataType.Time:
				{
					// Date, DateTime and Time columns are all read through GetItemDateTime, so
					// each one boxes as a DateTime. The catch maps the SqlNullValueException that
					// GetItemDateTime throws for DW_RC_NULL to null.
					try
					{
						retValue = GetItemDateTime(pDW, rowNumber, columnNumber, buffer, orig);
					}
					catch(SqlNullValueException)
					{
						retValue = null;
					}
					
					break;
				}

				case DataWindowInterop.DWDataType.Blob:
					// Blob values are not returned as objects. Passing DW_RC_BADCOL makes
					// ChooseColumnException produce an InvalidColumnException for this column.
					throw ChooseColumnException ( DW_RC_BADCOL, "GetItemValue", rowNumber, columnNumber);

				default:
					throw new NotSupportedException("Getting value of "+"Column Type:"+colType+"is not supported in GetItemValue method.");
			}

			return retValue;
		}



		/// <summary>
		/// Converts a boxed CLR value to the column's storage type and writes it with the matching
		/// typed setter. A null newValue becomes SetItemNull whatever the column type.
		/// </summary>
		internal void SetItemValue ( IntPtr pDW, int rowNumber, short columnNumber, DataBuffer buffer, object newValue )
		{
			IntPtr iRet = IntPtr.Zero;

			if ( newValue == null )
			{
				SetItemNull ( pDW, rowNumber, columnNumber, buffer );
				return;
			}

			// Set by any branch whose value type does not fit the column. The exception is thrown
			// once, after the switch.
			bool typeError = false;

			DWDataType colType = SF.GetColumnType(pDW, columnNumber);

			switch ( colType )
			{
				case DataWindowInterop.DWDataType.Integer:
				case DataWindowInterop.DWDataType.Real:
				case DataWindowInterop.DWDataType.Double:
				case DataWindowInterop.DWDataType.UnsignedInteger:

					double d = 0;
					if ( newValue is int )
						d = (int) newValue;
					else if ( newValue is short )
						d = (short) newValue;
					else if ( newValue is uint )
						d = (uint) ( newValue );
					else if ( newValue is ushort )
						d = (ushort) ( newValue );
					else if ( newValue is decimal )
						d = decimal.ToDouble((decimal)(newValue));
					else if ( newValue is double )
						d = (double) newValue;
					else if ( newValue is float )
						d = (float) newValue;
					else
						typeError = true;

					if ( ! typeError )
					{
						SqlDouble t = new SqlDouble(d);
						SetItemDouble ( pDW, rowNumber, columnNumber, buffer, t );
					}
					break;
					
				// Decimal columns accept the same seven types. Double and float go through the
				// decimal constructors, which throw OverflowException for NaN, infinities or
				// values beyond decimal's range.
				case DataWindowInterop.DWDataType.Decimal:

					decimal td = new decimal(0);
					if ( newValue is int )
						td = (int) newValue;
					else if ( newValue is short )
						td = (short) newValue;
					else if ( newValue is uint )
						td = (uint) ( newValue );
					else if ( newValue is ushort )
						td = (ushort) ( newValue );
					else if ( newValue is decimal )
						td = (decimal) newValue;
					else if ( newValue is double )
						td = new decimal((double) newValue);
					else if ( newValue is float )
						td = new decimal((float) newValue);
					else
						typeError = true;

					if ( ! typeError )
					{
						SqlDecimal t = new SqlDecimal(td);
						SetItemDecimal ( pDW, rowNumber, columnNumber, buffer, t );
					}
					break;

				// Only an actual string is accepted. A char or a number is not converted and ends
				// in the type error below.
				case DataWindowInterop.DWDataType.String:
				case DataWindowInterop.DWDataType.Char:
					
					if ( newValue is string )
					{
						SqlString t = new SqlString((string) newValue);
						SetItemString ( pDW, rowNumber, columnNumber, buffer, t );
					}
					else
						typeError = true;

					break;

				case DataWindowInterop.DWDataType.Date:
				case DataWindowInterop.DWDataType.DateTime:
				case DataWindowInterop.DWDataType.Time:

					// Only a DateTime is accepted, for Date, DateTime and Time columns alike, and
					// every one is written with SetItemDateTime. The SqlDateTime constructor
					// throws SqlTypeException for a value outside its range.
					if ( newValue is DateTime )
					{
						SqlDateTime t = new SqlDateTime((DateTime) newValue);
						SetItemDateTime ( pDW, rowNumber, columnNumber, buffer, t );
					}
					else
						typeError = true;
			
					break;
					
				// Blob columns cannot be written from an object. DW_RC_BADCOL makes this an
				// InvalidColumnException naming the column.
				case DataWindowInterop.DWDataType.Blob:
					throw ChooseColumnException ( DW_RC_BADCOL, "SetItemValue", rowNumber, columnNumber );

				default:
					throw new NotSupportedException("Setting value of "+"Column Type:"+colType+"is not supported in SetItemValue method.");
			}

			// Raised only after the switch, and before any write was made for this value.
			if ( typeError )
				throw new InvalidOperationException ("Data indexer specified an invalid data type.");
		}

		/// <summary>
		/// Parses Boolean from YesNo string
		/// </summary>
		/// <param name="S">String to be parsed</param>
		/// <returns>Parsed value (true/false)</returns>
		internal static bool ParseBooleanFromYesNo(string S)
		{
			// The comparison uses the upper-cased input, so "yes", "Yes" and "YES" all give true.
			// "Y" or text with spaces falls through to the exception. A null S throws
			// NullReferenceException from ToUpper.
			if(S.ToUpper()=="YES")
				return true;
			else if(S.ToUpper()=="NO")
				return false;
			throw new InvalidOperationException("Invalid input to ParseYesNo : "+S);
		}

		/// <summary>
		/// Parses YesNo string from given Boolean value
		/// </summary>
		/// <param name="B">Input Boolean value</param>
		/// <returns>Parsed string(Yes/No)</returns>
		internal static string ParseYesNoFromBoolean(bool B)
		{
			// Returns the upper-case forms, which ParseBooleanFromYesNo reads back to the same
			// bool.
			if(B)
				return "YES";
			return "NO";
		}

		/// <summary>
		/// Wraps the input in double quotes without escaping. For example, abc becomes "abc", and a
		/// quote already inside the input is left as is. A null input gives just two quote
		/// characters, because StringBuilder.Append ignores a null string.
		/// </summary>
		internal static string QuoteTheString ( string inString )
		{
			StringBuilder sb = new StringBuilder ( "\"" );
			sb.Append ( inString );
			sb.Append ( "\"" );
			return sb.ToString();
		}

		internal static int GetPBColor ( System.Drawing.Color given_Color )
		{
            // Forwards to ColorHelper; GetColorFromPB below makes the reverse call.
            return ColorHelper.ColorToPBColor(given_Color); // DataWindowInterop.ColorHelper
        }
        
        internal static System.Drawing.Color GetColorFromPB ( int ColorRef )
		{
            return ColorHelper.PBColorToColor(ColorRef);
		}

		internal DataSourceType GetDataSourceType(IntPtr pDW)
		{
            // The integer from SVC is cast to DataSourceType with no range check. An unknown value
            // therefore arrives as an unnamed enum value.
            return (DataSourceType) SVC.GetDataSourceType(pDW);
		}

		internal bool UsesADODataTable()
		{
			// True only once Retrieve(DataTable) has created DSS. A view bound through
			// BindDataView leaves DSS null, so this stays false for it.
			if(DSS == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Parse the string in the format given by 
		/// dwGraphicObject and create simple graphic
		/// object. Object Text is stored in 
		/// obj_string
		///		<seealso cref="Sybase.DataWindow.GraphicObject"/>
		/// </summary>
		/// <param name="GobString">String to be parsed</param>
		internal GraphicObject ParseGobString(string GobString)
		{

			GraphicObject GOB=null;

			// A null or empty string yields a plain GraphicObject named "DataWindow", built
			// through the constructor that takes no SF.
			if(GobString == null || GobString == String.Empty)
			{
				GOB = new GraphicObject(IDW, "DataWindow");
				return GOB;
			}

			// Fields are tab-separated. Field 0 is the integer type code, field 1 the object name,
			// and for column-like types an optional field 2 is the column number. For example,
			// "<code>\tcust_id\t3" gives the name cust_id and column 3. A string without a tab
			// throws IndexOutOfRangeException at words[1].
			string[] words = GobString.Split('\t');
			// int.Parse throws FormatException for a non-numeric code. The cast accepts any
			// integer, so an unknown code reaches the default branch.
			GraphicObjectType GOT = (GraphicObjectType)int.Parse(words[0]);
			string Nmcpy = words[1];
			switch (GOT)
			{
					
				case GraphicObjectType.Column:
					
					short ColumnNumber;
					// A missing third field gives column 0 rather than an error. A present but
					// non-numeric field makes short.Parse throw.
					if ( words.Length > 2 )
						ColumnNumber = short.Parse(words[2]);
					else
						ColumnNumber = 0;
					
					GOB = new GraphicObjectEditableColumn(IDW, SF, Nmcpy, ColumnNumber);
					break;

				case GraphicObjectType.Text:
					GOB = new GraphicObjectText(IDW, SF, Nmcpy);
					return GOB;

				case GraphicObjectType.Report:
					GOB = new GraphicObjectReport(IDW, SF, Nmcpy);
					return GOB;

				case GraphicObjectType.Button:
					GOB = new GraphicObjectButton(IDW, SF, Nmcpy);
					return GOB;

				case GraphicObjectType.Bitmap:
					GOB = new GraphicObjectPicture(IDW, SF, Nmcpy);
					return GOB;

				case GraphicObjectType.ComputedColumn:
					
					if ( words.Length > 2 )
						ColumnNumber = short.Parse(words[2]);
					else
						ColumnNumber = 0;
					
					GOB = new GraphicObjectComputedColumn(IDW, SF, Nmcpy);
					break; 

				case GraphicObjectType.Graph:

					GOB = new GraphicObjectGraph(IDW, SF, SVC, Nmcpy);
					return GOB;

				case GraphicObjectType.BlobColumn:

					if ( words.Length > 2 )
						ColumnNumber = short.Parse(words[2]);
					else
						ColumnNumber = 0;
					GOB = new GraphicObjectBlobColumn(IDW, SF, Nmcpy, ColumnNumber);
					break;
                case GraphicObjectType.InkPicture:
                    // Here words[2] is read with no length check, so an ink picture string must
                    // carry a column number.
                    ColumnNumber = short.Parse(words[2]);
                    GOB = new GraphicObjectInkPicture(IDW, SF, Nmcpy, ColumnNumber);
                    break;
				default:

					// Any unrecognized type code still produces a generic GraphicObject carrying
					// the name.
					GOB = new GraphicObject(IDW, SF, Nmcpy);
					break;
			}

			
			return GOB;
		}

		internal static string[] ParseRuntimeLibraryList(string InLibraryList)
		{
			// Null or empty input returns null rather than an empty array, so callers must handle
			// null.
			if((InLibraryList == null)||(InLibraryList.Equals("")))
			{
				return null;
			}
			string list_str = InLibraryList;
			// For example, ";;libs\a.pbl;b.pbd;" loses its outer separators and splits into two
			// entries. An inner empty entry, as in "a.pbl;;b.pbd", stays as an empty string.
			string MyString = list_str.Trim(';'); //Trim All Leading and trailing delimiters (;)
			string[] strarray = MyString.Split(';'); 
			int arraylength = strarray.Length;
			string[] arraynew = new string[arraylength];
			int i;
			for(i = 0 ; i < arraylength ; i++)
			{
				// Keeps only the file-name part of each entry. For example, libs\a.pbl becomes
				// a.pbl, and an empty entry stays empty.
				arraynew[i] = Path.GetFileName(strarray[i]);
			}
			
			return arraynew;

		}

		internal static string[] ParseLibraryList(string InLibraryList)
		{
			// Returns null for null or empty input, just like ParseRuntimeLibraryList.
			if((InLibraryList == null)||(InLibraryList.Equals("")))
			{
				return null;
			}

			string list_str = InLibraryList;
			string MyString = list_str.Trim(';'); //Trim All Leading and trailing delimiters (;)

			// Entries keep their directories. For example, "libs\a.pbl;b.pbd;" gives [libs\a.pbl,
			// b.pbd].
			string[] strarray = MyString.Split(';');

			return strarray;
		}

		internal static IntPtr GetDataWindowObjectPointer(IDataWindowBase DataWindow)
		{
			// Stays IntPtr.Zero for a null argument, so callers receive zero without an exception.
			IntPtr DWPointer = IntPtr.Zero;

			if(DataWindow != null)
			{
				DataWindowControl dwc = DataWindow as DataWindowControl;
				DataStore ds = DataWindow as DataStore;
				DataWindowChild dwchild = DataWindow as DataWindowChild;

				// This optimization avoids reflection when possible
				if ( dwc != null )
					DWPointer = dwc.pDW;
				else if ( ds != null )
					DWPointer = ds.pDW;
				else if ( dwchild != null )
					DWPointer = dwchild.pDW;
				else 	// Unknown custom class, so use reflection
				{
					// For other classes, a parameterless GetObjectHandle method is called by name
					// through reflection.
					Type DW_Type = DataWindow.GetType();
					object[] MyParams = new object[0];
					try
					{
						// The unboxing cast is inside the try. A missing method, a throwing
						// method, or a result that is not an IntPtr all end in IntPtr.Zero.
						DWPointer = (IntPtr)DW_Type.InvokeMember("GetObjectHandle",
							System.Reflection.BindingFlags.InvokeMethod, null, DataWindow, MyParams);
					}
					catch
					{
						DWPointer = IntPtr.Zero;
					}
				}
			}
			return DWPointer;
		}
		
		// Assumes LoadList will be of type : lib1.pbd;lib2.pbl;lib3.pbl
		internal IntPtr LoadDataWindowObject(string LibraryList, string DWName)
		{
			// The list is expected as entries separated by ';', for example lib1.pbd;lib2.pbl.
			// Only the returned handle tells the caller whether loading worked.
			IntPtr pDW = IntPtr.Zero;
			string[] LibList = Shared.ParseLibraryList(LibraryList);
			
			// If We have atleast one Library in this list
			if(LibList != null)
			{
				// The first attempt uses each entry as given, directories included.
				pDW = SVC.LoadDWFromLibraries(LibList, DWName, 0 );
			}

			// The retry uses file names only. When LibraryList is null or empty, both parse calls
			// give null, and that null is passed to SVC.LoadDWFromLibraries.
			if(pDW == IntPtr.Zero)
			{
				// Library load was not successful, could be because 
				// user gave the path to the RTB
				LibList = Shared.ParseRuntimeLibraryList(LibraryList);
				pDW = SVC.LoadDWFromLibraries(LibList, DWName, 0 );
			}
			return pDW;
		}

		// This function checks whether the DWName ends with .psr, if so, 
		// it will load the PSR content by caliing on builtin function 
		// LoadDWFromPSRFile, else it will assume the given input is a DataWindow
		// object and load it from the library List.
		internal IntPtr NarrowDownDataWindowObject(string LibraryList, string DWName,
			out bool DidLoading, out bool ObjectIsPsr, out string PsrFile)
		{
			// The out values start at "nothing attempted". A null or empty DWName returns
			// IntPtr.Zero with false, false and null.
			IntPtr pDW = IntPtr.Zero;
			DidLoading = false;
			ObjectIsPsr = false;
			PsrFile = null;
			
			if(DWName != null && DWName != String.Empty)
			{
				// Only the exact endings .psr and .PSR are matched. A mixed-case ending such as
				// .Psr goes to the library branch instead.
				if(DWName.EndsWith(".psr") || DWName.EndsWith(".PSR"))
				{
					ObjectIsPsr = true;
					pDW = SVC.LoadDWFromPSRFile(DWName);
					PsrFile = DWName;
					// If the path as given fails, the file name alone is tried. PsrFile then holds
					// that shorter name: for example, reports\x.psr is retried as x.psr.
					if(pDW == IntPtr.Zero)
					{
						string PsrName = Path.GetFileName(DWName);
						pDW = SVC.LoadDWFromPSRFile(PsrName);
						PsrFile = PsrName;
					}
					// DidLoading means a load was attempted, not that it succeeded. The caller
					// still has to compare the returned handle with IntPtr.Zero.
					DidLoading = true;
					
				}
				else if(LibraryList != null && LibraryList != String.Empty)
				{
					// Same two-step lookup as LoadDataWindowObject. This branch runs only for a
					// non-empty LibraryList, so the file-name retry here never receives null.
					string[] LibList = Shared.ParseLibraryList(LibraryList);
					// If We have atleast one Library in this list
					if(LibList != null)
					{
						pDW = SVC.LoadDWFromLibraries(LibList, DWName, 0 );
					}

					if(pDW == IntPtr.Zero)
					{
						// Library load was not successful, 
						// just try with the name of list as I have names of intrest
						LibList = Shared.ParseRuntimeLibraryList(LibraryList);
						pDW =  SVC.LoadDWFromLibraries(LibList, DWName, 0 );
					}
					DidLoading = true;
				}
			}
			
			return pDW;
		}

		// Another way to send Library List of the object 
		// This will take precedence over the first one. So please
		// think about it before using it.
		internal void SetLibraries(IntPtr pDW, string LibraryList)
		{
			// Does nothing for a null or empty list or a zero pDW.
			if((LibraryList != null)&&(!LibraryList.Equals("")) && (pDW != IntPtr.Zero))
			{
				string[] LibList;
				string[] TargetList;
		
				LibList = Shared.ParseLibraryList(LibraryList);
				TargetList = Shared.ParseRuntimeLibraryList(LibraryList);

				// The list sent is the full entries followed by their file-name forms. For
				// example, "libs\a.pbl;b.pbd" becomes [libs\a.pbl, b.pbd, a.pbl, b.pbd],
				// duplicates included.
				string[] NewLibList = new string[LibList.Length + TargetList.Length];
				LibList.CopyTo(NewLibList, 0);
				TargetList.CopyTo(NewLibList, LibList.Length);
				SVC.SetLibraries(pDW, NewLibList);
			}
		}

		/// <summary>
		/// Reset the local copy of SqlDbCode anf tet string
		/// </summary>
		internal void ResetDbError()
		{
			// Called just before database calls, so an error saved by an earlier operation is not
			// reported again by ChooseDbErrorException.
			this.DbError = null;
		}

		/// <summary>
		/// Copy the DB error arguements into the local DB error storage
		/// </summary>
		/// <param name="e">DbError event arguments</param>
		internal void SaveDbErrorInfo(DbErrorEventArgs e)
		{
			// Overwrites any earlier saved error. Only the latest one remains until the next
			// ResetDbError.
			this.DbError = new DbErrorInfo(e.SqlDbCode, e.SqlErrorText, e.SqlSyntax, e.Buffer, e.RowNumber);
		}

		/// <summary>
		/// Creates raise DbErrorException or MethodFailureException based on 
		/// whether the DbError has been set
		/// </summary>
		/// <param name="Method"></param>
		internal Exception ChooseDbErrorException(string Method, int rc)
		{
			// With no saved error, rc goes into a MethodFailureException. Otherwise the saved
			// database details are used and rc is dropped.
			if (this.DbError == null)
			{
				// Failure not from the database
				return new MethodFailureException(Method, rc);
			}
			return new DbErrorException(Method, this.DbError.SqlDbCode, this.DbError.SqlErrorText, 
				this.DbError.SqlSyntax, this.DbError.Buffer, this.DbError.RowNumber);
		}

        /// <summary>
        /// Choose the appropriate exception depending on the return code.
        /// </summary>
        /// <param name="rc">Return code</param>
        /// <param name="Method">Calling method</param>
        /// <param name="RowNumber">Row number (argument)</param>
        /// <param name="ColumnNumber">Column number (argument)</param>
        /// <returns></returns>
		internal Exception ChooseColumnException (int rc, string Method, int RowNumber, short ColumnNumber)
		{
			// Four codes map to specific exception types. Every other rc, DW_RC_NULL or positive
			// values included, becomes MethodFailureException. For example, -2 gives
			// InvalidColumnException for ColumnNumber, and -1 gives InvalidRowNumberException for
			// RowNumber.
			if ( rc == DW_RC_BADCOL )
				return new InvalidColumnException ( Method, ColumnNumber );
			else if ( rc == DW_RC_BADARG )		// Somebody sent a bogus pDW
				return new System.ArgumentException ( Method + " specified an invalid argument." );
			else if ( rc == DW_RC_BADTYPE )		// wrong value type like get decimal from an int column
				return new System.InvalidOperationException ( Method + " specified an invalid column type.");
			else if ( rc == DW_RC_BADROW )
				return new InvalidRowNumberException ( Method, RowNumber );
			else
				return new MethodFailureException ( Method, rc );
		}

        /// <summary>
        /// Choose the appropriate exception depending on the return code.
        /// </summary>
        /// <param name="rc">Return code</param>
        /// <param name="Method">Calling method</param>
        /// <param name="RowNumber">Row number (argument)</param>
        /// <param name="ColumnName">Column name (argument)</param>
        /// <returns></returns>
		internal Exception ChooseColumnException (int rc, string Method, int RowNumber, string ColumnName)
		{
			// Same mapping as the column-number overload, except that InvalidColumnException
			// carries the name instead of a number.
			if ( rc == DW_RC_BADCOL )
				return new InvalidColumnException ( Method, ColumnName );
			else if ( rc == DW_RC_BADARG )		// Somebody sent a bogus pDW
				return new System.ArgumentException ( Method + " specified an invalid argument." );
			else if ( rc == DW_RC_BADTYPE )		// wrong value type like get decimal from an int column
				return new System.InvalidOperationException ( Method + " specified an invalid column type.");
			else if ( rc == DW_RC_BADROW )
				return new InvalidRowNumberException ( Method, RowNumber );
			else
				return new MethodFailureException ( Method, rc );
		}

        /// <summary>
        /// Creates and returns NotSupportedException. Depending on the Data window style.
        /// </summary>
        /// <param name="Method">Calling method </param>
        /// <returns></returns>
		internal Exception CreateNotSupportedException(string Method)
		{
			// Uses this instance's own IDW both for the style text and for the
			// DataWindow/DataStore wording.
			return CreateNotSupportedException(Method, IDW);
		}
        /// <summary>
        /// Creates and returns NotSupportedException. Depending on the Data window style.
        /// </summary>
        /// <param name="Method">Calling method</param>
        /// <param name="DW">IDataWindow object.</param>
        /// <returns></returns>
		internal Exception CreateNotSupportedException(string Method, IDataWindowBase DW)
		{
			NotSupportedException nscx;

			// The suffix follows the class of this instance's IDW, while the style comes from DW.
			// So for a target passed from RowsCopy, RowsMove or ShareData, the message pairs the
			// target's style with this object's kind. Any other IDW class gets an empty message.
			if(this.IDW is DataWindowControl)
			{
				nscx = new NotSupportedException(Method + ResHelper.GetString("IDS_IsNotSupported") + DW.Style.ToString()+
					"DataWindow");
			}
			else if(this.IDW is DataStore)
			{
				nscx = new NotSupportedException(Method + ResHelper.GetString("IDS_IsNotSupported") + DW.Style.ToString()+
					"DataStore");
			}
			else
			{
				nscx = new NotSupportedException(String.Empty);
			}

			return nscx;
		}

        /// <summary>
        /// Checks whether the current DataWindow type is invalid.
        /// </summary>
        /// <param name="DW">IDataWindow object</param>
        /// <param name="InvalidTypes">Invalid Datawindow styles</param>
        /// <returns></returns>
		internal bool DataWindowTypeIsInvalid(IDataWindowBase DW, DataWindowStyle[]InvalidTypes)
		{
			// Linear match of DW.Style against the list. An empty list gives false.
			for(int i=0;i<InvalidTypes.Length;i++)
			{
				if(DW.Style == InvalidTypes[i] )
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Checks whether the given row number is in range of the 
        /// DW buffer.
        /// </summary>
        /// <param name="Buffer">DataBuffer</param>
        /// <param name="RowNumber">Row number to be checked</param>
        /// <returns></returns>
		internal bool RowNumberIsValid(DataBuffer Buffer, int RowNumber)
		{
			// Row numbers start at 1. With RowCount 10, rows 1 and 10 pass, while 0 and 11 fail.
			if (RowNumber < 1)
			{
				return false;
			}
			
			// Each buffer is compared with its own count from IDW. A buffer value outside these
			// three cases falls through to false.
			switch (Buffer)
			{
				case DataBuffer.Primary:
					if (RowNumber <= this.IDW.RowCount)
						return true;
					break;
				case DataBuffer.Filter:
					if (RowNumber <= this.IDW.FilteredCount)
						return true;
					break;
				case DataBuffer.Delete:
					if (RowNumber <= this.IDW.DeletedCount)
						return true;
					break;
			}
			return false;
		}
        /// <summary>
        /// Checks whether the given row range is valid in the DW buffer.
        /// </summary>
        /// <param name="Method">Calling method</param>
        /// <param name="Buffer">DataBuffer</param>
        /// <param name="StartRow">Start row</param>
        /// <param name="EndRow">End row</param>
        /// <param name="e">out parameter for the exception</param>
        /// <returns></returns>
		internal bool RowRangeIsValid(string Method, DataBuffer Buffer, int StartRow, int EndRow, out Exception e)
		{
			// Checks run in order: start, then end, then ordering, and e holds only the first
			// failure. For example, StartRow 5 and EndRow 3, both valid, reach the ordering check
			// and give an ArgumentException. Equal start and end form a valid one-row range.
			e = null;
			
			if (!RowNumberIsValid(Buffer, StartRow))
			{
				e = new InvalidRowNumberException(Method, StartRow);
				return false;
			}
			if (!RowNumberIsValid(Buffer, EndRow))
			{
				e = new InvalidRowNumberException(Method, EndRow);
				return false;
			}
			if (StartRow > EndRow)
			{
				e = new ArgumentException("StartRow is greater than EndRow");
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Binds the given DataTable to the specified DataWindow.
        /// 
        /// Gets the default dataview from the DataTable (as DataView)
        /// and calls the BindDataView method
        /// </summary>
        /// <param name="pDW">datawindow</param>
        /// <param name="dataTable">specified datatable</param>
        internal void BindAdoDataTable(IntPtr pDW, DataTable dataTable)
        {
            if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("BindAdoDataTable");

            // Passes the table's DefaultView instance itself, so the binding shares that view
            // object with any other code using DefaultView.
            BindDataView(pDW, dataTable.DefaultView);
        }


        /// <summary>
        /// Binds the given data view to the specified DataWindow.
        /// 
        /// If dwc/DataStore
        /// Detaches the ItemValueChanged and RowFocusChanging event and Initializes
        /// DataViewServices.
        /// 
        /// Calls BindDataView
        /// Refreshes the DataWindow to pick up the changes
        /// </summary>
        /// <param name="pDW">Instance of Datawindow object</param>
        /// <param name="dataView">Dataview object</param>
        internal void BindDataView(IntPtr pDW, DataView dataView)  
        {
            if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("BindAdoDataView");

            // The previous DVS's handlers are detached before it is replaced, so the old instance
            // no longer receives the control's events. Removal works because delegates with the
            // same target and method compare equal. A DataStore has only ItemValueChanged to
            // detach.
            if (DVS != null)
            {
                if (this.IDW is DataWindowControl)
                {

                    DataWindowControl DWC = (DataWindowControl)this.IDW;
                    DWC.ItemValueChanged -= new ItemValueChangedEventHandler(this.DVS.OnItemValueChanged);
                    DWC.RowFocusChanging -= new RowFocusChangingEventHandler(this.DVS.OnDataWindowRowFocusChanging);
                }
                else if (this.IDW is DataStore)
                {
                    DataStore DS = (DataStore)this.IDW;
                    DS.ItemValueChanged -= new ItemValueChangedEventHandler(this.DVS.OnItemValueChanged);
                }
            }
            // If DVS.BindDataView throws, DVS has already been replaced but IsBoundToDataTable
            // keeps its old value, because the flag is set only after binding.
            DVS = new DataViewServices(pDW, this, this.IDW, dataView, this.SVC, this.SF);

            DVS.BindDataView();

            IsBoundToDataTable = true;

            // Retrieve runs after the flag is set. Any DeleteRow or InsertRow reaching this
            // instance during it is already routed to DVS.
            DVS.Retrieve();
        }
		/// <summary>
		/// Collapses the Rows and Columns for Datawindow
		/// </summary>
		/// <param name="pDW">Intance of Datawindow</param>
		/// <param name="row">This is the row whose sub-rows are to be collapsed in a grid treeview. If the DataWindow is a listview 
        /// (GroupSTreeView or GroupTreeView), then this row is the parent row of the child rows which may recursively collapse to the indicated groupLevel.
		/// If the DataWindow is a tree view, then this parameter is ignored.</param>
		/// <param name="groupLevel">This is the level in the listbox or columns in the tree to which Collapse() collapses. 
        /// This is a number between 1 and n where the root row is level 1, as seen in tree view.</param>
		internal void Collapse(IntPtr pDW, int row, int groupLevel)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Collapse");

			// Any style other than TreeView or GridTreeView makes this a silent no-op rather than
			// an error.
			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			rc = SF.Collapse(pDW, row, groupLevel);
			// DW_RC_CANCEL (-9) is a quiet outcome. DW_RC_BADARG becomes ArgumentException, and
			// any other non-zero rc becomes MethodFailureException.
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc == DW_RC_BADARG)
			{
                throw new System.ArgumentException("Invalid argument for Collapse.");
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("Collapse failed.", rc );
			}
		}

        /// <summary>
        /// Collapses all rows in a tree view or grid treeview
        /// </summary>
        /// <param name="pDW"></param>
        internal void CollapseAll(System.IntPtr pDW)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Collapse");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			// Only DW_RC_CANCEL and DW_RC_OK avoid an exception. DW_RC_BADARG is not singled out
			// here and also becomes MethodFailureException.
			rc = SF.CollapseAll(pDW);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("CollapseAll failed.", rc );
			}
		}

		internal void CollapseAllChildren(IntPtr pDW, int row, int groupLevel)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("CollapseAllChildren");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			// Same style gate and return-code mapping as Collapse, with row and groupLevel passed
			// through unchecked.
			rc = SF.CollapseAllChildren(pDW, row, groupLevel);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc == DW_RC_BADARG)
			{
				throw new System.ArgumentException("Invalid argument for CollapseAllChildren.");
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("CollapseAllChildren failed.", rc );
			}
		}

		internal void CollapseLevel(IntPtr pDW, int level)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("CollapseLevel");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			// As in CollapseAll, every code other than OK and CANCEL becomes
			// MethodFailureException.
			rc = SF.CollapseLevel(pDW, level);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("CollapseLevel", rc );
			}
		}

		internal void DbCancel(IntPtr pDW)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("DbCancel");

			// Refused whenever DSS exists, before SF is reached. A view bound through BindDataView
			// alone does not trigger this check.
			if(this.DSS != null)
				throw new InvalidOperationException("DbCancel is invalid when the data source is an ADO DataTable.");

			rc = SF.DBCancel(pDW);
			// Both 0 and 1 count as success.
			if (rc == DW_RC_OK || rc == 1)
				return;
			if (rc == DW_RC_BADEXPR) // UpdateError dialog box or Interrupt callback function returned canceled
				throw new DbErrorException("DbCancel");
			if (rc == DW_RC_NOCURRENT)  // no current SQL database connection.
				throw new InvalidOperationException("DbCancel was called when no transaction was connected.");
			throw new MethodFailureException("DbCancel", rc );
		}

		internal void DeleteRow(IntPtr pDW, int Row)
		{
			// This overload always targets the Primary buffer.
			DeleteRow ( pDW, Row, DataBuffer.Primary );
        }

		internal void DeleteRow(IntPtr pDW, int Row, DataBuffer buffer)
		{
			int rc = 0;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("DeleteRow");

			// A bound DataWindow sends the delete to DVS before the Crosstab check runs. The
			// buffer argument is not passed on in that path.
			if(IsBoundToDataTable)
			{
				DVS.DeleteRow(Row);
				return;
			}

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("DeleteRow");
				throw NSE;
			}
			
			rc = SF.DeleteRow(pDW, Row, (short) buffer);
			if (rc == DW_RC_OK || rc == 1) // rc = Returns OK(1),no rows deleted, and missing update properties(0). The latter is common (issue; consider checking the properties when a Datastore is set in code).
				return;
			if (rc == DW_RC_BADROW)
				throw new InvalidRowNumberException("DeleteRow", Row);
			throw new MethodFailureException("DeleteRow", rc );
		}

		internal string Describe(IntPtr pDW, string Syntax)
		{
		 	// This technically should be valid, the user is saying a string of length 0 describes
			// no characteristics.  We should return an empty string
			string retstring;
			
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Describe");

			// A null Syntax is refused, while an empty one still reaches SF.
			if (Syntax == null)
				throw new ArgumentNullException("Syntax");
			
			retstring = SF.Describe(pDW, Syntax);
			// Only a result of exactly "!" is treated as failure. It becomes an ArgumentException
			// with message "Describe" and parameter name "Syntax". Any other string, empty
			// included, is returned unchanged.
			if (retstring == "!")
				throw new ArgumentException("Describe", "Syntax");
			
			return retstring;
		}

		internal void Expand(IntPtr pDW, int row, int groupLevel)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Expand");

			// Same as Collapse: non-tree styles return quietly, CANCEL is a no-op, and BADARG
			// becomes ArgumentException.
			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			rc = SF.Expand(pDW, row, groupLevel);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc == DW_RC_BADARG)
			{
				throw new System.ArgumentException("Invalid argument for Expand.");
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("Expand failed.", rc );
			}
		}

		internal void ExpandAll(IntPtr pDW)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Expand");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;
			
			// As in CollapseAll, only OK and CANCEL avoid MethodFailureException.
			rc = SF.ExpandAll(pDW);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("ExpandAll failed.", rc );
			}
		}

		internal void ExpandAllChildren(IntPtr pDW, int row, int groupLevel)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ExpandAllChildren");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;

			// row and groupLevel go to SF unchecked. Range problems come back as DW_RC_BADARG and
			// are reported as ArgumentException.
			rc = SF.ExpandAllChildren(pDW, row, groupLevel);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc == DW_RC_BADARG)
			{
				throw new System.ArgumentException("Invalid argument for ExpandAllChildren.");
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("ExpandAllChildren failed.", rc );
			}
		}

		internal void ExpandLevel(IntPtr pDW, int level)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ExpandLevel");

			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return;
			
			// The level is not range-checked here, and any failure code becomes
			// MethodFailureException.
			rc = SF.ExpandLevel(pDW, level);
			if(rc == DW_RC_CANCEL)
			{
				return;
			}
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("ExpandLevel failed.", rc );
			}
		}

		internal void Filter(IntPtr pDW)
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Filter");

			// The bound check comes before the style check, so a bound Composite throws instead of
			// returning.
			if(IsBoundToDataTable)
				throw new InvalidOperationException("Filter is not valid when bound to an ADO DataTable.");

			// A Composite DataWindow returns without applying any filter.
			if (this.IDW.Style == DataWindowStyle.Composite) 
				return;

			rc = SF.Filter(pDW);  
			// Any non-negative rc counts as success.
			if (rc == DW_RC_OK || rc > 0)
				return;
			throw new MethodFailureException("Filter", rc );
		}

		internal int FindRow(IntPtr pDW, string Expression, int BeginRow, int EndRow)
		{
			int rc=0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("FindRow");
			// A null expression gives ArgumentNullException, and an empty one gives
			// InvalidExpressionException.
			if (Expression == null)
				throw new ArgumentNullException("Expression");
			if( Expression == String.Empty ) 
				throw new InvalidExpressionException("Expression");
			// Begin and end rows of 0 are allowed through. Only negatives are refused here, and
			// bounds beyond the row count are left to SF.
			if (BeginRow < 0) 
				throw new InvalidRowNumberException("FindRow", BeginRow);
			if (EndRow < 0) 
				throw new InvalidRowNumberException("FindRow", EndRow);
            
			rc = SF.Find(pDW, Expression, BeginRow, EndRow);
			// Any rc of 0 or above is returned to the caller. DW_RC_BADARG is reported as an
			// invalid expression rather than an invalid argument.
			if (rc == DW_RC_OK || rc > 0)
				return rc;
			if (rc == DW_RC_BADARG)
				throw new InvalidExpressionException("FindRow", Expression);
			throw new MethodFailureException("FindRow", rc);
		}

		internal int FindGroupChange(IntPtr pDW, int Row, short GroupLevel)
		{
			int rc=0;
			
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("FindGroupChange");
			// GroupLevel 0 passes. Row must be a valid Primary row, so with RowCount 0 every Row
			// fails.
			if (GroupLevel < 0)
				throw new ArgumentOutOfRangeException("GroupLevel");
			if (!RowNumberIsValid(DataBuffer.Primary, Row))
				throw new InvalidRowNumberException("FindGroupChange", Row);

			rc = SF.FindGroupChange(pDW, Row, GroupLevel);
			if (rc == DW_RC_OK || rc > 0)
				return rc;
			throw new MethodFailureException("FindGroupChange", rc);
		}

		/// <summary>
		/// RowNumber and ColumnNumber are passed by ref to SF, so the caller sees whatever values
		/// SF leaves in them, even if this method then throws.
		/// </summary>
		internal void FindNextRequiredColumn(IntPtr pDW, ref int RowNumber, ref short ColumnNumber, DataBuffer Buffer, bool UpdateOnly)
		{
			int rc=0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("FindRequired");
			// The Delete buffer is refused before SF is called.
			if (Buffer == DataBuffer.Delete)
				throw new ArgumentOutOfRangeException("Buffer", Buffer, "FindRequired specified the Delete buffer.");
			
			rc = SF.FindNextRequiredColumn(pDW, ref RowNumber, ref ColumnNumber, (short)Buffer, UpdateOnly);
			         
			if (rc == DW_RC_OK)
				return;
			throw new MethodFailureException("FindRequired", rc);
		}

		internal DataWindowChanges GetChanges ( IntPtr pDW, ref int rowCount )
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetChanges");

			// Only two result shapes are accepted. A positive rc with bytes becomes rowCount with
			// those bytes; rc 0 with null gives an empty DataWindowChanges. For example, rc 0 with
			// an array or rc 3 with null both throw, leaving rowCount untouched.
			byte[] changeBytes = SF.GetChanges(pDW, ref rc);
			
			if ( rc > 0 && changeBytes != null )
			{
				rowCount = rc;
				return new DataWindowChanges(changeBytes);
			}
			else if ( rc == 0 && changeBytes == null )
			{
				rowCount = rc;
				return new DataWindowChanges((byte[])null);
			}
			else
				throw new MethodFailureException("GetChanges", rc);
		}

		/// <summary>
		/// Keeps one DataWindowChild wrapper per lower-cased name in the caller's ChildDataWindows
		/// table, so repeated calls for the same child return the same object.
		/// </summary>
		internal DataWindowChild GetChild(IntPtr pDW, string ChildName, Hashtable ChildDataWindows)
		{
			IntPtr GotChild = IntPtr.Zero;
            IntPtr istrr = IntPtr.Zero;
			DataWindowChild dwc = null;
			
			if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("GetChild");

			if (ChildName == null)
				throw new ArgumentNullException("ChildName");
			
			SF.GetChild(pDW, ChildName, ref GotChild , ref istrr);
			if(GotChild != IntPtr.Zero)
			{
				// Keys are lower-cased, so names that differ only in case share one entry.
				ChildName = ChildName.ToLower();
				dwc = (DataWindowChild) ChildDataWindows[ChildName];
				if(dwc != null)
				{
					// Corresponding DataWindowChild exists, update the handle
					// this is because in the event of switching data diw, the handle 
					// willbe changed.
					if(dwc.pDW != GotChild)
					{
						// The wrapper is updated in place, so callers holding it from an earlier
						// call also see the new handle.
						dwc.pDW = GotChild;
					}
				}
				else
				{
					// Corresponding DataWindowChild does not exist, create a new one.
					dwc = new DataWindowChild(GotChild, SVC, SF );
					// The new wrapper is stored under the lower-cased name that later lookups use.
					ChildDataWindows.Add(ChildName, dwc);
				}
			}
			else
			{
				if(ChildName != null)
				{
					ChildName = ChildName.ToLower();
					dwc = (DataWindowChild)ChildDataWindows[ChildName];
				}
				// A Child DW could be removed from parent under certain circumstances. If so,
				// dropdown dw handles will become dangerous and will cause DW to crash.
				if(dwc != null)
				{
					// The old entry is removed before throwing, so a later successful GetChild
					// builds a fresh wrapper instead of reusing the previous handle.
					ChildDataWindows.Remove(ChildName);
				}
				// The exception receives the lower-cased name.
				throw new ChildNotFoundException(ChildName);
			}
			return dwc;
		}

		// Support for DataWindow Child Nesting functionality
		internal DataWindowChild GetNestedChild(IntPtr pDW, String ChildName)
		{
			IntPtr GotChild = IntPtr.Zero;
			IntPtr istrr = IntPtr.Zero;
			DataWindowChild dwc = null;
			
			// No handle or name checks and no caching. Every call builds a new DataWindowChild
			// around whatever handle comes back, IntPtr.Zero included.
			SVC.GetNestedChild(pDW, ChildName, ref GotChild , ref istrr);
			dwc = new DataWindowChild(GotChild, SVC, SF );
			return dwc;
		}

		// Support for DataWindow RowNumber for Nest Arg Child Datawindows
		internal DataWindowChild GetNestedChild(IntPtr pDW, String ChildName, Int32 RowNumber)
		{
			IntPtr GotChild = IntPtr.Zero;
			IntPtr istrr = IntPtr.Zero;
			DataWindowChild dwc = null;
			
			// Differs from the overload above only in passing RowNumber through to SVC.
			SVC.GetNestedChild(pDW, ChildName, RowNumber, ref GotChild , ref istrr);
			dwc = new DataWindowChild(GotChild, SVC, SF );
			return dwc;
		}

		// Frees the nested child DW from the parent DW.
		internal void FreeNestedChild(IntPtr pDW, IntPtr nest_pDW)
		{
			SVC.FreeNestedChild(pDW, nest_pDW);
		}

        /// <summary>
        /// Returns the column focus of the DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <returns></returns>
		internal short GetColumnNumber(IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetColumn");

			// SF's answer is returned as is, with no return-code mapping.
			short ColumnNumber = SF.GetColumn(pDW);
			return ColumnNumber;
		}

        /// <summary>
        /// Returns the name of the column with focus in a DataWindow
        /// </summary>
        /// <param name="pDW"></param>
        /// <returns></returns>
		internal string GetColumnName(IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetColumnName");

			string cName = SF.GetColumnName(pDW);
			// A null name is returned as String.Empty, so callers get a string in every case.
			if(cName == null)
			{
				cName = String.Empty;
			}

			return cName;
		}

		internal GraphicObjectColumn GetColumnObjectByNumber(IntPtr pDW, short ColumnNumber)
		{
			GraphicObjectColumn GOC = null;
			string ObjStr;
			IntPtr iRet=IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetColumnObjectByNumber");

			// Numbers below 1 are refused before SF is called.
			if(ColumnNumber < 1)
				throw new InvalidColumnException("GetColumnObjectByNumber", ColumnNumber);

			// The result code comes back in an IntPtr and is read with ToInt32. Any value of 0 or
			// more means ObjStr can be parsed.
			ObjStr =  SF.GetColumnObjectByNumber(pDW, ColumnNumber, ref iRet);

			if(iRet.ToInt32() >= 0)
			{
				// The cast throws InvalidCastException if ParseGobString produces something other
				// than a GraphicObjectColumn.
				GOC = ( GraphicObjectColumn ) ParseGobString( ObjStr ) ;
				return GOC;
			}

			if(iRet.ToInt32() == DW_RC_BADCOL)
			{
				throw new InvalidColumnException("GetColumnObjectByNumber", ColumnNumber);
			}

			throw new MethodFailureException("GetColumnObjectByNumber", iRet.ToInt32());
		}

        /// <summary>
        /// Gets the full state of the DataWindow and returns it in the 
        /// DataWindowFullState object
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
		internal DataWindowFullState GetFullState ( IntPtr pDW, ref int rowCount )
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetFullState");

			byte[] fullStateBytes = SF.GetFullState(pDW, ref rc );
			// Unlike GetChanges, rc 0 with data is accepted, while a null array fails even when rc
			// is 0.
			if(rc >= 0 && fullStateBytes != null)
			{
				rowCount = rc;
				return new DataWindowFullState(fullStateBytes);
			}

			// No rc is passed into this exception, so the caller cannot see which code failed.
			throw new MethodFailureException("GetFullState");
		}	
		
        /// <summary>
        /// Retrieves DateTime data from a DataWindow. This function has different 
        /// overloaded version.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemDate(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDate");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// DW_RC_NULL is reported by throwing SqlNullValueException rather than by returning a
			// value. GetItemSqlDate turns that back into SqlDateTime.Null. Other non-zero codes go
			// through ChooseColumnException.
			Retvalue = SF.GetItemDate(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue );
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();
			
			Exception ex = ChooseColumnException((int)rc, "GetItemDate", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Retrieves sqlDateTime data from a DataWindow. 
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlDate(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				// Only SqlNullValueException is caught. Row and column errors still propagate, and
				// a DateTime outside SqlDateTime's range makes the constructor throw
				// SqlTypeException.
				DateTime temp = this.GetItemDate(pDW, RowNumber, ColumnName, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}

			return Retvalue;
		}
        
        /// <summary>
        /// Retrieves DataTime data from a DataWindow. 
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemDate(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDate");
			
			// This overload skips the name check. The range of ColumnNumber is left to SF, and
			// DW_RC_BADCOL maps to InvalidColumnException.
			Retvalue = SF.GetItemDate(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue );
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();

			Exception ex = ChooseColumnException((int)rc, "GetItemDate", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves sqlDateTime data from a DataWindow. 
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlDate(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				// Same null mapping as the name overload above, built on the column-number
				// GetItemDate.
				DateTime temp = this.GetItemDate(pDW, RowNumber, ColumnNumber, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}
			return Retvalue;
		}

        /// <summary>
        /// Retrieves DateTime data from a DataWindow. This function has different 
        /// overloaded version.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemDateTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDateTime");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// Follows the same rule as GetItemDate: a null item raises SqlNullValueException
			// instead of returning a value.
			Retvalue =  SF.GetItemDateTime(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();

			Exception ex = ChooseColumnException((int)rc, "GetItemDateTime", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDateTime data from a DataWindow. 
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlDateTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				// Turns the null exception into SqlDateTime.Null and lets every other exception
				// propagate.
				DateTime temp = this.GetItemDateTime(pDW, RowNumber, ColumnName, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}

			return Retvalue;
		}

        /// <summary>
        /// Retrieves DateTime data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemDateTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDateTime");

			// GetItemValue reads Date, DateTime and Time columns through this overload and catches
			// its SqlNullValueException.
			Retvalue =  SF.GetItemDateTime(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();
			
			Exception ex = ChooseColumnException((int)rc, "GetItemDateTime", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDateTime data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlDateTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				// Wraps the result in SqlDateTime, mapping only the null case to SqlDateTime.Null.
				DateTime temp = this.GetItemDateTime(pDW, RowNumber, ColumnNumber, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}
			return Retvalue;
		}

        /// <summary>
        /// Retrieves decimal data from a DataWindow. This function has different 
        /// overloaded version.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDecimal GetItemDecimal(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			decimal Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDecimal");

			// Unlike the date getters, a null item comes back as SqlDecimal.Null rather than an
			// exception.
			Retvalue =  SF.GetItemDecimal(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlDecimal(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlDecimal.Null;
			
			Exception ex = ChooseColumnException((int)rc, "GetItemDecimal", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves decimal data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDecimal GetItemDecimal(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			decimal Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDecimal");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");
			
			// Name variant: a null ColumnName is refused first, then the same OK, NULL and error
			// mapping applies.
			Retvalue =  SF.GetItemDecimal(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlDecimal(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlDecimal.Null;

			Exception ex = ChooseColumnException((int)rc, "GetItemDecimal", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDouble data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDouble GetItemDouble(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			double Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDouble");

			// A null item returns SqlDouble.Null. GetItemValue reads .Value on the result only
			// after IsItemNull has ruled that out.
			Retvalue = SF.GetItemDouble(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlDouble(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlDouble.Null;
			
			Exception ex = ChooseColumnException((int)rc, "GetItemDouble", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDouble data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDouble GetItemDouble(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			double Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemDouble");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");
			
			// A null name is refused before SF is called. Return codes map exactly as in the
			// number overload.
			Retvalue =  SF.GetItemDouble(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlDouble(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlDouble.Null;

			Exception ex = ChooseColumnException((int)rc, "GetItemDouble", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Get the status of a record, (new, modified, or not modified) for use with update 
        /// methods of the DataWindow class.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <returns></returns>
		internal ItemStatus GetItemStatus(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer)
		{
			short rc = 0;
			ItemStatus Retvalue = ItemStatus.NotModified;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemStatus");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// A negative short is an error code and is widened for ChooseColumnException. Zero and
			// positive values are cast straight to ItemStatus.
			rc = SF.GetItemStatus(pDW, RowNumber, ColumnName, (short) Buffer);
			if (rc < 0)
			{
				Exception ex = ChooseColumnException(rc, "GetItemStatus", RowNumber, ColumnName);
				throw ex;
			}
			
			Retvalue = (ItemStatus)rc;
			return Retvalue;
		}

        /// <summary>
        /// Get the status of a record, (new, modified, or not modified) for use with update 
        /// methods of the DataWindow class.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns></returns>
		internal ItemStatus GetItemStatus(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer)
		{
			short rc = 0;
			ItemStatus Retvalue = ItemStatus.NotModified;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemStatus");

			// Column 0 is refused here, while GetRowStatus passes 0 to the same SF call.
			if(ColumnNumber < 1)
				throw new InvalidColumnException("GetItemStatus", ColumnNumber);

			rc = SF.GetItemStatus(pDW, RowNumber, ColumnNumber, (short) Buffer);
			if (rc < 0)
			{
				Exception ex = ChooseColumnException((int)rc, "GetItemStatus", RowNumber, ColumnNumber);
				throw ex;
			}

			Retvalue = (ItemStatus)rc;
			return Retvalue;
		}

        /// <summary>
        /// Retrieves String data from a DataWindow..
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlString GetItemString(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			string Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemString");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// A null item gives SqlString.Null, which is different from an empty string.
			Retvalue =  SF.GetItemString(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlString(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlString.Null;

			Exception ex = ChooseColumnException((int)rc, "GetItemString", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Retrieves String data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlString GetItemString(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			string Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemString");

			// GetItemValue reads String and Char columns through this overload, after IsItemNull
			// has returned false.
			Retvalue =  SF.GetItemString(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return new SqlString(Retvalue);
			if (rc.ToInt32() == DW_RC_NULL)
				return SqlString.Null;

			Exception ex = ChooseColumnException((int)rc, "GetItemString", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves Time data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{		
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemTime");

			// As with the date getters, DW_RC_NULL raises SqlNullValueException instead of
			// returning a value.
			Retvalue =  SF.GetItemTime(pDW, RowNumber, ColumnNumber, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();
			
			Exception ex = ChooseColumnException((int)rc, "GetItemTime", RowNumber, ColumnNumber);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDateTime data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				// Time values come back as DateTime and are wrapped in SqlDateTime, with null
				// mapped to SqlDateTime.Null.
				DateTime temp = this.GetItemTime(pDW, RowNumber, ColumnNumber, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}

			return Retvalue;
		}

        /// <summary>
        /// Retrieves Time data from a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal DateTime GetItemTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			DateTime Retvalue;
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetItemTime");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// A null name is refused before SF is called. The null and error handling matches the
			// number overload.
			Retvalue =  SF.GetItemTime(pDW, RowNumber, ColumnName, ref rc, (short) Buffer, OriginalValue);
			if (rc.ToInt32() == DW_RC_OK)
				return Retvalue;
			if (rc.ToInt32() == DW_RC_NULL)
				throw new SqlNullValueException();
			
			Exception ex = ChooseColumnException((int)rc, "GetItemTime", RowNumber, ColumnName);
			throw ex;
		}

        /// <summary>
        /// Retrieves SqlDateTime data from a DataWindow..
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Buffer"></param>
        /// <param name="OriginalValue"></param>
        /// <returns></returns>
		internal SqlDateTime GetItemSqlTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, bool OriginalValue)
		{
			SqlDateTime Retvalue;
			try
			{
				DateTime temp = this.GetItemTime(pDW, RowNumber, ColumnName, Buffer, OriginalValue);
				Retvalue = new SqlDateTime(temp);
			}
			catch(SqlNullValueException)
			{
				Retvalue = SqlDateTime.Null;
			}

			return Retvalue;
		}

        /// <summary>
        /// Finds the next DataWindow row that has been modified.
        /// </summary>
        /// <param name="pDW">Instance of datawindow</param>
        /// <param name="RowNumber">Search starts from this row</param>
        /// <param name="Buffer">Buffer to be searched</param>
        /// <returns>returns next modified row</returns>
		internal int FindNextModifiedRow(IntPtr pDW, int RowNumber, DataBuffer Buffer)
		{		
			int rc=0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetNextModifiedRow");
			// A start of 0 is accepted, and only negative values are refused.
			if(RowNumber < 0)
				throw new InvalidRowNumberException("FindNextModifiedRow", RowNumber);

			rc = SF.GetNextModifiedRow(pDW, RowNumber, (short) Buffer);
			// Any rc of 0 or more is returned unchanged to the caller.
			if (rc == DW_RC_OK || rc > 0)
				return rc;
			throw new MethodFailureException("FindNextModifiedRow", rc );
		}

        /// <summary>
        /// Retrieves the DataWindow object specification of a graphic object as a string.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
		internal GraphicObject GetObjectByName(IntPtr pDW, string Name)
		{
			GraphicObject GraphObj = null;
			IntPtr rc=IntPtr.Zero;
			string obj_info;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetObjectByName");

			if (Name == null)
				throw new ArgumentNullException("Name argument cannot be null.");

			// Both null and empty names are refused before SF is called.
			if (Name == String.Empty)
				throw new ArgumentException("GetObjectByName", "No object name submitted.");
			
			obj_info = SF.GetObjectByName(pDW, Name, ref rc);

			// Any non-negative code means obj_info can be parsed. ParseGobString picks the
			// returned subclass from the type field.
			if(rc.ToInt32() >= 0)
			{
				GraphObj = this.ParseGobString(obj_info);
				return GraphObj;
			}
			
			// Only DW_RC_BADARG is reported as a bad name. Other negative codes give a
			// MethodFailureException without the code.
			if(rc.ToInt32() == DW_RC_BADARG)
				throw new ArgumentException("GetObjectByName", "Given name = " + Name);

			throw new MethodFailureException("GetObjectByName");

		}

        /// <summary>
        /// Retrieves properties of a DataWindow
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="Syntax"></param>
        /// <returns></returns>
		internal string GetProperty(IntPtr pDW, string Syntax)
		{
			string retstring;
 
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetProperty");
			if (Syntax == null)
				throw new ArgumentNullException("Syntax");
			
			// Same call and "!" check as Describe. Only the method name in the exception differs.
			retstring = SF.Describe(pDW, Syntax);
			if (retstring == "!")
				throw new ArgumentException("GetProperty", "Syntax");

			return retstring;
		}

        /// <summary>
        /// Gets the row number of the specified row 'id'.
        /// (RowIds are stored in memory)
        /// </summary>
        /// <param name="pDW">datawindow instance</param>
        /// <param name="RowId">rowid in memory</param>
        /// <param name="Buffer"></param>
        /// <returns></returns>
		internal int GetRowFromRowId(IntPtr pDW, int RowId, DataBuffer Buffer)
		{
			int rc;
			IntPtr istrr = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetRowFromRowId");
			
			rc = SF.GetRowFromRowID(pDW, RowId, (short) Buffer, ref istrr);
			// Only positive results are row numbers. 0 and DW_RC_BADROW both become
			// ArgumentException with parameter name RowId.
			if (rc > 0)
				return rc;
			if (rc == 0)
				throw new ArgumentException("GetRowFromRowId", "RowId");
			if (rc == DW_RC_BADROW)
				throw new ArgumentException ("GetRowFromRowId", "RowId");
			throw new MethodFailureException("GetRowFromRowId", rc);
 		}

		internal int GetRowIdFromRow(IntPtr pDW, int RowNumber, DataBuffer Buffer)
		{
			int rc;
            IntPtr istrr = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
                throw new DataWindowNotCreatedException("GetRowIdFromRow");

			rc = SF.GetRowIdFromRow(pDW, RowNumber, (short) Buffer, ref istrr);
			// Only a positive id is returned. DW_RC_BADROW is reported against RowNumber, and
			// other codes become MethodFailureException.
			if (rc > 0)
				return rc;
			if (rc == DW_RC_BADROW)
				throw new InvalidRowNumberException("GetRowIdFromRow", RowNumber);
			throw new MethodFailureException("GetRowIdFromRow", rc );
		}

        /// <summary>
        /// Get the status of a row for use with update methods of the DataWindow class.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="Buffer"></param>
        /// <returns></returns>
		internal RowStatus GetRowStatus(IntPtr pDW, int RowNumber, DataBuffer Buffer)
		{
			short rc=0;
			RowStatus Retvalue = RowStatus.NotModified;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetRowStatus");

			// Passes column 0 to the item-status call and casts the result to RowStatus rather
			// than ItemStatus.
			rc = SF.GetItemStatus(pDW, RowNumber, 0, (short) Buffer);
			if (rc < 0)
			{
				Exception ex = ChooseColumnException((int)rc, "GetRowStatus", RowNumber, 0);
				throw ex;
			}

			Retvalue = (RowStatus)rc;
			return Retvalue;
		}

		/// <summary>
		/// Gets the Sql Select Statement of the Datawindow.
		/// </summary>
		/// <param name="pDW">Datawindow instance</param>
		/// <returns>returns Sql Statement</returns>
		internal string GetSqlSelect(IntPtr pDW)
		{
			string SqlSelectBuf;
			
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetSqlSelect");

			// Only the bound flag is checked here, so a DataTable source set by
			// Retrieve(DataTable) alone does not block this call.
			if(IsBoundToDataTable)
			{
				throw new InvalidOperationException("GetSqlSelect is invalid when bound to an ADO DataTable.");
			}

			SqlSelectBuf =  SF.GetSqlSelect(pDW);
			return SqlSelectBuf;
		}

		internal string GetColumnValidation(IntPtr pDW, short ColumnNumber)
		{
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetColumnValidation");

			// Only DW_RC_OK returns the rule. DW_RC_BADCOL maps to InvalidColumnException, and
			// other codes map to MethodFailureException.
			string by_level = SF.GetColumnValidation(pDW, ColumnNumber, ref rc);
			if(rc.ToInt32() == DW_RC_OK)
			{
				return by_level;
			}
			
			if(rc.ToInt32() == DW_RC_BADCOL)
			{
				throw new InvalidColumnException("GetColumnValidation", ColumnNumber);
			}

			throw new MethodFailureException("GetColumnValidation", rc.ToInt32());
		}

		internal string GetColumnValidation(IntPtr pDW, string ColumnName)
		{
			IntPtr rc = IntPtr.Zero;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("GetColumnValidation");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// Same mapping as the number overload, with the column reported by name.
			string by_level = SF.GetColumnValidation(pDW, ColumnName, ref rc);
			if(rc.ToInt32() == DW_RC_OK)
			{
				return by_level;
			}
			
			if(rc.ToInt32() == DW_RC_BADCOL)
			{
				throw new InvalidColumnException("GetColumnValidation", ColumnName);
			}

			throw new MethodFailureException("GetColumnValidation", rc.ToInt32());
		}

		internal void CalculateGroups(IntPtr pDW)
		{
		    if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("CalculateGroups");
			
			// Dosen't take any arguements
			int rc = SF.CalculateGroups(pDW);  
			// Only DW_RC_OK is success here.
			if (rc == DW_RC_OK)
				return;
			throw new MethodFailureException("CalculateGroups", rc );
		}

		internal bool IsExpanded(IntPtr pDW, int rowNumber, int groupLevel)
		{
			int rc = 0;
			bool bExpanded = false;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Collapse");

			// Non-tree styles report false instead of failing.
			if(this.IDW.Style != DataWindowStyle.TreeView && this.IDW.Style != DataWindowStyle.GridTreeView)
				return false;

			// The answer comes back through bExpanded. rc only says whether the query itself
			// worked.
			rc = SF.IsExpanded(pDW, rowNumber, groupLevel, ref bExpanded );
		
			if(rc != DW_RC_OK)
			{
				throw new MethodFailureException("Collapse failed.", rc );
			}

			return bExpanded;		
		}

		internal bool IsItemNull(IntPtr pDW, int RowNumber, short ColumnNumber, 
								 DataBuffer Buffer, bool OriginalValue)
		{
			int rc;
			bool RetValue = false;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("IsItemNull");

			// RetValue is trusted only when rc is DW_RC_OK. GetItemValue calls this first, so bad
			// row or column numbers surface from here.
			rc = SF.IsItemNull(pDW, RowNumber, ColumnNumber, (short) Buffer, OriginalValue, ref RetValue);
			if (rc == DW_RC_OK)
				return RetValue;
			
			Exception ex = ChooseColumnException(rc, "IsItemNull", RowNumber, ColumnNumber);
			throw ex;
		}

		internal bool IsItemNull(IntPtr pDW, int RowNumber, string ColumnName, 
			DataBuffer Buffer, bool OriginalValue)
		{
			int rc;
			bool RetValue = false;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("IsItemNull");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");
			
			// Same contract as the number overload, with a null name refused first.
			rc = SF.IsItemNull(pDW, RowNumber, ColumnName, (short) Buffer, OriginalValue, ref RetValue);
			if (rc == DW_RC_OK)
				return RetValue;		
			Exception ex = ChooseColumnException(rc, "IsItemNull", RowNumber, ColumnName);
			throw ex;		
		}

        /// <summary>
        /// Imports data from the Clipboard into a DataWindow.
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="ImportType"></param>
        /// <param name="StartRow"></param>
        /// <param name="EndRow"></param>
        /// <param name="StartCol"></param>
        /// <param name="EndCol"></param>
        /// <param name="dwStartCol"></param>
        /// <returns></returns>
		internal int ImportClipboard(IntPtr pDW, FileSaveAsType ImportType, int StartRow, 
			int EndRow, short StartCol, short EndCol, short dwStartCol)
		{

			int rc;
			DataWindowStyle[] InvalidType = { 
												DataWindowStyle.Composite, 
												DataWindowStyle.Crosstab 
											};

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ImportClipboard");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("ImportClipboard");
				throw NSE;
			}

			// Only Csv, Text and Xml pass. This check runs after the style check, so a Crosstab
			// fails on its style first.
			if(ImportType != FileSaveAsType.Csv && ImportType != FileSaveAsType.Text 
							&& ImportType != FileSaveAsType.Xml)
			{
				throw new NotSupportedException("FileSaveAsType:"+ImportType.ToString()+
					"is not supported for ImportClipboard method which supports only Csv, Text and XML");
			}
			
			rc = SF.ImportClipboard( pDW, 
							(short) ImportType, 
							StartRow, 
							EndRow, 
							StartCol, 
							EndCol, 
							dwStartCol);  
			// Any rc of 0 or more is returned to the caller. DW_RC_BADTYPE becomes
			// InvalidOperationException.
			if (rc >=0)
				return rc;
			if(rc == DW_RC_BADTYPE)
				throw new InvalidOperationException("ImportClipboard");
			throw new MethodFailureException("ImportClipboard", rc);
		}

		internal int ImportFile( IntPtr pDW,  string FileName, FileSaveAsType ImportType, 
							int StartRow, int EndRow, short StartCol, short EndCol, 
							short dwStartCol)
		{
			int rc;
			DataWindowStyle[] InvalidType = { 
												DataWindowStyle.Composite, 
												DataWindowStyle.Crosstab 
											};

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ImportFile");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("ImportFile");
				throw NSE;
			}

			// Unlike ImportClipboard and ImportString, an ImportType of 0 also passes.
			if((short) ImportType != 0 && ImportType != FileSaveAsType.Csv && ImportType != FileSaveAsType.Text &&
						ImportType != FileSaveAsType.Xml )
			{
				throw new NotSupportedException("FileSaveAsType:"+ImportType.ToString()+
					"is not supported for ImportFile method which supports only Csv, Text and XML");
			}

			// FileName is not checked here and goes to SF as given.
			rc = SF.ImportFile(pDW, (short) ImportType, FileName, 
				StartRow, EndRow, StartCol, EndCol, dwStartCol);  
			if (rc >=0)
				return rc;
			if(rc == DW_RC_BADTYPE)
				throw new InvalidOperationException("ImportFile");
			throw new MethodFailureException("ImportFile", rc);
		}

		internal int ImportString(IntPtr pDW, string ImportString, FileSaveAsType ImportType, 
									int StartRow, int EndRow, short StartCol, short EndCol, 
									short dwStartCol)
		{
			int rc;
			DataWindowStyle[] InvalidType = { 
												DataWindowStyle.Composite, 
												DataWindowStyle.Crosstab 
											  };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ImportString");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("ImportString");
				throw NSE;
			}

			if(ImportType != FileSaveAsType.Csv && ImportType != FileSaveAsType.Text 
							&& ImportType != FileSaveAsType.Xml)
			{
				throw new NotSupportedException("FileSaveAsType:"+ImportType.ToString()+
					"is not supported for ImportString method which supports only Csv, Text and XML");
			}

			// Any non-negative rc is returned. The string itself is passed to SF unchecked.
			rc = SF.ImportString(pDW, (short) ImportType, ImportString, 
				StartRow, EndRow, StartCol, EndCol, dwStartCol);  
			if (rc >=0)
				return rc;
			if(rc == DW_RC_BADTYPE)
				throw new InvalidOperationException("ImportString");
			throw new MethodFailureException("ImportString", rc);
		}

		internal int InsertRow(IntPtr pDW, int RowNumber)
		{
			// This overload always targets the Primary buffer.
			return InsertRow ( pDW, RowNumber, DataBuffer.Primary );
		}

		internal int InsertRow(IntPtr pDW, int RowNumber, DataBuffer Buffer)
		{
			int rc;
			DataWindowStyle[] InvalidType = { 
												DataWindowStyle.Composite, 
												DataWindowStyle.Crosstab 
											  };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("InsertRow");

			// The style check runs before the bound check, unlike in DeleteRow, so a bound
			// Composite or Crosstab still throws.
			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("InsertRow");
				throw NSE;
			}

			// Row 0 is allowed, and only negatives are refused here.
			if (RowNumber < 0)
				throw new InvalidRowNumberException("InsertRow", RowNumber);

			if(IsBoundToDataTable)
			{
				// When bound, RowNumber and Buffer are not used, and DVS.InsertRow receives 0.
				rc = DVS.InsertRow(0);
			}
			else
			{
				rc = SF.InsertRow(pDW, RowNumber, (short) Buffer);  
			}
			// Only a positive rc counts as success, so 0 from either path ends in
			// MethodFailureException.
			if (rc > 0)
				return rc;
			if (rc == DW_RC_BADROW) 
				throw new InvalidRowNumberException("InsertRow", RowNumber);
            throw new MethodFailureException("InsertRow", rc);
		}

		internal void Modify(IntPtr pDW, string Syntax)
		{
			string ErrStr;
            
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Modify");

            if (Syntax == null)
                throw new ArgumentNullException("Syntax");

			// An empty script returns without calling SF.
			if (Syntax == string.Empty)
				return;

			ErrStr = SF.Modify(pDW, Syntax);
			// Failure comes back as non-empty text, which becomes the exception message. Null or
			// empty text means success.
			if (ErrStr != null && ErrStr != String.Empty)
				throw new MethodFailureException("Modify", ErrStr);
			
			return;
		}

        /// <summary>
        /// Activates the Grpahic object, OLE-Server
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnNumber"></param>
        /// <param name="given_Verb"></param>
		internal void OleActivate(IntPtr pDW, int RowNumber, short ColumnNumber, short given_Verb)
		{
			int rcint;
			IntPtr rcptr = IntPtr.Zero;
			
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("OleActivate");

			if(ColumnNumber < 1)
				throw new InvalidColumnException("OleActivate", ColumnNumber );

			// The column is looked up and parsed first, so a non-blob column is refused before
			// SF.OleActivate runs.
			string ObjStr = SF.GetColumnObjectByNumber(pDW, ColumnNumber, ref rcptr);
			if(rcptr.ToInt32() == DW_RC_BADCOL)
			{
				throw new InvalidColumnException("OleActivate", ColumnNumber);
			}

			GraphicObjectColumn GOC = (GraphicObjectColumn)ParseGobString(ObjStr);
			// The cast on the line above throws InvalidCastException before this test if the
			// string does not parse to a column object.
			if(!(GOC is GraphicObjectBlobColumn))
			{
				throw new System.InvalidOperationException
					("OleActivate specified a column number that was not a blob type.");
			}
			
			rcint = SF.OleActivate(pDW, RowNumber, ColumnNumber, given_Verb);
			// Any non-negative rc counts as success.
			if(rcint >= 0)
				return;
			if(rcint == DW_RC_BADROW)
				throw new InvalidRowNumberException("OleActivate", RowNumber);

			throw new MethodFailureException("OleActivate", rcint);
		}

        /// <summary>
        /// Activates the Grpahic object, OLE-Server
        /// </summary>
        /// <param name="pDW"></param>
        /// <param name="RowNumber"></param>
        /// <param name="ColumnName"></param>
        /// <param name="given_Verb"></param>
		internal void OleActivate(IntPtr pDW, int RowNumber, string ColumnName , short given_Verb)
		{
			int rcint;
			IntPtr rcptr = IntPtr.Zero; 

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("OleActivate");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			string ObjStr = SF.GetObjectByName(pDW, ColumnName, ref rcptr);
			// Any negative lookup code is reported as an invalid column, not only DW_RC_BADCOL.
			if(rcptr.ToInt32() < 0)
			{
				throw new InvalidColumnException("OleActivate", ColumnName);
			}

			// Parsed as a general GraphicObject, so no cast can fail here, unlike in the number
			// overload.
			GraphicObject GOB = this.ParseGobString(ObjStr);
			if(!(GOB is GraphicObjectBlobColumn))
			{
				throw new System.InvalidOperationException
					("OleActivate specified a column name that was not a blob type.");
			}
			

			rcint = SF.OleActivate(pDW, RowNumber, ColumnName, given_Verb);
			if(rcint >= 0)
				return;
			if(rcint == DW_RC_BADROW)
				throw new InvalidRowNumberException("OleActivate", RowNumber);
			if(rcint == DW_RC_BADCOL)
			{
				throw new InvalidColumnException("OleActivate", ColumnName);
			}
			throw new MethodFailureException("OleActivate", rcint);

		}

		internal void Print(IntPtr pDW, bool ShowCancelDialog, bool ShowPrintDialog)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Print");
			
			int rc = SF.Print(pDW, ShowCancelDialog, ShowPrintDialog);
			
			// Only DW_RC_OK counts as success.
			if (rc == DW_RC_OK)
				return;

			throw new MethodFailureException("Print", rc);
		}

		internal bool PrintCancel (IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
			{
				throw new DataWindowNotCreatedException("PrintCancel");
			}

			int rc = SF.PrintCancel(pDW);

			// 1 gives true, both 0 and -1 give false, and every other code throws.
			switch(rc)
			{
				case 1:
					return true;
				case -1:
				case 0:
					return false;
				default:
					throw new MethodFailureException("PrintCancel", rc);
			};
		}

		internal void ReselectRow(IntPtr pDW, int RowNumber)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ReselectRow");
			if(IsBoundToDataTable)
				throw new InvalidOperationException("ReselectRow is invalid when bound to an ADO DataTable.");
			// The range check uses IDW.RowCount, so only Primary rows 1 through RowCount pass.
			if (RowNumber < 1 || RowNumber > this.IDW.RowCount)
				throw new InvalidRowNumberException("ReselectRow", RowNumber);

			// A DataTable source handles the reselect itself, and the saved database error is
			// neither reset nor consulted in that case.
			if ( DSS != null )
			{
				DSS.ReselectRow(RowNumber);
				return;
			}
			// Cleared just before the call, so ChooseDbErrorException reports only an error saved
			// during this reselect.
			this.ResetDbError();
			int rc = SF.ReselectRow(pDW, RowNumber);  
			switch ( rc )
			{
				// Only 1 counts as success. 0 and every negative code go through
				// ChooseDbErrorException.
				case 1:
					return;
				default :
					Exception x = this.ChooseDbErrorException("ReselectRow", rc);
					throw x;
			};
		}

		internal void Reset(IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Reset");
			int rc = SF.Reset(pDW);  
			// Success is 1 here, not DW_RC_OK.
			if (rc == 1)
				return;
			throw new MethodFailureException("Reset", rc );
		}

		internal int ResetTransObject(IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ResetTransObject");

			if(IsBoundToDataTable)
				throw new InvalidOperationException("ResetTransObject is invalid when bound to an ADO DataTable.");

			int rc = SF.ResetTransObject(pDW);  
			// Returns 0 whenever it returns at all, since only DW_RC_OK gets through.
			if (rc == DW_RC_OK)
				return rc;
			throw new MethodFailureException("ResetTransObject", rc );
		}

		internal void ResetUpdateStatus(IntPtr pDW)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ResetUpdate");
			
			if(IsBoundToDataTable)
				throw new InvalidOperationException("ResetUpdateStatus is invalid when bound to an ADO DataTable.");

			// Refused while bound. Otherwise only DW_RC_OK counts as success.
			int rc = SF.ResetUpdate(pDW);  
			if (rc == DW_RC_OK)
				return;
			throw new MethodFailureException("ResetUpdate", rc );
		}

		internal int Retrieve(IntPtr pDW, System.Data.DataTable dataTable)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Retrieve");

			// Each call builds a fresh DSS and replaces the previous one. From then on,
			// UsesADODataTable returns true, and UpdateData and ReselectRow go through it.
			DSS	= new DataSetServices(pDW, this, this.IDW,  dataTable, this.SVC, this.SF);

            // Binding runs before Retrieve fills rows. The count returned afterwards is read from
            // IDW, not from DSS.
            DSS.BindDataTable(false);

            DSS.Retrieve();

			return this.IDW.RowCount;
		}

		internal int Retrieve(IntPtr pDW, bool bRepaint, params object[] ArgsList)
		{
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Retrieve");
			// Clears any saved database error, so a failure below is reported with details from
			// this retrieve only.
			this.ResetDbError();


			int rc = SF.Retrieve(pDW, bRepaint, ArgsList);
			// DW_RC_CANCEL becomes a result of 0. Other negatives become DbErrorException if
			// SaveDbErrorInfo ran meanwhile, otherwise MethodFailureException. A non-negative rc
			// is returned as is.
			if ( rc < 0 )
			{
				if ( rc == DW_RC_CANCEL )
					return 0;
				Exception x = this.ChooseDbErrorException("Retrieve", rc);
				throw x;
			}
			return rc;
		}

		internal void RowsCopy(IntPtr pDW, int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };
			IntPtr pTarget;
			
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("RowsCopy");

			if(IsBoundToDataTable)
				throw new InvalidOperationException("RowsCopy is invalid when bound to an ADO DataTable.");

			if(ToDW == null)
				throw new ArgumentNullException("ToDW", "RowsCopy specified a NULL target DataWindow.");
            
			// The target handle is resolved before the style checks. A class the resolver cannot
			// read yields IntPtr.Zero, which is passed to SF as is.
			pTarget = Shared.GetDataWindowObjectPointer(ToDW);

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("RowsCopy");
				throw NSE;
			}

			if(DataWindowTypeIsInvalid(ToDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("RowsCopy", ToDW);
				throw NSE;
			}

			Exception ex;
			// Start and end must lie within FromBuffer's current count, and start must not exceed
			// end. For example, with 5 filtered rows, rows 2..5 of the Filter buffer pass, while
			// 4..6 fail on 6.
			if(!RowRangeIsValid("RowsCopy", FromBuffer, StartRow, EndRow, out ex))
			{
				throw ex;
			}

			// BeforeRow 0 is allowed. Its upper bound in the target is left to SF.
			if (BeforeRow < 0)
				throw new InvalidRowNumberException("RowsCopy", BeforeRow);
			
			rc = SF.RowsCopy(pDW, StartRow, EndRow, (short) FromBuffer, pTarget, BeforeRow, (short) ToBuffer);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADARG)
				throw new ArgumentException("RowsCopy");
			throw new MethodFailureException("RowsCopy", rc );
		}

		internal void RowsDiscard(IntPtr pDW, int StartRow, int EndRow, DataBuffer Buffer)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("RowsDiscard");

			if(IsBoundToDataTable)
				throw new InvalidOperationException("RowsDiscard is invalid when bound to an ADO DataTable.");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("RowsDiscard");
				throw NSE;
			}
			Exception ex;
			// Same range rule as RowsCopy, applied to the buffer rows are discarded from.
			if(!RowRangeIsValid("RowsDiscard", Buffer, StartRow, EndRow, out ex))
			{
				throw ex;
			}
			rc = SF.RowsDiscard(pDW, StartRow, EndRow, (short) Buffer);  
			if (rc == DW_RC_OK)
				return;
			throw new MethodFailureException("RowsDiscard", rc );
		}

		internal void RowsMove(IntPtr pDW, int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };
			IntPtr pTarget;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("RowsMove");

			if(IsBoundToDataTable)
				throw new InvalidOperationException("RowsMove is invalid when bound to an ADO DataTable.");

			if(ToDW == null)
				throw new ArgumentNullException("ToDW", "RowsMove specified a NULL target DataWindow.");

			pTarget = Shared.GetDataWindowObjectPointer(ToDW);

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("RowsMove");
				throw NSE;
			}

			if(DataWindowTypeIsInvalid(ToDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("RowsMove", ToDW);
				throw NSE;
			}

			Exception ex;
			if(!RowRangeIsValid("RowsMove", FromBuffer, StartRow, EndRow, out ex))
			{
				throw ex;
			}

			if (BeforeRow < 0)
				throw new InvalidRowNumberException("RowsMove", BeforeRow);
			
			// Validation matches RowsCopy. Only the SF call differs, and DW_RC_BADARG again
			// becomes ArgumentException.
			rc = SF.RowsMove(pDW, StartRow, EndRow, (short) FromBuffer, pTarget, BeforeRow, (short) ToBuffer);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADARG)
				throw new ArgumentException("RowsMove");
			throw new MethodFailureException("RowsMove", rc );
		}

		internal void SaveAs(IntPtr pDW, string FileName, FileSaveAsType SaveAsType, bool IncludeColumnHeaders, FileSaveAsEncoding Encoding)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Composite };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SaveAs");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SaveAs");
				throw NSE;
			}

			// An empty name also raises ArgumentNullException rather than ArgumentException.
			if (FileName == null || FileName == String.Empty)
				throw new ArgumentNullException("FileName");
			// A 249-character path throws PathTooLongException, while 248 characters pass on to
			// SF.
			if(FileName.Length > 248)
				throw new PathTooLongException("File path "+FileName+" is too long");
			
			rc = SF.SaveAs(pDW, FileName, (int) SaveAsType, (int) Encoding, IncludeColumnHeaders);
			// Any non-negative rc counts as success.
			if (rc >= 0)
				return;
			throw new MethodFailureException("SaveAS", rc);
		}

		internal int SaveAsFormattedText(IntPtr pDW, string FileName, string Separator, string Quote, 
										 string LineEnd, bool RetainNewLineChar, FileSaveAsEncoding Encoding)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Composite };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SaveAsFormattedText");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SaveAsFormattedText");
				throw NSE;
			}

			if (FileName == null || FileName == String.Empty)
				throw new ArgumentNullException("FileName");
			// The same 248-character limit as SaveAs. Separator, Quote and LineEnd go to SF
			// unchecked.
			if(FileName.Length > 248)
				throw new PathTooLongException("File path "+FileName+" is too long");
			rc = SF.SaveAsFormattedText(pDW, FileName, Separator, Quote, LineEnd, RetainNewLineChar, (int) Encoding);
			// Unlike SaveAs, only rc 1 counts as success, and it is returned. 0 throws.
			if (rc == 1)
				return rc;
			throw new MethodFailureException("SaveAsFormattedText", rc);
		}

		internal void SetColumnValidation(IntPtr pDW, short ColumnNumber, string ValidationRule)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Composite };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetColumnValidation");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetColumnValidation");
				throw NSE;
			}

			if (ValidationRule == null)
				throw new ArgumentNullException("ValidationRule");
			
			// An empty rule is allowed through. DW_RC_BADCOL and DW_RC_BADEXPR map to column and
			// expression exceptions.
			rc = SF.SetColumnValidation(pDW, ColumnNumber, ValidationRule);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADCOL)
				throw new InvalidColumnException("SetColumnValidation", ColumnNumber);
			if (rc == DW_RC_BADEXPR)
				throw new InvalidExpressionException("SetColumnValidation", ValidationRule);
			else
				throw new MethodFailureException("SetColumnValidation", rc );
		}

		internal void SetColumnValidation(IntPtr pDW, string ColumnName, string ValidationRule)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Composite };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetColumnValidation");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetColumnValidation");
				throw NSE;
			}

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");
			if (ValidationRule == null)
				throw new ArgumentNullException("ValidationRule");
			
			// Same mapping as the number overload, with the column reported by name.
			rc = SF.SetColumnValidation(pDW, ColumnName, ValidationRule);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADCOL)
				throw new InvalidColumnException("SetColumnValidation", ColumnName);
			if (rc == DW_RC_BADEXPR)
				throw new InvalidExpressionException("SetColumnValidation", ValidationRule);
			else
                throw new MethodFailureException("SetColumnValidation", rc);
		}

		internal void SetChanges ( IntPtr pDW, DataWindowChanges Changes, ref int SCRtn )
		{
			int rc = 0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetChanges");

			if (Changes == null)
				throw new ArgumentNullException("Changes");

			// just returns if no changes
			if ( Changes.Data == null )
				return;

			rc = SF.SetChanges(pDW, Changes.Data);
			// SCRtn is a ref parameter assigned before the check, so the caller sees rc even when
			// MethodFailureException follows. When Changes.Data is null, SCRtn keeps its incoming
			// value.
			SCRtn = rc;
			// Success here is 0.
			if ( rc == 0 )
				return;

			throw new MethodFailureException("SetChanges", rc);
		}

		internal void SetColumn(IntPtr pDW, short ColumnNumber)
		{
			int rc;
			DataWindowStyle[] InvalidType = { 
										DataWindowStyle.Composite, 
										DataWindowStyle.Crosstab,
										DataWindowStyle.Label
									};

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetColumn");

			// Composite, Crosstab and Label styles return silently instead of throwing.
			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				return;
			}

			rc = SF.SetColumn(pDW, ColumnNumber);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADCOL)
				throw new InvalidColumnException("SetColumn", ColumnNumber);
			// DW_RC_BADTYPE becomes InvalidOperationException. Other failures give a
			// MethodFailureException without the code.
			if (rc == DW_RC_BADTYPE)
				throw new InvalidOperationException("SetColumn");
			else
				throw new MethodFailureException("SetColumn");
		}

		internal void SetColumn(IntPtr pDW, string ColumnName)
		{
			int rc;
			DataWindowStyle[] InvalidType = { 
										DataWindowStyle.Composite, 
										DataWindowStyle.Crosstab,
										DataWindowStyle.Label
									};

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetColumn");

			// The style gate comes before the null check, so a null name is silently ignored for
			// those styles.
			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				return;
			}

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			rc = SF.SetColumn(pDW, ColumnName);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADCOL)
				throw new InvalidColumnException("SetColumn", ColumnName);
			if (rc == DW_RC_BADTYPE)
				throw new InvalidOperationException("SetColumn");
			throw new MethodFailureException("SetColumn");
		}

		internal void SetFilter(IntPtr pDW, string FilterExpression)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetFilter");

			// SF is called before the null test, so a null expression is still sent and never
			// raises, whatever rc comes back.
			rc = SF.SetFilter(pDW, FilterExpression);
			if (FilterExpression == null)
				return;
			if (rc == DW_RC_OK)
				return;

			// Any non-zero rc for a non-null expression is reported as an invalid expression.
			throw new InvalidExpressionException("SetFilter", FilterExpression);
		}

		internal void SetDetailHeight(IntPtr pDW, int StartRow, int EndRow, int NewHeight)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetDetailHeight");
			// Only lower bounds and ordering are checked here. The row count is left to SF, whose
			// DW_RC_BADROW becomes ArgumentOutOfRangeException. A height of 0 is allowed.
			if (StartRow < 1)
				throw new InvalidRowNumberException("SetDetailHeight", StartRow);
			if (EndRow < 1)
				throw new InvalidRowNumberException("SetDetailHeight", EndRow);
			if (StartRow > EndRow)
				throw new ArgumentException("StartRow is greater than EndRow","StartRow");
			if (NewHeight < 0)
				throw new ArgumentOutOfRangeException("NewHeight", NewHeight, "NewHeight cannot be less than 0");
			rc = SF.SetDetailHeight(pDW, StartRow, EndRow, NewHeight);
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADROW)
				throw new ArgumentOutOfRangeException("An invalid row number was specified.");
			throw new MethodFailureException("SetDetailHeight", rc );
		}

		internal void SetHtmlAction(IntPtr pDW, string Action, string Context)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetHtmlAction");
			// Action and Context go to SF unchecked. Any non-negative rc counts as success.
			rc = SF.SetHtmlAction(pDW, Action, Context);
			if (rc >= 0)
				return;
			throw new MethodFailureException("SetHtmlAction", rc );
		}

		internal void SetItemDate(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDate");

			// Crosstab writes are refused with a fixed message before SF runs.
			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDate is not supported for a Crosstab style DataWindow");

			// The SqlDateTime is passed on as is, so SqlDateTime.Null goes to SF here rather than
			// through SetItemNull.
			rc = SF.SetItemDate(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDate", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemDate(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;

			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDate");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDate is not supported for a Crosstab style DataWindow");

			// The name is resolved to a number first. A result below 1 is treated as an unknown
			// column, and nothing is written.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemDate", ColumnName);
			}
			
			rc = SF.SetItemDate(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				// Errors after resolution still report the column by name.
				Exception ex = this.ChooseColumnException(rc, "SetItemDate", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemDateTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDateTime");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDateTime is not supported for a Crosstab style DataWindow");

			// SetItemValue writes every Date, DateTime and Time column through this overload.
			rc = SF.SetItemDateTime(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDateTime", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemDateTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;
			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDateTime");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDateTime is not supported for a Crosstab style DataWindow");
			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			// The name is resolved to a number before the write. A result below 1 stops the call
			// with InvalidColumnException.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemDateTime", ColumnName);
			}

			rc = SF.SetItemDateTime(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDateTime", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemDecimal(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlDecimal given_Decimal)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDecimal");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDecimal is not supported for a Crosstab style DataWindow");

			// SetItemValue sends Decimal columns here, with the converted value wrapped in
			// SqlDecimal.
			rc = SF.SetItemDecimal(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Decimal);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDecimal", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemDecimal(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlDecimal given_Decimal)
		{
			int rc;

			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDecimal");

			if(ColumnName == null)
                throw new ArgumentNullException("ColumnName");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDecimal is not supported for a Crosstab style DataWindow");

			// The name lookup must give 1 or more, otherwise nothing is written.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemDecimal", ColumnName);
			}

			rc = SF.SetItemDecimal(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Decimal);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDecimal", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemDouble(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlDouble given_Double)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDouble");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDouble is not supported for a Crosstab style DataWindow");

			// SetItemValue sends Integer, UnsignedInteger, Real and Double columns here as
			// SqlDouble.
			rc = SF.SetItemDouble(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Double);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDouble", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemDouble(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlDouble given_Double)
		{
			int rc;
			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemDouble");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemDouble is not supported for a Crosstab style DataWindow");

			// The column number comes from the name, and errors are reported by name.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemDouble", ColumnName);
			}

			rc = SF.SetItemDouble(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Double);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDouble", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemNull(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer)
		{
			int rc;

			short ColumnNumber;

			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemNull");

			// Crosstab is refused through CreateNotSupportedException, which gives a style-based
			// message instead of the fixed text used by the typed setters.
			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetItemNull");
				throw NSE;
			}

			if(ColumnName == null)
					throw new ArgumentNullException("ColumnName");

			// The name must resolve to 1 or more before SF.SetItemNull runs.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemNull", ColumnName);
			}

			rc = SF.SetItemNull(pDW, RowNumber, ColumnNumber, (short) Buffer);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemNull", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemNull(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemNull");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetItemNull");
				throw NSE;
			}

			// SetItemValue routes every null value here, whatever the column type.
			rc = SF.SetItemNull(pDW, RowNumber, ColumnNumber, (short) Buffer);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemDouble", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemStatus(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, ItemStatus Status)
		{
			int rc;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };


			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemStatus");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetItemStatus");
				throw NSE;
			}

			// Column 0 is refused here, while SetRowStatus reaches the same SF call with 0.
			if(ColumnNumber < 1)
				throw new InvalidColumnException("SetItemStatus", ColumnNumber);

			// The status enum is passed as its int value.
			rc = SF.SetItemStatus(pDW, RowNumber, ColumnNumber, (short) Buffer, (int) Status);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemStatus",
					RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemStatus(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, ItemStatus Status)
		{
			int rc;

			short ColumnNumber;
			DataWindowStyle[] InvalidType = { DataWindowStyle.Crosstab };


			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemStatus");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetItemStatus");
				throw NSE;
			}

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemStatus", ColumnName);
			}

			rc = SF.SetItemStatus(pDW, RowNumber, ColumnNumber, (short) Buffer, (int) Status);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemStatus",
					RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemString(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlString given_String)
		{
			int rc;

			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemString");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemString is not supported for a Crosstab style DataWindow");

			// The name must resolve to 1 or more before the string is written.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemString", ColumnName);
			}

			rc = SF.SetItemString(pDW, RowNumber, ColumnNumber, (short) Buffer, given_String);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemString", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal void SetItemString(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlString given_String)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemString");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemString is not supported for a Crosstab style DataWindow");

			// SetItemValue writes String and Char columns through this overload.
			rc = SF.SetItemString(pDW, RowNumber, ColumnNumber, (short) Buffer, given_String);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemString", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemTime(IntPtr pDW, int RowNumber, short ColumnNumber, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemTime");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemTime is not supported for a Crosstab style DataWindow");
			
			// The Crosstab refusal and error mapping are the same as in the other typed setters.
			rc = SF.SetItemTime(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemTime", RowNumber, ColumnNumber);
				throw ex;
			}
		}

		internal void SetItemTime(IntPtr pDW, int RowNumber, string ColumnName, DataBuffer Buffer, SqlDateTime given_Date)
		{
			int rc;

			short ColumnNumber;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetItemTime");

			if(ColumnName == null)
				throw new ArgumentNullException("ColumnName");

			if(IDW.Style == DataWindowStyle.Crosstab)
				throw new NotSupportedException("SetItemTime is not supported for a Crosstab style DataWindow");

			// The name is resolved to a number first, and results below 1 are refused.
			ColumnNumber = SF.GetColumnNumber(pDW, ColumnName);
			if(ColumnNumber < 1)
			{
				throw new InvalidColumnException("SetItemTime", ColumnName);
			}

			rc = SF.SetItemTime(pDW, RowNumber, ColumnNumber, (short) Buffer, given_Date);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetItemTime", RowNumber, ColumnName);
				throw ex;
			}
		}

		internal int SetProperty(IntPtr pDW, string Property, string Value)
		{
			int rc=0;
			string ErrStr;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetProperty");

			// Builds a Modify script of the form Property = 'Value'. For example, property x.Color
			// with value 255 gives x.Color = '255'.
			StringBuilder SyntaxBuilder = new StringBuilder(Property);
			SyntaxBuilder.Append(" = ");
			
			// A value already wrapped in single quotes is kept as is, so 'abc' is not quoted
			// twice. A lone ' also counts as wrapped. A null Value throws NullReferenceException
			// at StartsWith.
			if(Value.StartsWith("'") && Value.EndsWith("'"))
			{
				SyntaxBuilder.Append(Value);
			}
			else
			{
				StringBuilder sb = new StringBuilder("'");
				sb.Append(Value);
				sb.Append("'");
				SyntaxBuilder.Append(sb);
			}
			string CompleteSyntax = SyntaxBuilder.ToString();
			ErrStr = SF.Modify(pDW, CompleteSyntax);

			// Failure text is reported under the name Modify. The method returns 0 whenever it
			// does not throw.
			if (ErrStr != null && ErrStr != String.Empty)
				throw new MethodFailureException("Modify", ErrStr);
				
			return rc;
		}

		internal void SetRow(IntPtr pDW, int RowNumber)
		{
			int rc=0;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetRow");

			// Only DW_RC_OK counts as success, and DW_RC_BADROW is reported against RowNumber.
			rc = SF.SetRow(pDW, RowNumber);
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADROW)
				throw new InvalidRowNumberException("SetRow", RowNumber);
			throw new MethodFailureException("SetRow", rc);
		}

		internal void SetRowStatus(IntPtr pDW, int RowNumber, DataBuffer Buffer, RowStatus Status)
		{
			int rc;
			DataWindowStyle[] InvalidType = {DataWindowStyle.Crosstab };

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetRowStatus");

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("SetRowStatus");
				throw NSE;
			}

			// Column 0 sends the status through the item-status setter, with the RowStatus value
			// cast to int.
			rc = SF.SetItemStatus(pDW, RowNumber, 0, (short) Buffer, (int) Status);
			if(rc != DW_RC_OK)
			{
				Exception ex = this.ChooseColumnException(rc, "SetRowStatus",
					RowNumber, 0);
				throw ex;
			}
		}

		internal void SetSort(IntPtr pDW, string SortExpression)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetSort");
			// As in SetFilter, SF runs before the null test, and a null expression never raises.
			rc = SF.SetSort(pDW, SortExpression);
			if (SortExpression == null)
				return;
			// Only a positive rc counts as success here, and DW_RC_BADROW is reported as an
			// invalid sort expression.
			if (rc > 0)
				return;
			if (rc == DW_RC_BADROW)
				throw new InvalidExpressionException("SetSort", SortExpression);
			throw new MethodFailureException("SetSort", rc );
		}

		internal void SetSqlUpdate(IntPtr pDW, string SQLSyntax)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetSqlUpdate");

			// Only DSS is checked, so a view bound through BindDataView alone does not block this
			// call.
			if(this.DSS != null)
				throw new InvalidOperationException("SetSqlUpdate is invalid when the data source is an ADO DataTable.");

			if (SQLSyntax == null)
				throw new ArgumentNullException("SQLSyntax");
			
			// The syntax goes to SF.SetSQLPreview. DW_RC_BADARG becomes InvalidOperationException.
			rc = SF.SetSQLPreview(pDW, SQLSyntax);
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADARG)
				throw new InvalidOperationException("SetSqlUpdate was called when the DataWindow was not updating the database.");
			throw new MethodFailureException("SetSqlUpdate", rc );
		}

		internal void SetSqlSelect(IntPtr pDW, string SQLSyntax)
		{
			int rc;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("SetSqlSelect");

			// Sql Select must be changed via the DataTable not the DataWindow
			if(this.DSS != null || this.DVS != null)
				throw new InvalidOperationException("SetSqlSelect is invalid when the data source is an ADO DataTable.");

			if (SQLSyntax == null)
				throw new ArgumentNullException("SQLSyntax");

			rc = SF.SetSQLSelect(pDW, SQLSyntax);  
			// Any positive rc counts as success; 0 fails.
			if (rc > 0)
				return;
			throw new MethodFailureException("SetSqlSelect", rc );
		}

		internal void ShareData(IntPtr pDW, IDataWindowBase TargetDW)
		{
			int rc;
			DataWindowStyle[] InvalidType = {	DataWindowStyle.Crosstab, 
												DataWindowStyle.Composite
											};
			IntPtr pTarget;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ShareData");

			if(TargetDW == null)
				throw new ArgumentNullException("TargetDW", "ShareData specified a NULL target DataWindow.");

			// Resolved before the style checks. A class the resolver cannot read yields
			// IntPtr.Zero.
			pTarget = Shared.GetDataWindowObjectPointer(TargetDW);

			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("ShareData");
				throw NSE;
			}

			if(DataWindowTypeIsInvalid(TargetDW, InvalidType))
			{
				Exception NSE = this.CreateNotSupportedException("ShareData", TargetDW);
				throw NSE;
			}

			// DW_RC_BADARG becomes ArgumentException, and other non-zero codes become
			// MethodFailureException.
			rc = SF.ShareData(pDW, pTarget);  
			if (rc == DW_RC_OK)
				return;
			if (rc == DW_RC_BADARG)
				throw new ArgumentException("ShareData specified an invalid argument.");
			throw new MethodFailureException("ShareData", rc );
		}

		internal void ShareDataOff(IntPtr pDW)
		{
			int rc;

			DataWindowStyle[] InvalidType = {	DataWindowStyle.Crosstab, 
												DataWindowStyle.Composite
											};

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("ShareDataOff");

			// Crosstab and Composite return quietly here, while ShareData throws for them.
			if(DataWindowTypeIsInvalid(IDW, InvalidType))
			{
				return;
			}

			rc = SF.ShareDataOff(pDW);  
			if (rc == DW_RC_OK)
				return;
			throw new MethodFailureException("ShareDataOff", rc );
		}

		internal void Sort(IntPtr pDW)
		{
			int rc;

			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("Sort");

			if(IsBoundToDataTable)
				throw new InvalidOperationException("Sort is invalid when bound to an ADO DataTable");

			rc = SF.Sort(pDW);
			// Any non-negative rc counts as success.
			if (rc > 0 || rc == DW_RC_OK)
				return;
			throw new MethodFailureException("Sort", rc );
		}

		internal void UpdateData(IntPtr pDW, bool AcceptData, bool ResetUpdateFlags)
		{
			int rc;
			bool Updatable = false;
			if (pDW == IntPtr.Zero)
				throw new DataWindowNotCreatedException("UpdateData");

			// The bound check runs first. After it, a DataTable source from Retrieve(DataTable)
			// performs the update itself and skips the database error handling below.
			if(IsBoundToDataTable)
				throw new InvalidOperationException("UpdateData is invalid when the DataTable is bound to the DataWindow.");
			if(DSS != null)
			{
				DSS.Update();
				return;
			}

			// Updatable comes back by ref from SVC. When it is false, a DataStore,
			// DataWindowControl or DataWindowChild throws with its own message, while any other
			// IDW class continues to the update call.
			SVC.IsDataWindowUpdateable(pDW, ref Updatable);
			if(!Updatable)
			{
				if(this.IDW is DataStore)
					throw new InvalidOperationException("DataStore is not updateable.");
				if(this.IDW is DataWindowControl)
					throw new InvalidOperationException("DataWindow is not updateable.");
				if(this.IDW is DataWindowChild)
					throw new InvalidOperationException("DataWindowChild is not updateable.");
			}

			// Cleared just before SF.Update, so a failure is reported with details saved during
			// this update only.
			this.ResetDbError();
			rc = SF.Update(pDW, AcceptData, ResetUpdateFlags);  
			if ( rc != DW_RC_OK )
			{
				// A cancelled update returns quietly. Other non-zero codes become DbErrorException
				// if an error was saved, otherwise MethodFailureException.
				if ( rc == DW_RC_CANCEL )
					return;
				Exception x = this.ChooseDbErrorException("UpdateData", rc);
				throw x;
			}
		}
	}
}
