using System;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides commands and properties for an unseen (a non-visible control) DataWindow.
	/// </summary>
	public interface IDataStore : IDataWindowBase
	{
		#region Public Methods
		/// <summary>
		/// Creates a data store from syntax
		/// </summary>
		/// <param name="Syntax">The syntax for the data store to create.</param>
		void Create( string Syntax );

		/// <summary>
		/// Finds the next row and column that has data that is not complete or valid
		/// </summary>
		/// <param name="RowNumber">The row index of the found column</param>
		/// <param name="ColumnNumber">The column that was found to have an error, starting with 1</param>
		/// <param name="Buffer">Primary, Delete or Filter</param>
		/// <param name="UpdateOnly">True if update requires the column, or false for just this column</param>
		void FindNextRequiredColumn( ref int RowNumber, ref short ColumnNumber, DataBuffer Buffer, bool UpdateOnly );

		/// <summary>
		/// Gets the changes made to the DataWindow
		/// </summary>
		/// <returns>Returns the changes made to the DataWindow</returns>
		DataWindowChanges GetChanges();

		/// <summary>
		/// Gets the column number of the currently selected column
		/// </summary>
		/// <returns>Returns zero if nothing is selected or a 1-based column number if there's a selection</returns>
		short GetColumnNumber();

		/// <summary>
		/// Gets the column name of the currently selected column
		/// </summary>
		/// <returns>Returns an empty string if nothing is selected or the name of the column if there's a selection</returns>
		string GetColumnName();

		/// <summary>
		/// Gets the current full state of the datawindow
		/// </summary>
		/// <returns>Returns the current full state of the datawindow</returns>
		DataWindowFullState GetFullState();

		/// <summary>
		/// Sets the changed column(s) in the DataWindow.
		/// </summary>
		/// <param name="Changes">The changes in the same format GetChanges() returns.</param>
		void SetChanges( DataWindowChanges Changes );

		/// <summary>
		/// Sets the Current Column by visible column position
		/// </summary>
		/// <param name="ColumnNumber">A 1-based column number</param>
		void SetColumn( short ColumnNumber );

		/// <summary>
		/// Sets the Column to current in the DataWindow based on the column name.
		/// </summary>
		/// <param name="ColumnName">String containing the name of the column made current.</param>
		void SetColumn( string ColumnName );

		/// <summary>
		/// Sets the full state of the datawindow.
		/// </summary>
		/// <param name="FullState">The new full state</param>
		void SetFullState( DataWindowFullState FullState );

		/// <summary>
		/// Sets the DataWindow SQL Syntax
		/// </summary>
		/// <param name="SqlSyntax">A string containing the SQL syntax to set the DataWindow's SQL to.</param>
		void SetSqlUpdate( string SqlSyntax ) ;

		#endregion

		#region Properties

		/// <summary>
		/// Both accessors are part of the contract, so an implementation must allow the object name
		/// to be changed after creation.
		/// </summary>
		string DataWindowObject
		{
			get;
			set;
		}

		/// <summary>
		/// This is a single string, while DataWindowObjectBrowserForm takes libraries as a string
		/// array, so a caller moving between the two must convert.
		/// </summary>
		string LibraryList
		{
			get;
			set;
		}

		#endregion
			
		#region Events

		/// <summary>
		/// Represents the method that will handle the ItemError event.
		/// </summary>
		event ItemErrorEventHandler ItemError;

		/// <summary>
		/// Represents the method that will handle the DataWindowCreated event.
		/// </summary>
		event DataWindowCreatedEventHandler DataWindowCreated ;

		#region Printing

		/// <summary>
		/// Represents the method that will handle the BeginPrint event.
		/// </summary>
		event BeginPrintEventHandler BeginPrint ;

		/// <summary>
		/// Represents the method that will handle the PagePrinting event.
		/// </summary>
		event PagePrintingEventHandler PagePrinting;

		/// <summary>
		/// Represents the method that will handle the EndPrint event.
		/// </summary>
		event EndPrintEventHandler EndPrint ;

		#endregion

		#region Retrieve

		/// <summary>
		/// Raised at the end of a retrieve operation.
		/// </summary>
		event EndRetrieveEventHandler EndRetrieve;

		/// <summary>
		/// Raised when a row is retrieved.
		/// </summary>
		event RowRetrievedEventHandler RowRetrieved;

		/// <summary>
		/// Raised immediately before the rows are retrieved.
		/// </summary>
		event BeginRetrieveEventHandler BeginRetrieve;

		/// <summary>
		/// Raised when the DataWindowControl is told to display the SQL Syntax
		/// </summary>
		event SqlPreviewEventHandler SqlPreview;

		#endregion

		#region Update

		/// <summary>
		/// Raised after the rows are updated in the database.
		/// </summary>
		event EndUpdateEventHandler EndUpdate;

		/// <summary>
		/// Raised immediately before the DataWindowControl's update part of the SQL is executed.
		/// </summary>
		event BeginUpdateEventHandler BeginUpdate;

		#endregion

		#region TreeView

		/// <summary>
		/// Raised immediately before a branch in the DataWindowControl is expanded.
		/// </summary>
		event TreeViewExpandingEventHandler TreeViewExpanding;

		/// <summary>
		/// Raised immediately before a branch in the DataWindowControl is collapsed.
		/// </summary>
		event TreeViewCollapsingEventHandler TreeViewCollapsing;

		/// <summary>
		/// Raised after a branch in the DataWindowControl is expanded.
		/// </summary>
		event TreeViewExpandedEventHandler TreeViewExpanded;

		/// <summary>
		/// Raised after a branch in the DataWindowControl is collapsed.
		/// </summary>
		event TreeViewCollapsedEventHandler TreeViewCollapsed;

		#endregion

		#endregion

	}

	#region IDataWindowControlEventCallBack

	/// <summary>
	/// Represents the method that will handle the BeginPrint event.
	/// </summary>
	public delegate void BeginPrintEventHandler( object sender, BeginPrintEventArgs e );

	/// <summary>
	/// Represents the method that will handle the BeginRetrieve event.
	/// </summary>
	public delegate void BeginRetrieveEventHandler( object sender, BeginRetrieveEventArgs e );

	/// <summary>
	/// Represents the method that will handle the BeginUpdate event.
	/// </summary>
	public delegate void BeginUpdateEventHandler( object sender, System.ComponentModel.CancelEventArgs e );

	/// <summary>
	/// Represents the method that will handle the ButtonClicked event.
	/// </summary>
	public delegate void ButtonClickedEventHandler( object sender, ButtonClickedEventArgs e );

	/// <summary>
	/// Represents the method that will handle the ButtonClicking event.
	/// </summary>
	public delegate void ButtonClickingEventHandler( object sender, System.ComponentModel.CancelEventArgs e );

	/// <summary>
	/// Represents the method that will handle the DataWindowCreated event.
	/// </summary>
	public delegate void DataWindowCreatedEventHandler( object sender, DataWindowCreatedEventArgs e );

	/// <summary>
	/// Represents the method that will handle the KeyDown event of a DataWindow.
	/// </summary>
	public delegate void DataWindowKeyDownEventHandler( object sender, System.Windows.Forms.KeyEventArgs e );

	/// <summary>
	/// Represents the method that will handle the DbError event.
	/// </summary>
	internal delegate void DbErrorEventHandler( object sender, DbErrorEventArgs e );

	/// <summary>
	/// Represents the method that will handle the DropDown event.
	/// </summary>
	public delegate void DropDownEventHandler( object sender, System.EventArgs e );

	/// <summary>
	/// Represents the method that will handle the EditChanged event.
	/// </summary>
	public delegate void EditChangedEventHandler( object sender, EditChangedEventArgs e );

	/// <summary>
	/// Represents the method that will handle the EndPrint event.
	/// </summary>
	public delegate void EndPrintEventHandler( object sender, EndPrintEventArgs e );

	/// <summary>
	/// Represents the method that will handle the EndRetrieve event.
	/// </summary>
	public delegate void EndRetrieveEventHandler( object sender, EndRetrieveEventArgs e );

	/// <summary>
	/// Represents the method that will handle the EndUpdate event.
	/// </summary>
	public delegate void EndUpdateEventHandler( object sender, EndUpdateEventArgs e );

	/// <summary>
	/// Represents the method that will handle the GraphCreated event.
	/// </summary>
	public delegate void GraphCreatedEventHandler( object sender, GraphCreatedEventArgs e );

	#endregion
}
