/*
 * Wraps one native DataWindow handle in a Windows Forms control. The constructor loads the engine
 * or throws. After that, setting DataWindowObject or calling ReloadDataWindowObject destroys any
 * current object, asks SHR to find the named object in LibraryList, and then creates its store,
 * event bridge and style. LibraryList is only stored, so it must be set before DataWindowObject,
 * or the object must be reloaded after it changes. Between BeginInit and EndInit, name changes are
 * deferred to a single load. Engine notifications come back through the internal Notify methods,
 * which raise the public events, and Transaction.Disconnect reaches OnTransactionDisconnect.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// The visual control that owns one native DataWindow object, loaded from LibraryList and
	/// DataWindowObject, and raises the DataWindow's events.
	/// </summary>
	[Designer(typeof(DataWindowDesigner))]
	public class DataWindowControl : System.Windows.Forms.Control, IDataWindowBase, ISupportInitialize
	{
		private String	m_DataWindowObject;
		private String	m_LibraryList;
		private IntPtr	m_pDW;
		private DataWindowStyle m_Style;
		private DataWindowDbObjects m_DbObjects;
		private Services SVC;
		private SemanticFunctions SF;
		private Shared SHR;
		private DataWindowEvents DWEV;
		private bool	m_bInInit;
		private bool	m_bDataObjectChanged;

		public DataWindowControl()
		{
			SVC = new Services();
			SF = new SemanticFunctions();
			// A zero result means the engine did not load. Throwing here means no instance exists
			// without it, so every later member can assume SVC and SF are set.
			if ( SVC.LoadDataWindowEngine() == 0 )
				throw new DataWindowServerLoadFailedException("DataWindow Server not found.");
			SHR = new Shared(SVC, this, SF);
			m_DbObjects = new DataWindowDbObjects(this);
		}

		#region Object

		/// <summary>
		/// The DataWindow Object to be loaded into the control
		/// </summary>
		[Description("The DataWindow Object to be loaded into the DataWindowControl")]
		[Category("DataWindow")]
		public String DataWindowObject
		{
			get { return m_DataWindowObject; }
			set
			{
				// The same name is skipped only while an object is loaded. With a zero handle, for
				// example after a failed lookup, assigning the same name tries the load again.
				// After changing LibraryList while an object is loaded, call
				// ReloadDataWindowObject instead.
				if ( (m_DataWindowObject == value) && ( m_pDW != IntPtr.Zero ) )
					return;
				m_DataWindowObject = value;
				// Between BeginInit and EndInit the change is only recorded; EndInit loads once.
				if ( m_bInInit )
					m_bDataObjectChanged = true;
				else
					ReloadDataWindowObject();
			}
		}

		/// <summary>
		/// Starts initialization: DataWindowObject changes are recorded until EndInit.
		/// </summary>
		public void BeginInit()
		{
			m_bInInit = true;
			// The flag is cleared so that only changes made during this initialization trigger the
			// load in EndInit.
			m_bDataObjectChanged = false;
		}

		/// <summary>
		/// Ends initialization and loads the object once if DataWindowObject changed.
		/// </summary>
		public void EndInit()
		{
			// EndInit without a matching BeginInit does nothing.
			if ( !m_bInInit )
				return;
			m_bInInit = false;
			if ( m_bDataObjectChanged )
			{
				m_bDataObjectChanged = false;
				ReloadDataWindowObject();
			}
		}

		/// <summary>
		/// The list of libraries to search for DataWindow Objects
		/// </summary>
		[Category("DataWindow")]
		[Description("The list of libraries to search for DataWindow Objects")]
		[Editor(typeof(LibraryListEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public String LibraryList
		{
			get { return m_LibraryList; }
			set { m_LibraryList = value; }
		}

		/// <summary>
		/// Loads the DataWindow object again from LibraryList and DataWindowObject. A name that no
		/// library holds leaves the control without an object.
		/// </summary>
		public void ReloadDataWindowObject()
		{
			// Clearing first means an empty name or a failed lookup leaves the control with no
			// object rather than the previous one.
			ClearDataWindowObject();
			if ( m_DataWindowObject == null || m_DataWindowObject == String.Empty )
				return;

			bool oMemory, bGenerated;
			string sFilePath;
			// A zero handle means no library held the name; the out values are used only when the
			// lookup succeeds.
			m_pDW = SHR.NarrowDownDataWindowObject(m_LibraryList, m_DataWindowObject, out oMemory, out bGenerated, out sFilePath);
			if ( m_pDW == IntPtr.Zero )
				return;
			SVC.CreateDataStore(m_pDW);
			// Before the window exists, a zero handle is passed; OnHandleCreated builds the bridge
			// again with the real one.
			DWEV = new DataWindowEvents(this, m_pDW, IsHandleCreated ? Handle : IntPtr.Zero);
			// The engine reports the style as a number, which is cast onto DataWindowStyle.
			m_Style = (DataWindowStyle)SVC.GetDataWindowType(m_pDW);
			// Data is read from sFilePath into the new object only when both flags are set.
			if ( bGenerated && oMemory )
				SVC.LoadDataFromFile(m_pDW, sFilePath);
			// Repaints so the newly loaded object shows.
			Invalidate();
		}

		/// <summary>
		/// The engine gets the window handle once it exists.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Replaces the bridge that was made without a window handle; with no object loaded
			// there is nothing to hook.
			if ( m_pDW != IntPtr.Zero )
				DWEV = new DataWindowEvents(this, m_pDW, Handle);
		}

		/// <summary>
		/// Destroys the native object, if any, and drops its events and transaction record.
		/// </summary>
		private void ClearDataWindowObject()
		{
			if ( m_pDW != IntPtr.Zero )
			{
				// After destroying, every member tied to the old handle is reset so nothing refers
				// to it: the counts read 0, the style is None, events are dropped and the
				// transaction record is cleared.
				SVC.DestroyDataStore(m_pDW);
				m_pDW = IntPtr.Zero;
				m_Style = DataWindowStyle.None;
				DWEV = null;
				m_DbObjects.UpdateDbConnectionOrTransaction(null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Runs for both values of disposing, so the native object is destroyed on either path.
			ClearDataWindowObject();
			base.Dispose(disposing);
		}

		internal IntPtr pDW
		{
			get { return m_pDW; }
		}

		internal void OnTransactionDisconnect()
		{
			// Transaction.Disconnect calls this before closing its connection. The record is
			// dropped even when no object is loaded, and the engine's transaction is reset only
			// when one is.
			m_DbObjects.UpdateDbConnectionOrTransaction(null);
			if ( m_pDW != IntPtr.Zero )
				SF.ResetTransObject(m_pDW);
		}

		#endregion

		#region IDataWindowBase

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RowCount
		{
			// With no object loaded, the counts give 0 instead of calling the engine.
			get { return m_pDW == IntPtr.Zero ? 0 : SF.RowCount(m_pDW); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FilteredCount
		{
			get { return m_pDW == IntPtr.Zero ? 0 : SF.FilteredCount(m_pDW); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DeletedCount
		{
			get { return m_pDW == IntPtr.Zero ? 0 : SF.DeletedCount(m_pDW); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataWindowStyle Style
		{
			get { return m_Style; }
		}

		public int InsertRow(int RowNumber)
		{
			return SHR.InsertRow(m_pDW, RowNumber);
		}

		public void Reset()
		{
			SHR.Reset(m_pDW);
		}

		public GraphicObject GetObjectByName(string ObjectName)
		{
			return SHR.GetObjectByName(m_pDW, ObjectName);
		}

		#endregion

		#region Events

		public event ButtonClickedEventHandler ButtonClicked;
		public event ButtonClickingEventHandler ButtonClicking;
		public event DataWindowKeyDownEventHandler DataWindowKeyDown;
		public event DropDownEventHandler DropDown;
		public event EditChangedEventHandler EditChanged;
		public event GraphCreatedEventHandler GraphCreated;
		public event ItemChangedEventHandler ItemChanged;
		public event ItemErrorEventHandler ItemError;
		public event ItemFocusChangedEventHandler ItemFocusChanged;
		/// <summary>
		/// Internal, so only code inside this library can subscribe.
		/// </summary>
		internal event ItemValueChangedEventHandler ItemValueChanged;
		public event RowFocusChangedEventHandler RowFocusChanged;
		public event RowFocusChangingEventHandler RowFocusChanging;
		public event ScrollHorizontalEventHandler ScrollHorizontal;
		public event ScrollVerticalEventHandler ScrollVertical;
		public event BeginRetrieveEventHandler BeginRetrieve;
		public event RowRetrievedEventHandler RowRetrieved;
		public event EndRetrieveEventHandler EndRetrieve;
		public event BeginUpdateEventHandler BeginUpdate;
		public event EndUpdateEventHandler EndUpdate;
		public event SqlPreviewEventHandler SqlPreview;
		public event BeginPrintEventHandler BeginPrint;
		public event PagePrintingEventHandler PagePrinting;
		public event EndPrintEventHandler EndPrint;
		public event TreeViewExpandingEventHandler TreeViewExpanding;
		public event TreeViewCollapsingEventHandler TreeViewCollapsing;
		public event TreeViewExpandedEventHandler TreeViewExpanded;
		public event TreeViewCollapsedEventHandler TreeViewCollapsed;

		/// <summary>
		/// Each Notify method raises its event only when it has subscribers; the caller builds the
		/// arguments.
		/// </summary>
		internal void NotifyButtonClicked(ButtonClickedEventArgs e) { if ( ButtonClicked != null ) ButtonClicked(this, e); }
		/// <summary>
		/// Handlers may set Cancel on the same argument object the caller passed in.
		/// </summary>
		internal void NotifyButtonClicking(CancelEventArgs e) { if ( ButtonClicking != null ) ButtonClicking(this, e); }
		/// <summary>
		/// Click and double-click go through Control's own OnClick and OnDoubleClick, so they raise
		/// the standard Click and DoubleClick events.
		/// </summary>
		internal void NotifyClick() { OnClick(EventArgs.Empty); }
		internal void NotifyDoubleClick() { OnDoubleClick(EventArgs.Empty); }
		internal void NotifyDataWindowKeyDown(KeyEventArgs e) { if ( DataWindowKeyDown != null ) DataWindowKeyDown(this, e); }
		internal void NotifyDropDown(EventArgs e) { if ( DropDown != null ) DropDown(this, e); }
		internal void NotifyEditChanged(EditChangedEventArgs e) { if ( EditChanged != null ) EditChanged(this, e); }
		internal void NotifyGraphCreated(GraphCreatedEventArgs e) { if ( GraphCreated != null ) GraphCreated(this, e); }
		internal void NotifyItemChanged(ItemChangedEventArgs e) { if ( ItemChanged != null ) ItemChanged(this, e); }
		internal void NotifyItemError(ItemErrorEventArgs e) { if ( ItemError != null ) ItemError(this, e); }
		internal void NotifyItemFocusChanged(ItemFocusChangedEventArgs e) { if ( ItemFocusChanged != null ) ItemFocusChanged(this, e); }
		internal void NotifyItemValueChanged(ItemValueChangedEventArgs e) { if ( ItemValueChanged != null ) ItemValueChanged(this, e); }
		internal void NotifyRowFocusChanged(RowFocusChangedEventArgs e) { if ( RowFocusChanged != null ) RowFocusChanged(this, e); }
		internal void NotifyRowFocusChanging(RowFocusChangingEventArgs e) { if ( RowFocusChanging != null ) RowFocusChanging(this, e); }
		internal void NotifyScrollHorizontal(ScrollHorizontalEventArgs e) { if ( ScrollHorizontal != null ) ScrollHorizontal(this, e); }
		internal void NotifyScrollVertical(ScrollVerticalEventArgs e) { if ( ScrollVertical != null ) ScrollVertical(this, e); }
		internal void NotifyBeginRetrieve(BeginRetrieveEventArgs e) { if ( BeginRetrieve != null ) BeginRetrieve(this, e); }
		internal void NotifyRowRetrieved(RowRetrievedEventArgs e) { if ( RowRetrieved != null ) RowRetrieved(this, e); }
		internal void NotifyEndRetrieve(EndRetrieveEventArgs e) { if ( EndRetrieve != null ) EndRetrieve(this, e); }
		internal void NotifyBeginUpdate(CancelEventArgs e) { if ( BeginUpdate != null ) BeginUpdate(this, e); }
		internal void NotifyEndUpdate(EndUpdateEventArgs e) { if ( EndUpdate != null ) EndUpdate(this, e); }
		internal void NotifySqlPreview(SqlPreviewEventArgs e) { if ( SqlPreview != null ) SqlPreview(this, e); }
		internal void NotifyBeginPrint(BeginPrintEventArgs e) { if ( BeginPrint != null ) BeginPrint(this, e); }
		internal void NotifyPagePrint(PagePrintingEventArgs e) { if ( PagePrinting != null ) PagePrinting(this, e); }
		internal void NotifyEndPrint(EndPrintEventArgs e) { if ( EndPrint != null ) EndPrint(this, e); }
		internal void NotifyTreeViewExpanding(TreeViewExpandingEventArgs e) { if ( TreeViewExpanding != null ) TreeViewExpanding(this, e); }
		internal void NotifyTreeCollapsing(TreeViewCollapsingEventArgs e) { if ( TreeViewCollapsing != null ) TreeViewCollapsing(this, e); }
		internal void NotifyTreeViewExpanded(TreeViewExpandedEventArgs e) { if ( TreeViewExpanded != null ) TreeViewExpanded(this, e); }
		internal void NotifyTreeViewCollapsed(TreeViewCollapsedEventArgs e) { if ( TreeViewCollapsed != null ) TreeViewCollapsed(this, e); }

		/// <summary>
		/// Database errors are kept for the exception the failed call throws.
		/// </summary>
		internal void NotifyDbError(DbErrorEventArgs e)
		{
			SHR.SaveDbErrorInfo(e);
		}

		#endregion
	}
}
