using System;

namespace Sybase.DataWindow
{
    /// <summary>
    /// Specifies the appearance of the ink area.
    /// </summary>
    public enum InkEditMode : int
    {
        /// <summary>Enables collecting ink</summary>
        Ink,
        /// <summary>Enables deleting ink</summary>
        Delete,
        /// <summary>Enables selecting ink</summary>
        Select
    }
    /// <summary>
    /// Specifies Eraser behavior for the sybase.datawindow.dll tablet eraser.
    /// </summary>
    public enum InkEraserMode : int
    {
        /// <summary>Erases the whole stroke</summary>
        Stroke,
        /// <summary>Erases a particular portion of the Stroke, starting with the point nearest the tip of the eraser and continuing until the point stops intersecting with 
        /// the tip of the eraser.</summary>
        Point
    }
    /// <summary>
    /// Specifies valid mouse and pen input modes.
    /// </summary>
    /// <remarks>[Tablet PCs require Windows XP Tablet PC Edition]</remarks>
    public enum InkMode : int
    {
        /// <summary>No input is enabled.</summary>
        Disabled,
        /// <summary>Random mouse and pen strokes in the active region are stored as ink.</summary>
        CollectInk,
        /// <summary>Mouse and pen movements are processed as gestures.</summary>
        CollectInkandGestures
    }
    /// <summary>
    /// Specifies the shape of the barrel tip of a pen.
    /// </summary>
    public enum InkPenTip : int
    {
        /// <summary>The tip is rounded in shape</summary>
        Ball,
        /// <summary>The tip is a flat-shaped, rectangular shape</summary>
        Rectangle
    }
    /// <summary>
    /// Specifies how the picture displays and where it is displayed in the ink area.
    /// </summary>
    /// <remarks>[Tablet PCs require Windows XP Tablet PC Edition]</remarks>
    public enum InkPictureSizeMode : int { Auto, Centered, Normal, Stretched }
    /// <summary>
    /// Specifies the action to take after an ItemChanged event completes.
    /// </summary>
    /// <remarks>
    /// When validating a value, you must call one of the three following method on the ItemChangedEventArgs object passed when the ItemChanged event is raised.
    /// </remarks>
    public enum ItemChangedAction
    {
        /// <summary>
        /// Accepts the value being validated.
        /// </summary>
        Accept,
        /// <summary>
        /// Rejects the value being validated and continues where the cursor is focused.
        /// </summary>
        Reject,
        /// <summary>
        /// Rejects the value being validated and allow focus to change to a different object.
        /// </summary>
        RejectAndAllowFocusChange
    }
    /// <summary>
    /// Specifies the action you want the DataWindow to take after an error occurs.
    /// </summary>
    /// <remarks>
    /// This enum is used by ItemErrorEventArgs ErrorBehavior property.
    /// </remarks>
    public enum ItemErrorAction
    {
        /// <summary>
        /// Rejects the data and displays an error message.
        /// </summary>
        Reject,
        /// <summary>
        /// Rejects the data and does not display an error message.
        /// </summary>
        RejectWithNoMessage,
        /// <summary>
        /// Accepts the data and lets the data pass validation.
        /// </summary>
        Accept,
        /// <summary>
        /// Rejects the data and allows the focus to change to another control, but does not display an error message. 
        /// With this action, when the invalid data loses focus, it is replaced by the value that was in the control when it first received focus.
        /// In this case, the AcceptText method will not throw a DataWindowValidationException and onwards with all the execution.
        /// </summary>
        RejectAndAllowFocusChange
    }
    /// <summary>
    /// Specifies the current status of a row.
    /// </summary>
    /// <remarks>
    /// This enum is used by RowStatus.
    /// </remarks>
    public enum ItemStatus
    {
        /// <summary>
        /// Indicates that the row has not been modified since you retrieved it.
        /// </summary>
        NotModified,
        /// <summary>
        /// Indicates that the row or its highlighted text has been modified.
        /// </summary>
        Modified
    }
    /// <summary>
    /// Specifies line style
    /// </summary>
    public enum LineStyle : short
    {
        /// <summary>solid</summary>
        Continuous,
        /// <summary>
        /// Dashed pattern. LineStyle is backed by short, so any value passed through native or
        /// persisted settings must fit in 16 bits.
        /// </summary>
        Dash,
        /// <summary>
        /// Dotted pattern.
        /// </summary>
        Dot,
        /// <summary>
        /// Alternating dash and dot pattern.
        /// </summary>
        DashDot,
        /// <summary>
        /// Dash followed by two dots.
        /// </summary>
        DashDotDot,
        /// <summary>
        /// Draws nothing; the line keeps its position but is invisible.
        /// </summary>
        Transparent
    }
    /// <summary>
    /// Specifies reset type.
    /// </summary>
    public enum ResetType : short
    {
        /// <summary>Reset everything</summary>
        All = 0,
        /// <summary>Resets category names.</summary>
        Category = 2,
        /// <summary>Resets data values.</summary>
        Data = 3,
        /// <summary>Resets series names.</summary>
        Series = 1
    }
    /// <summary>
    /// Specifies the cursor that displays when you select a row.
    /// </summary>
    public enum RowFocusIndicator : int
    {
        /// <summary>
        /// No indicator is drawn on the current row.
        /// </summary>
        None,
        /// <summary>
        /// Draws a rectangle around the current row.
        /// </summary>
        Rectangle,
        /// <summary>
        /// Shows a hand cursor beside the current row.
        /// </summary>
        Hand
    }

