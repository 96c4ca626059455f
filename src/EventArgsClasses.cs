using System;
using System.Windows.Forms;
using System.Text;
using Sybase.PowerBuilder;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides initialization data for the BeginPrint event.
	/// </summary>
	public class BeginPrintEventArgs : PrintEventArgs
	{
		#region Constructor 

		/// <summary>
		/// The page count is kept in the inherited m_Pages field. BeginPrint reads it as the total
		/// page count, PagePrinting as the current page number, and EndPrint as the number of pages
		/// printed.
		/// </summary>
		public BeginPrintEventArgs (int MaxPages) : base(MaxPages)
		{
		
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the total number of pages to be printed.
		/// </summary>
		public int TotalPages
		{
			// This reads the inherited m_Pages field, which the constructor passed on through
			// base(MaxPages).
			get { return m_Pages; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// Each ToString follows the same pattern: the base text, then this class's fields in
			// braces.
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("TotalPages=" + TotalPages.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}


	/// <summary>
	/// Provides initialization data for the PagePrinting event.
	/// </summary>
	
	public class PagePrintingEventArgs : PrintEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the PagePrintingEventArgs class.
		/// </summary>
		/// <param name="PagePrinting">The page number of the page that is about 
		/// to be printed.</param>
		/// <param name="CopyNumber">The copy number of the copy being printed.</param>
		public PagePrintingEventArgs ( int PagePrinting ,
			int CopyNumber ) : base ( PagePrinting )
		{
			 // The copy number is kept here rather than in the base class, because only the
			 // per-page event carries it.
			 m_CopyNumber = CopyNumber ;
			 // Printing goes on unless a handler sets Cancel to true.
			 m_Cancel = false ;
		}
 
		#endregion

		#region Private Member Variables
 
		private readonly int m_CopyNumber; 

		private bool m_Cancel;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the page number of the page about to be printed (Read Only).
		/// </summary>
		public int PageNumber
		{
			// The same inherited field is exposed here as the page about to print, not as a total.
			get{ return m_Pages;}
		}

		/// <summary>
		/// Gets the copy number (Read Only).
		/// </summary>
		public int CopyNumber
		{
			get{ return m_CopyNumber;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to stop printing the rest of the pages.
		/// </summary>
		public bool Cancel
		{
			get{ return m_Cancel;}
			set{ m_Cancel = value;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("PageNumber=" + PageNumber.ToString() + "," );
			result.Append("CopyNumber=" + CopyNumber.ToString() + ",");
			result.Append("Cancel=" + m_Cancel.ToString() );
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	 } 

	
	/// <summary>
	/// Provides initialization data for the EndPrint event.
	/// </summary>
	public class EndPrintEventArgs : PrintEventArgs
	{
		#region Constructor 

		public EndPrintEventArgs ( int PagesPrinted ) : base ( PagesPrinted )
		{
			
		}
		#endregion
 
		#region Properties

		/// <summary>
		/// Gets the total number of pages printed.
		/// </summary>
		public int PagesPrinted
		{
			// The same inherited field is exposed here as the count of pages already printed.
			get{ return m_Pages;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("PagesPrinted=" );
			result.Append(PagesPrinted.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	} 

	
	/// <summary>
	/// Provides initialization data for the DataWindowCreated event.
	/// </summary>
	public class DataWindowCreatedEventArgs :EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the DataWindowCreatedEventArgs class.
		/// </summary>
		/// <param name="given_Object">The new contents of the 
		/// <see cref="DataWindowObject"/>.
		/// </param>
		public DataWindowCreatedEventArgs( string given_Object ) 
		{
			// A null name is stored as given. ToString then appends nothing for it.
			m_DataWindowObject = given_Object ;
		}
		#endregion

		#region Private Member Variables
		/// <summary>
		/// The new contents of the <see cref="DataWindowObject"/>.
		/// </summary>
		private readonly string m_DataWindowObject ;  
		#endregion

		#region Properties

		/// <summary>
		/// Gets the contents of the DataWindowObject (Read Only).
		/// </summary>
		public string DataWindowObject
		{
			get{return m_DataWindowObject;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("DataWindowObject=" );
			result.Append(m_DataWindowObject );
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	} 
	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.DbError"/> event.
	/// </summary>
	internal class DbErrorEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the DbErrorEventArgs class.
		/// </summary>
		/// <param name="SqlDbCode">The ODBC or data provider-specific error number.</param>
		/// <param name="SqlErrorText">The ODBC or data provider-specific error message.</param>
		/// <param name="SqlSyntax">The SQL statement that caused the error.</param>
		/// <param name="Buffer">The data buffer associated with the error.</param>
		/// <param name="RowNumber">The row associated with the error.</param>
		internal DbErrorEventArgs( int SqlDbCode , string SqlErrorText , 
			string SqlSyntax ,    DataBuffer Buffer ,int RowNumber)
		{
			// This type does not derive from EventArgs, so its base.ToString is Object.ToString,
			// which gives the type name.
			m_SqlDbCode = SqlDbCode ;
			m_SqlErrorText = SqlErrorText ;
			m_SqlSyntax  = SqlSyntax ;
			m_DataBuffer = Buffer ;  
			m_RowNumber = RowNumber ;  
			// No message box is shown unless a handler sets ShowMessageBox to true.
			m_ShowMessageBox = false ;
		}

		#endregion

		#region Private Member Variables
		private readonly int m_SqlDbCode ;
		private readonly string m_SqlErrorText ;
		private readonly string m_SqlSyntax ;
		private readonly DataBuffer m_DataBuffer ;
		private readonly int m_RowNumber ;
		private bool m_ShowMessageBox;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the ODBC or data provider-specific error number (Read Only).
		/// </summary>
		internal int SqlDbCode
		{
			get{return m_SqlDbCode;}
		}

		/// <summary>
		/// Gets the ODBC or data provider-specific error message (Read Only).
		/// </summary>
		internal string SqlErrorText
		{
			get{return m_SqlErrorText ;}
		}

		/// <summary>
		/// Gets the SQL statement that caused the error (Read Only).
		/// </summary>
		internal string SqlSyntax
		{
			get{return m_SqlSyntax;}
		}

		/// <summary>
		/// Gets the data buffer associated with the error (Read Only).
		/// </summary>
		internal DataBuffer Buffer
		{
			get{return m_DataBuffer  ;}
		}

		/// <summary>
		/// Gets the row number associated with the error (Read Only).
		/// </summary>
		internal int RowNumber
		{
			get{return m_RowNumber;}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether to display a <see cref="System.Windows.Forms.MessageBox"/>  
		/// to notify the user of the error.
		/// </summary>
		internal bool ShowMessageBox
		{
			get{return m_ShowMessageBox;}
			set{m_ShowMessageBox = value;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("SqlDbCode=" + SqlDbCode.ToString() + ",");
			result.Append("SqlErrorText=" + m_SqlErrorText + ",");
			result.Append("SqlSyntax=" + m_SqlSyntax + "," );
			// Buffer is dereferenced here, so it must be non-null when ToString is called. A null
			// Buffer throws a NullReferenceException.
			result.Append("Buffer=" + m_DataBuffer.ToString() + ",");
			result.Append("RowNumber=" + m_RowNumber.ToString() + ",");
			result.Append("ShowMessageBox=" + m_ShowMessageBox.ToString());
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	}

	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.EditChanged"/> event.
	/// </summary>
	public class EditChangedEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the EditChangedEventArgs class.
		/// </summary>
		/// <param name="Row">The selected row that contains the column being edited.</param>
		/// <param name="ColumnName">The name of the column being edited.</param>
		/// <param name="Data">The data in the current field after the effect in the editing control.</param>
		/// <param name="ColumnNumber">The number of the column being edited.</param>
		public EditChangedEventArgs( int Row , string ColumnName , string Data , 
			short ColumnNumber)
		{
			// Every field is readonly, so handlers can read the edit state but cannot change it.
			m_Row = Row ;
			m_ColumnName = ColumnName ;
			m_ColumnNumber = ColumnNumber ;
			m_Data = Data ;
		}
		#endregion

		#region Private Member Variables
		private readonly int m_Row;
		private readonly string m_ColumnName ;
		private readonly short m_ColumnNumber;

		/// <summary>
		/// The current data in the edit control.
		/// </summary>
		private readonly string m_Data ;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the row number of the value that has changed (Read Only).
		/// </summary>
		public int RowNumber
		{
			get{return m_Row;}
		}

		/// <summary>
		/// Gets the name of the column that has changed (Read Only).
		/// </summary>
		public string ColumnName
		{
			get{return m_ColumnName;}
		}

		/// <summary>
		/// Gets the data that has just been typed into the editing control (Read Only).
		/// </summary>
		public string Data
		{
			get{return m_Data;}
		}

		/// <summary>
		/// Gets the number of the column that has changed (Read Only).
		/// </summary>
		public short ColumnNumber
		{
			get{return m_ColumnNumber;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowNumber=" + m_Row.ToString() + ",");
			result.Append("ColumnName=" + m_ColumnName + ",");
			result.Append("ColumnNumber=" + m_ColumnNumber.ToString() + ",");
			// A null Data adds nothing to the text, because string concatenation treats null as
			// empty.
			result.Append("Data=" + m_Data);
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}
	
	/// <summary>
	/// Provides initialization data for the events concerning changes to the 
	/// DataWindow control's values.
	/// </summary>
	internal class ItemValueChangedEventArgs
	{
		/// <summary>
		/// Unlike ItemEventArgs, row and column are settable here. A single instance can therefore
		/// be retargeted to another cell after it is built.
		/// </summary>
		int m_RowNumber; 
 
		private short m_ColumnNumber;

		/// <summary>
		/// This type does not derive from EventArgs and stays internal. It carries only the cell
		/// position, with no column name or data.
		/// </summary>
		internal ItemValueChangedEventArgs(int rowNumber, short columnNumber)
		{
			m_RowNumber = rowNumber;
			m_ColumnNumber = columnNumber;
		}

		/// <seealso cref="DataWindow.ItemEventArgs.RowNumber"/>
		internal int RowNumber
		{
			get{return m_RowNumber;}
			set{m_RowNumber = value;}
		}

		/// <seealso cref="DataWindow.ItemEventArgs.ColumnNumber"/>
		internal short ColumnNumber 
		{
			get{return m_ColumnNumber;}
			set{m_ColumnNumber = value;}
		}
 	}


	/// <summary>
	/// Provides initialization data for the events concerning changes to the 
	/// DataWindow control's values.
	/// </summary>
	public abstract class ItemEventArgs: EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ItemEventArgs class.
		/// </summary>
		/// <param name="Row">The selected row.</param>
		/// <param name="ColumnName">The column being changed.</param>
		/// <param name="ColumnNumber">The index of the column being changed.</param>
		public ItemEventArgs(int Row, string ColumnName, short ColumnNumber ) 
		{
			// These fields are protected readonly, so subclasses read them directly, as
			// ItemErrorEventArgs.ToString does. Only this constructor can set them.
			m_Row  = Row ;
			m_ColumnName  = ColumnName ;
			m_ColumnNumber = ColumnNumber;
		}
		#endregion

		#region Properties /Field variables
	 
		/// <summary>
		/// The selected row.
		/// </summary>
		protected readonly int m_Row ;
		 /// <summary>
		/// Gets the index of the selected row.
		/// </summary>
		public int RowNumber
		{
			get { return m_Row;}
		}

		/// <summary>
		/// The column being changed.
		/// </summary>
		protected readonly string m_ColumnName;
		/// <summary>
		/// Gets the name of the column being changed.
		/// </summary>
		public string ColumnName
		{
			get {return m_ColumnName;}
		}
 
		/// <summary>
		/// The index of the column being changed.
		/// </summary>
		protected readonly short m_ColumnNumber;
		/// <summary>
		/// Gets the index of the selected column.
		/// </summary>
		public short ColumnNumber
		{
			get {return m_ColumnNumber;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// The text always ends with a closing brace. A subclass that appends to
			// base.ToString() adds its text after that brace.
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowNumber=" + m_Row.ToString() + ",");
			result.Append("ColumnName=" + m_ColumnName + ",");
			result.Append("ColumnNumber=" + m_ColumnNumber.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}

	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.ItemFocusChanged"/>
	///  event.
	/// </summary>
	public class ItemFocusChangedEventArgs : ItemEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ItemFocusChangedEventArgs class.
		/// </summary>
		/// <param name="Row">The row number that contains the currently selected column.</param>
		/// <param name="ColumnName">The name of the currently selected column.</param>
		/// <param name="ColumnNumber">The number of the currently selected column.</param>
		public ItemFocusChangedEventArgs( int Row , string ColumnName , 
			short ColumnNumber) : base ( Row ,ColumnName , ColumnNumber )
		{
		}

		#endregion
	}

	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.ItemChanged"/> event.
	/// </summary>
	public class ItemChangedEventArgs : ItemEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ItemChangedEventArgs class.
		/// </summary>
		/// <param name="Row">The selected row.</param>
		/// <param name="ColumnName">The name of the column being changed.</param>
		/// <param name="Data">The current data in the column.</param>
		/// <param name="ColumnNumber">The index of the column being changed.</param>
		public ItemChangedEventArgs( int Row, string ColumnName, string Data, 
			short ColumnNumber) : base ( Row ,ColumnName , ColumnNumber ) 
		{
			// The default action is Accept. The new value is taken unless a handler picks another
			// ItemChangedAction.
			m_Data = Data ;
			m_Action = ItemChangedAction.Accept;
		}
		#endregion

		#region Private Member Variables

		private ItemChangedAction m_Action ; 
   
		/// <summary>
		/// The current data in the column.
		/// </summary>
		private readonly string m_Data ;
		#endregion

		#region Properties
	  
		/// <summary>
		/// Gets the current data in the column (Read Only).
		/// </summary>
		public string Data
		{
			get {return m_Data;}
		}
		
		/// <summary>
		/// Gets or sets what happens to the new edit value.
		/// </summary>
		public ItemChangedAction Action
		{
			get{return m_Action;}
			set{m_Action = value;}
		}
	
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append( "{" );
			result.Append("Data=" + m_Data );
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	} 

	
	/// <summary>
	/// Provides initialization data for the ItemError event
	/// </summary>
	/// <remarks>Notifies you that the data contained in a DataWindow control
	/// does not pass validation rules in the DataWindow control
	/// </remarks>
	public class ItemErrorEventArgs : ItemEventArgs
	{
		#region Constructor 
			
		/// <summary>
		/// Initializes a new instance of the ItemErrorEventArgs class.
		/// </summary>
		/// <param name="Row">The selected row.</param>
		/// <param name="ColumnName">The name of the column in error.</param>
		/// <param name="Data">The data in the column in error.</param>
		/// <param name="ColumnNumber">The index of the column in error.</param>
		public ItemErrorEventArgs( int Row , string ColumnName , string Data , 
			short ColumnNumber) : base ( Row ,ColumnName , ColumnNumber )
		{
			m_Data = Data ;
			// The default is Reject. A validation failure keeps the value out unless a handler
			// chooses another ItemErrorAction.
			m_Action = ItemErrorAction.Reject ;
		}
		#endregion

		#region Private Member Variables
		/// <summary>
		/// The data in the column in error.
		/// </summary>
		private readonly string m_Data ;
 
		private ItemErrorAction m_Action ;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the contents of the edit control (Read Only).
		/// </summary>
		/// <remarks>If the error is due to the user rejecting the data 
		/// typed into the edit control, then <see cref="Data"/> conntains
		/// the data that was rejected.
		/// </remarks>
		public string Data
		{
			get{return m_Data;}
		}

		/// <summary>
		/// Gets or sets the action to take if an error display window opens.
		/// </summary>
		public ItemErrorAction Action
		{
			get{return m_Action;}
			set{m_Action = value;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// The type name is written as a literal instead of calling base.ToString(). Calling
			// the base would emit the row and column in its own braces, and this line lists them
			// again together with Data.
			StringBuilder result = new StringBuilder("Sybase.DataWindow.ItemErrorEventArgs");
			result.Append("{" );
			result.Append("RowNumber=" + m_Row.ToString() + ",");
			result.Append("ColumnName=" + m_ColumnName + ",");
			result.Append("Data=" + m_Data + ",");
			result.Append("ColumnNumber=" + m_ColumnNumber.ToString() ) ;
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	}


	/// <summary>
	/// Provides initialization data for events concerned with accessing rows
	/// of data in a DataWindow.
	/// </summary>
	public abstract class RowEventArgs : EventArgs
	{
		#region Constructors
  
		/// <summary>
		/// Initializes a new instance of the RowEventArgs class.
		/// </summary>
		public RowEventArgs()
		{
			// A row of 0 marks events tied to no particular row, such as BeginRetrieve, which uses
			// this constructor.
			m_RowNumber = 0;
		}

		/// <summary>
		/// The row, the data of which, is to be operated upon
		/// </summary>
		public RowEventArgs(int RowNumber)
		{
			// Subclasses read this single field in different ways: as a retrieved row, as a row
			// count, or as the current row before a move.
			m_RowNumber = RowNumber;
		}

		#endregion Constructors 

		#region Fields

		/// <summary>
		/// Gets the row, the data of which, is to be operated upon.
		/// </summary>
		protected readonly int m_RowNumber;

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			return base.ToString();
		}
		#endregion
	}
 
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.BeginRetrieve"/> event.
	/// </summary>
	public class BeginRetrieveEventArgs : RowEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the BeginRetrieveEventArgs class.
		/// </summary>
		public BeginRetrieveEventArgs()
		{
			// Retrieval continues unless a handler changes Action. The base constructor has
			// already set the row to 0.
			m_Action = BeginRetrieveAction.Continue;
		}
		#endregion

		#region Private Member Variables
		/// <summary>
		/// Gets or sets the retrieval BeginRetrieveAction flag.
		/// </summary>
		/// <remarks>Default value is <see cref="BeginRetrieveAction.Continue"/>.
		/// </remarks>
		private BeginRetrieveAction m_Action ;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the retrieval BeginRetrieveAction flag.
		/// </summary>
		/// <remarks>Default value is <see cref="BeginRetrieveAction.Continue"/>.
		/// </remarks>
		public BeginRetrieveAction Action
		{
			get{return m_Action ;}
			set{m_Action = value  ;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("Action=" + m_Action.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}
 
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.RowRetrieved"/> event.
	/// </summary>
	public class RowRetrievedEventArgs : RowEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the RowRetrievedEventArgs class.
		/// </summary>
		/// <param name="RowNumber">The row being retrieved.</param>
		public RowRetrievedEventArgs( int RowNumber ) : base(RowNumber)
		{			
			  // Retrieval goes on after this row unless a handler sets Cancel.
			  m_Cancel = false ;
		}
		#endregion

		#region Private Member Variables
		/// <summary>
		/// Gets or sets the retrieval cancel flag.
		/// </summary>
		private bool m_Cancel;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the 1-based row number being retrieved(Read Only).
		/// </summary>
		public int RowNumber 
		{
			get{return m_RowNumber;}
		}
		
		/// <summary>
		/// Gets or sets the retrieval cancel flag.
		/// </summary>
		/// <remarks>Setting <see cref="Cancel"/> to <b>true</b> cancels the retrieval,
		/// leaving those rows already retrieved untouched. 
		/// </remarks>
		public bool Cancel
		{
			get{return m_Cancel;}
			set{m_Cancel = value;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowNumberBeingRetrieved=" + m_RowNumber.ToString() + ",");
			result.Append("Cancel=" + m_Cancel.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}


	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.EndRetrieve"/> event.
	/// </summary>
	public class EndRetrieveEventArgs : RowEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the EndRetrieveEventArgs class.
		/// </summary>
		/// <param name="RowsRetrieved">The number of rows retrieved.</param>
		public EndRetrieveEventArgs( int RowsRetrieved ) : base(RowsRetrieved)
		{
		}
		#endregion
 
		#region Properties

		/// <summary>
		/// Gets the number of rows retrieved (Read Only).
		/// </summary>
		public int RowCount 
		{
			// The inherited row field holds a count here, not a row index. For example, 25 rows
			// retrieved gives RowCount 25.
			get { return m_RowNumber ;}
		}
		 #endregion
		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowsRetrieved=" + m_RowNumber.ToString() );
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	}
 
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.RowFocusChanged"/> event.
	/// </summary>
	public class RowFocusChangedEventArgs : RowEventArgs
	{
		#region Constructor 
		/// <summary>
		/// Initializes a new instance of the RowFocusChangedEventArgs class.
		/// </summary>
		/// <param name="CurrentRow">The new current row.</param>
		public RowFocusChangedEventArgs( int CurrentRow) : base(CurrentRow) 
		{
			
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the new current row (Read Only).
		/// </summary>
		public int RowNumber
		{
			get{return m_RowNumber;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("CurrentRowNumber=" + m_RowNumber.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}
	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.RowFocusChanging"/> event.
	/// </summary>
	public class RowFocusChangingEventArgs : RowEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the RowFocusChangingEventArgs class.
		/// </summary>
		/// <param name="CurrentRow">The current row number.</param>
		/// <param name="NewRow">The new row number.</param>
		public RowFocusChangingEventArgs( int CurrentRow , int NewRow) : 
			base(CurrentRow)
		{
			// The current row sits in the base field and the target row in m_NewRow. A handler can
			// compare the two before deciding on Cancel.
			m_NewRow = NewRow ;
		}
		#endregion

		#region Fields
		/// <summary>
		/// This field is not set in the constructor, so it starts as false and the move is allowed
		/// by default.
		/// </summary>
		private bool m_Cancel ;
		private readonly int m_NewRow;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the current row number (Read Only).
		/// </summary>
		public int CurrentRowNumber
		{
			get{return m_RowNumber;}
		}

		/// <summary>
		/// Gets the new current row number (Read Only).
		/// </summary>
		public int NewRowNumber
		{
			get{return m_NewRow;}
		}
	
		/// <summary>
		/// Gets or sets a value indicating whether the change of row
		/// is allowed.
		/// </summary>
		/// <value><b>true</b> will prevent the change; <b>false</b> will allow it(default).</value>
		/// <remarks>If Cancel is true the cursor will not move. 
		/// If Cancel is false the cursor will move to the new row,
		/// and the RowFocusChanged event will be triggered.
		/// </remarks>
		public bool Cancel
		{
			get{return m_Cancel;}
			set{m_Cancel = value ;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("CurrentRowNumber=" + m_RowNumber.ToString() + ",");
			result.Append("NewRowNumber=" + m_NewRow.ToString() + ",");
			result.Append("Cancel=" + m_Cancel.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}

	
	/// <summary>
	/// Provides initialization data for the ScrollHorizontal event.
	/// </summary>
	public class ScrollHorizontalEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ScrollHorizontalEventArgs class.
		/// </summary>
		/// <param name="ScrollPos">The new current horizontal position of the slider.</param>
		/// <param name="Pane">The panel causing the scrolling. For DataWindow
		/// controls used in Powerbuilder DataWindow painter, this value will
		/// always be <b>detail</b>.</param>
		public ScrollHorizontalEventArgs ( int ScrollPos ,  int Pane) 
		{
			m_ScrollPos = ScrollPos;
			// Casting an int to an enum does no range check. A value that matches no
			// HorizontalScrollPane member is kept as is and prints as a number.
			m_Pane = (HorizontalScrollPane) Pane ;
		}
		#endregion
		#region Properties
		private readonly int m_ScrollPos;
		/// <summary>
		/// Gets the current position of the horizontal slider (Read Only).
		/// </summary>
		public int ScrollPosition
		{
			get{return m_ScrollPos;}
		}
		private readonly HorizontalScrollPane m_Pane ;
		/// <summary>
		/// Gets the horizontal pane being scrolled (Read Only).
		/// </summary>
		public HorizontalScrollPane Pane 
		{
			get{return m_Pane;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("ScrollPosition=" + m_ScrollPos.ToString() + ",");
			result.Append("HorizontalScrollPane=" + m_Pane.ToString());
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	}

	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.ScrollVertical"/> event.
	/// </summary>
	public class ScrollVerticalEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the ScrollVerticalEventArgs class.
		/// </summary>
		/// <param name="ScrollPos">The new current vertical position of the slider.</param>
		public ScrollVerticalEventArgs( int ScrollPos ) 
		{
			m_ScrollPos = ScrollPos ;
		}
		#endregion
		#region Properties
		private readonly int m_ScrollPos ;
		/// <summary>
		/// Gets the current position of the vertical slider.
		/// </summary>
		public int ScrollPosition
		{
			get{return m_ScrollPos ;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("ScrollPosition=" + m_ScrollPos.ToString() );
			result.Append("}" );
			return result.ToString() ;
		}
		#endregion
	}
	
	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.SqlPreview"/> event.
	/// </summary>
    public class SqlPreviewEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the SqlPreviewEventArgs class
		/// </summary>
		/// <param name="RequestingMethod">The method in the Update and InsertRow
		/// methods.</param>
		/// <param name="SqlVerb">The Sql verb of the generated SQL statement.</param>
		/// <param name="syntax">The SQL generated by the ADO.NET data adapter.</param>
		/// <param name="Buffer">The data buffer containing the modified row.</param>
		/// <param name="row">The row being updated.</param>
		public SqlPreviewEventArgs( int RequestingMethod , int SqlVerb ,
			string syntax , DataBuffer Buffer , int row  )
		{
			// These casts do no range check either. An unknown code is kept and shown numerically
			// by ToString.
			m_SqlVerb = ( Sybase.DataWindow.SqlVerb) SqlVerb ;
			m_RequestingMethod = ( SqlPreviewMethod) RequestingMethod ;
			m_syntax = syntax ;
			m_DataBuffer = Buffer ;
			m_Row = row ;
		}
		#endregion

		#region Private Member Variables
		private readonly SqlPreviewMethod m_RequestingMethod ;
		private readonly SqlVerb m_SqlVerb ;
		private readonly string m_syntax ;
		private readonly DataBuffer m_DataBuffer;
		private readonly int m_Row ;
		/// <summary>
		/// This field is never assigned in the constructor, so it starts at the enum member whose
		/// value is 0. That is the default the Action remarks describe.
		/// </summary>
		private SqlPreviewAction m_Action ;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the Sql verb of the generated SQL statement (Read Only).
		/// </summary>
		public SqlVerb SqlVerb
		{
			get{ return m_SqlVerb;}
		}


		/// <summary>
		/// Gets the method in the Update and InsertRow methods 
		/// that generated the event (Read Only).
		/// </summary>
		public SqlPreviewMethod RequestingMethod
		{
			get{return m_RequestingMethod;}
		}
	 

		/// <summary>
		/// Gets the Sql generated by the ADO.NET data adapter (Read Only).
		/// </summary>
		public string SqlSyntax
		{
			get{return m_syntax;}
		}

		/// <summary>
		/// Gets the buffer containing the modified row (Read Only).
		/// </summary>
		public DataBuffer Buffer
		{
			get{ return m_DataBuffer;}
		}

		/// <summary>
		/// Gets the row being updated (Read Only).
		/// </summary>
		public int RowNumber 
		{
			get{return m_Row;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to update the database with this SQL statement or not.
		/// </summary>
		/// <value>
		/// <list>
		/// <item>0 Allow update to happens (default)</item>
		/// <item>1 Skips this SQL</item>
		/// </list>
		/// </value>
		public SqlPreviewAction Action
		{
			get{return m_Action;}
			set{m_Action = value;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("SqlVerb=" + m_SqlVerb.ToString() + ",");
			result.Append("RequestingMethod=" + m_RequestingMethod.ToString() + "," );
			// Buffer is dereferenced here, so ToString needs a non-null DataBuffer. The SQL text
			// is left out of this output.
			result.Append("Buffer=" + m_DataBuffer.ToString() + ",");
			result.Append("RowNumber=" + m_Row.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}


	/// <summary>
	/// Provides initialization data for the <see cref="DataWindow.EndUpdate"/>
	/// events indicating end of deleting, updating and inserting rows from the database.
	/// </summary>
	public class EndUpdateEventArgs: EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the EndUpdateEventArgs class.
		/// </summary>
		/// <param name="RowsInserted">The number of rows inserted into the database</param>
		/// <param name="RowsUpdated">The number of rows updated in the database</param>
		/// <param name="RowsDeleted">The number of rows deleted from the database</param>
		public EndUpdateEventArgs(int RowsInserted,int RowsUpdated,int RowsDeleted)
		{
			// These counts are stored exactly as given, with no check for negative values.
			m_RowsInserted = RowsInserted;
			m_RowsUpdated  = RowsUpdated;
			m_RowsDeleted  = RowsDeleted;
		}
		#endregion

		#region Private Member Variables
		private readonly int m_RowsInserted;
		private readonly int m_RowsUpdated;
		private readonly int m_RowsDeleted;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of rows inserted into the database (Read Only).
		/// </summary>
		public int RowsInserted
		{
			get{return m_RowsInserted;}
		}
		
		/// <summary>
		/// Gets the number of rows updated in the database (Read Only).
		/// </summary>
		public int RowsUpdated
		{
			get{return m_RowsUpdated;}
		}
		
		/// <summary>
		/// Gets the number of rows deleted from the database (Read Only).
		/// </summary>
		public int RowsDeleted
		{
			get{return m_RowsDeleted;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowsInserted=" + m_RowsInserted.ToString() +",");
			result.Append("RowsUpdated=" + m_RowsUpdated.ToString() + ",");
			result.Append("RowsDeleted=" + RowsDeleted.ToString() );
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}
	#region ButtonClickedEventArgs Class

	/// <summary>
	/// Contains information about the <b>Clicked</b>event.
	/// </summary>
	/// <remarks>
	/// The <b>Clicked</b> event occurs when the user clicks on a control <see cref="CommandButton"/>,
	/// <see cref="Picture"/>,or <see cref="StaticText"/> whose <b>Action</b> property is set. (Its
	/// <b>Action</b> property setting is greater than 0.) 
	/// </remarks>

	public class ButtonClickedEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// The code is stored exactly as given. The remarks tie a Clicked event to an Action
		/// setting greater than 0.
		/// </summary>
		public ButtonClickedEventArgs( int ActionCode )
		{
			m_ActionReturnCode = ActionCode ;
		}

		private readonly int m_ActionReturnCode;
		#endregion
	 
		#region Properties

		/// <summary>
		/// Action returned to the <i>Buttonclicked</i> event in the PowerScript 
		/// expression associated with the button, picture, or static text.
		/// </summary>
		public int ActionReturnCode
		{
			get{return m_ActionReturnCode;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("ActionReturnCode=" + m_ActionReturnCode.ToString());
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}

	#endregion //ButtonClickedEventArgs Class

	#region GraphCreatedEventArgs Class

	/// <summary>
	/// Contains information about the <i>GraphCreated</i> event.
	/// </summary>
	public class GraphCreatedEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the GraphCreatedEventArgs class.
		/// </summary>
		/// <param name="name">The name of the graph added.</param>
		public GraphCreatedEventArgs(string name )
		{
			// A null name makes ToString print empty braces.
			m_Name = name ;
		}
		private readonly string m_Name;
		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of the <see cref="Graph"/> (Read Only).
		/// </summary>
		public string Name 
		{
			get{return m_Name;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			// The name goes inside the braces with no "Name=" label, unlike the other classes.
			result.Append( m_Name );
			result.Append("}" );
			return result.ToString();
		}
		#endregion
	}

	#endregion

	#region TreeViewEventArgs Classes
	/// <summary>
	/// When combined with the Treeview extended attributes, provides additional
	/// static data to the <see cref="TreeViewCancelEventArgs"/>,
	/// <see cref="TreeViewExpandingEventHandler"/>,
	/// <see cref="TreeViewCollapsingEventHandler"/>,
	/// <see cref="TreeViewExpandedEventHandler"/> and
	/// <see cref="TreeViewCollapsedEventArgs"/> events.
	/// </summary>
	public class TreeViewEventArgs : EventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the TreeViewEventArgs class.
		/// </summary>
		/// <param name="row">The row number containing the group header.</param>
		/// <param name="groupLevel">The group header's level.</param>
		public TreeViewEventArgs(int row, int groupLevel)
		{
			// The row and level are readonly. Handlers learn which group header is involved but
			// cannot redirect the action to another one.
			m_RowNumber = row;
			m_GroupLevel = groupLevel;
		}
		private readonly int m_GroupLevel;
		private readonly int m_RowNumber;
		#endregion

		#region Properties

		/// <summary>
		/// The row number containing the group header (Read Only).
		/// </summary>
		public int Row
		{
			get{	return m_RowNumber;}
		}

		/// <summary>
		/// The group header's level (Read Only).
		/// </summary>
		public int GroupLevel
		{
			get{return m_GroupLevel;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// The brace is left open on purpose. The derived classes append their own fields, or
			// just "}", to close it.
			StringBuilder result = new StringBuilder(base.ToString());
			result.Append("{" );
			result.Append("RowNumber=");
			result.Append(m_RowNumber.ToString());
			result.Append(",");
			result.Append("GroupLevel=");
			result.Append(m_GroupLevel.ToString());
			return result.ToString();
		}
		#endregion
	}


	/// <summary>
	/// Provides data for the <see cref="TreeViewExpanding"/> and <see cref="TreeViewCollapsing"/> events.
	/// </summary>
	public class TreeViewCancelEventArgs : TreeViewEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the TreeViewCancelEventArgs class.
		/// </summary>
		/// <param name="row">The row number of the group header.</param>
		/// <param name="groupLevel">The group header's level.</param>
		public TreeViewCancelEventArgs(int row, int groupLevel):
			base(row, groupLevel)
		{
			// Expanding or collapsing goes ahead unless a handler sets Cancel.
			m_Cancel = false;
		}
		#endregion

		#region Private Member Variables

		/// <summary>
		/// Gets or sets a value indicating whether the event should be cancelled.
		/// </summary>
		private bool m_Cancel;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether the event should be
		/// cancelled (Read/Write).
		/// </summary>
		public bool Cancel
		{
			get{return m_Cancel;}
			set{m_Cancel = value;}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			// This continues the open brace from TreeViewEventArgs with Cancel and then closes it.
			result.Append(",");
			result.Append("Cancel=");
			result.Append(m_Cancel.ToString());
			result.Append("}");
			return result.ToString();
		}
		#endregion String
	}


	/// <summary>
	/// This adds no members. The separate type lets the expanding event have its own argument type,
	/// with Cancel inherited.
	/// </summary>
	public class TreeViewExpandingEventArgs : TreeViewCancelEventArgs
	{
		public TreeViewExpandingEventArgs(int row, int groupLevel):
			base(row, groupLevel) {}
	}

	/// <summary>
	/// This adds no members. The separate type lets the collapsing event have its own argument
	/// type, with Cancel inherited.
	/// </summary>
	public class TreeViewCollapsingEventArgs : TreeViewCancelEventArgs
	{
		public TreeViewCollapsingEventArgs(int row, int groupLevel):
			base(row, groupLevel) {}
	}


	/// <summary>
	/// Provides data for the <b>TreeViewExpanded</b> events.
	/// </summary>
	public class TreeViewExpandedEventArgs : TreeViewEventArgs
	{
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the TreeViewExpandedEventArgs class.
		/// </summary>
		/// <param name="row">The row number of the group header.</param>
		/// <param name="groupLevel">The group header's level.</param>
		public TreeViewExpandedEventArgs(int row, int groupLevel):
			base(row, groupLevel) {}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder(base.ToString());
			// This closes the brace that TreeViewEventArgs.ToString leaves open. The event adds no
			// fields of its own.
			result.Append("}");
			return result.ToString();
		}
		#endregion
	}


	/// <summary>
	/// Provides data for the <see cref="TreeViewCollapsed"/> events.
	/// </summary>
	public class TreeViewCollapsedEventArgs : TreeViewEventArgs
	{	
		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeViewCollapsedEventArgs"/> class.
		/// </summary>
		/// <param name="row">The row number of the group header.</param>
		/// <param name="groupLevel">The group header's level.</param>
		public TreeViewCollapsedEventArgs(int row, int groupLevel) : base (row, groupLevel){}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of this object instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			StringBuilder result  = new StringBuilder(base.ToString());
			// This closes the brace that TreeViewEventArgs.ToString leaves open. The event adds no
			// fields of its own.
			result.Append("}");
			return result.ToString();
		}
		#endregion
	}
	#endregion
}
