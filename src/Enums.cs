namespace Sybase.DataWindow
{
	using System;
		
	/// <summary>
	/// Values specifying the DataSource Type for the DataWindow
	/// </summary>
	public enum DataSourceType
	{
		/// <summary>
		/// Numbering starts at 1, so the members run 1..5 and default(DataSourceType) is 0, which
		/// has no name.
		/// </summary>
		ExternalData = 1,
		SqlSelect,
		StoredProcedure,
		Unbound,
		AdoDataTable
	}

	/// <summary>
	/// Values specifying the Type of the FileSave
	/// </summary>
	public enum FileSaveAsType
	{
		/// <summary>
		/// The numbers are explicit and have gaps. Casts produce these numbers, so renumbering
		/// changes what is passed on.
		/// </summary>
		Text = 2,
		Csv = 3,
		SqlInsert = 10,
		Clipboard = 11,
		PSReport = 12,
		HtmlTable = 14,
		Xml = 17,
		Pdf = 19,
		Excel = 20,
		EnhancedMetaFile = 21
	}

	/// <summary>
	/// Specifies the way the text file should be encoded in Unicode
	/// </summary>
	public enum FileSaveAsEncoding
	{
		/// <summary>
		/// Declaration order does not matter: Utf8 is 4 although it is listed last.
		/// </summary>
		Ansi = 2,
		Utf16LE = 8,
		Utf16BE = 9,
		Utf8 = 4
	}

	/// <summary>
	/// Values specifying the Number type
	/// </summary>
	public enum DataType
	{
	 	/// <summary>
	 	/// String..Blob are 1..7. Decimal restarts the sequence at 10, so Real is 11, Int is 12 and
	 	/// UnsignedInt is 13. 8 and 9 have no name.
	 	/// </summary>
	 	String = 1,
		Double ,
		DateTime,
		Date,
		Time,
		TimeStamp,
		Blob,
		Decimal = 10,
		Real,
		Int,
		UnsignedInt
	}

	/// <summary>
	/// Values specifying the border style an object in DW
	/// </summary>
	public enum ColumnBorderStyle  : short
	{
		/// <summary>
		/// Short-based to match BorderStyleProperty's Int16Property storage. The values run from
		/// None = 0 to Raised = 6.
		/// </summary>
		None,
		ShadowBox,
		Box,
		ResizeBorder,
		Underline,
		Lowered,
		Raised
	}

	/// <summary>
	/// Values specifying the DataWindow types
	/// </summary>
	public enum DataWindowStyle
	{
		/// <summary>
		/// Implicit numbering runs from None = 0 to GridTreeView = 11. Inserting a member shifts
		/// every later value.
		/// </summary>
		None,
		Tabular,
		Grid,
		FreeForm,
		Graph,
		Group,
		Label,
		Nup,
		Crosstab,
		Composite,
		TreeView ,
		GridTreeView
	}
			
	/// <summary>
	/// Values specifying the border style of DataWindow
	/// </summary>
	public enum DataWindowBorderStyle : short
	{
		None = 0,
		FixedSingle = 1,
		Fixed3D = 2,
		Sizable = 3
	}
	
    /// <summary>
    /// Values specifying the kind of a child DataWindow
    /// </summary>
	internal enum DataWindowChildType
	{
        /// <summary>
        /// DataWindow or DataStore is DDDW (Drop Down Data Window)
        /// </summary>
		DDDW = 1,

        /// <summary>
        /// DataWindow is a NestedChild (embedded child data window)
        /// </summary>
        NestedChild = 2
	}			

	/// <summary>
	/// Values specifying the scroll bar attributes of a DataWindow
	/// </summary>
	public enum DataWindowScrollBars : short
	{
		/// <summary>
		/// Implicit numbering runs 0..5, and the type is short-based.
		/// </summary>
		None,
		Horizontal,
		HorizontalSplit,
		Vertical,
		Both,
		VerticalAndHorizontalSplit
	}

    /// <summary>
    /// Values specifying a horizontal scroll pane
    /// </summary>
	public enum HorizontalScrollPane
	{
		// left scroll pane only
		Left = 1,
		// right scroll pane only
		Right = 2
	}

	/// <summary>
	/// Values identifying objects within a graph
	/// </summary>
	public enum GraphObjectType
	{
		Graph = 0,
		Series = 1,
		Data = 2,
		Category = 3,
		Title = 4,
		SeriesLabel = 5,
		CategoryLabel = 6,
		ValueLabel = 7,
		Legend = 8,
		SeriesAxis = 9,
		CategoryAxis = 10,
		ValueAxis = 11
	}

	/// <summary>
	/// Values specifying the type of a graph
	/// </summary>
	public enum GraphType
	{
		Area = 1,
		Bar = 2,
		Bar3D = 3,
		SolidBar = 4,
		StackedBar = 5,
		SolidStackedBar = 6,
		Column = 7,
		Column3D = 8,
		SolidColumn = 9,
		StackedColumn = 10,
		SolidStackedColumn = 11,
		Line = 12,
		Pie = 13,
		Scatter = 14,
		Area3D = 15,
		Line3D = 16,
		Pie3D = 17
	}

	/// <summary>
	/// Values specifying an axis
	/// </summary>
	public enum Axis
	{
		X = 0,
		Y = 1
	}

	/// <summary>
	/// Values specifying which color of a graph object is meant
	/// </summary>
	public enum GraphColorType : short
	{
		Foreground = 0,
		Background = 1,
		Shade = 2,
		Line = 3
	}

    /// <summary>
    /// Values specifying the where the column is placed
    /// </summary>
	public enum BandType
	{
		/// <summary>
		/// 5 is skipped, so Trailer is 6.
		/// </summary>
		None = 0,
		Detail = 1,
		Header = 2,
		Footer = 3,
		Summary = 4,
        Trailer = 6,
		Background = 7,
		Foreground = 8,
        TreeLevel = 9
	}

	/// <summary>
	/// Values specifying what kind of buffer we're concerning ourselves with
	/// </summary>
	public enum DataBuffer : short
	{        
		/// <summary>
		/// Short-based, and the values are fixed explicitly.
		/// </summary>
		Primary = 0,
		Delete = 1,
		Filter = 2
	}		

	#region Enums for Events
	
	/// <summary>
	/// Values specifying the action taken at the beginning of a retrieve
	/// </summary>
	public enum BeginRetrieveAction
	{
		/// <summary>
		/// Continue is 0, so an unassigned value means continue.
		/// </summary>
		Continue = 0,
		Cancel = 1,
		AppendRows = 2
	}

	/// <summary>
	/// Values specifying a fill pattern
	/// </summary>
	public enum FillStyle
	{
		/// <summary>
		/// Implicit numbering from 0, so Solid is the default value.
		/// </summary>
		Solid,
		Horizontal,
		Vertical,
		ForwardDiagonal,
		BackwardDiagonal,
		Square,
		Diamond
	}

	#endregion
}