    /// <summary>
    /// Current state of a row. New and NewAndModified mark rows inserted after retrieval, so the
    /// insert path handles them rather than the update path; the order 0 to 3 is relied on by
    /// callers that cast to int.
    /// </summary>
    public enum RowStatus : int
    {
        NotModified,
        Modified,
        New,
        NewAndModified
    }
    /// <summary>
    /// Scroll commands for the grid. These values are passed as command identifiers rather than
    /// ordinals, so they must not be renumbered or made implicit.
    /// </summary>
    public enum ScrollAction : int
    {

        /// <summary>
        /// Moves one row down; paired with ScrollPriorRow at the next identifier.
        /// </summary>
        ScrollNextRow = 1316,
        ScrollPriorRow = 1317,


        /// <summary>
        /// Moves one page; 1318 and 1319 follow the row commands directly.
        /// </summary>
        ScrollNextPage = 1318,
        ScrollPriorPage = 1319,


        /// <summary>
        /// Jumps to the first row. The gap before ScrollEnd at 1326 is part of the identifier set
        /// and must be kept as is.
        /// </summary>
        ScrollHome = 1324,
        ScrollEnd = 1326
    }
    /// <summary>
    /// Specifies the action to take based on the value you pass to the SqlCode property of the SqlPreviewEventArgs
    /// </summary>
    /// <remarks> This enum is used by  SqlAction property</remarks>
    public enum SqlPreviewAction
    {
        /// <summary>Continue</summary>
        Continue,
        /// <summary>Cancel, the entire process of sql statement generation.</summary>
        Cancel,
        /// <summary>Skip the process of sql statement generation.</summary>
        Skip
    }
    /// <summary>
    /// Identifies the method that is calling PreviewFunction event.
    /// </summary>
    /// <remarks>This enum is used by SqlPreviewMethod property.</remarks>
    public enum SqlPreviewMethod
    {
        /// <summary>The Retrieve method</summary>
        Retrieve=1,
        /// <summary>The ReselectRow method</summary>
        ReselectRow=2,
        /// <summary>The UpdateData method</summary>
        UpdateData=3
    }
    /// <summary>
    /// The SQL verb of the statement that is about to be executed
    /// </summary>
    /// <remarks> This enum is used by SqlVerb property</remarks>
    public enum SqlVerb
    {
        /// <summary>
        /// Values start at 1, so a default SqlVerb of 0 matches no verb and marks an unset value.
        /// </summary>
        Select=1,
        Insert=2,
        Delete=3,
        Update=4
    }
    /// <summary>
    /// Specifies point symbol used in Line, Scatter, and XY Scatter graphs.
    /// <remarks>
    /// - Requires point style enabled in graph object.
    /// - Colors are determined by the series color.
    /// </remarks>
    /// </summary>
    public enum SymbolStyle : int
    {
        /// <summary>	No symbol shown.</summary>
        None,
        /// <summary>
        /// Member order sets the numeric symbol code, with None as 0 and Plus as 13; inserting or
        /// reordering members changes every stored symbol.
        /// </summary>
        HollowBox,
        X,
        Star,
        HollowUpArrow,
        HollowDownArrow,
        HollowCircle,
        HollowDiamond,
        SolidBox,
        SolidDownArrow,
        SolidUpArrow,
        SolidDiamond,
        SolidCircle,
        Plus
    }
    /// <summary>
    /// Specifies the units.
    /// </summary>
    public enum Units : int
    {
        /// <summary>300 PB units per unit of measurement.</summary>
        Normalized = 0,
        /// <summary>A pixel is the smallest unit of measure on a screen.</summary>
        Pixels,
        /// <summary>1000 PB units per inch.</summary>
        English,
        /// <summary>1000 PB units per centimeter.</summary>
        Metric
    }
    /// <summary>Specifies what object type an object is.</summary>
    /// <remarks>This enum is used by GetObjectType and GetObjectTypeWithName method.</remarks>
    public enum dwObjectType :
		int
	{
		/// <summary>The object type is DataWindow</summary>
		DataWindow = 1,
		/// <summary>The object type is Column</summary>
		Column,
		/// <summary>The object type is Bitmap</summary>
		Bitmap,
		/// <summary>The object type is Graph</summary>
		Graph,
		/// <summary>The object type is Line</summary>
		Line,
		/// <summary>The object type is Ellipse</summary>
		Ellipse,
		/// <summary>The object type is Rectangle</summary>
		Rectangle,
		/// <summary>The object type is RoundRectangle</summary>
		RoundRectangle,
		/// <summary>The object type is Report</summary>
		Report,
		/// <summary>The object type is TableBlob</summary>
		TableBlob,
		/// <summary>The object type is Text</summary>
		Text,
		/// <summary>The object type is Button</summary>
		Button,
        /// <summary>The object type is ComputedColumn</summary>
        ComputedColumn
    }
}
