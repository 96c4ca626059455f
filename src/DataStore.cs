using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// This is a non-visual component that owns one native DataWindow object. Rebuilding or
	/// disposing it destroys that object, and it also invalidates the child handles and buffer
	/// views taken from it.
	/// </summary>
	[ToolboxBitmap(typeof(DataStore), "DataStore.bmp")]
	public class DataStore : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize, IDataStore, IDataWindowBase
	{
		private System.ComponentModel.Container components;
		private String	m_DataWindowObject;
		private String	m_LibraryList;
		/// <summary>
		/// This is the handle of the native object. IntPtr.Zero means no object is loaded, and most
		/// members pass that zero on without checking.
		/// </summary>
		private IntPtr	m_pDW;
		private DataWindowStyle m_Style;
		private DataWindowDbObjects m_DbObjects;
		/// <summary>
		/// Children are indexed by name for GetChild, and they are cut off from the native object
		/// whenever it is cleared.
		/// </summary>
		private Hashtable m_ChildDataWindows;

		/// <summary>
		/// Reference to DataWindow services
		/// </summary>
		private Services SVC;

		/// <summary>
		/// References to the DataWindow semantic functions.
		/// </summary>
		private SemanticFunctions SF;

		/// <summary>
		/// References to the DataWindow shared helper methods.
		/// </summary>
		private Shared SHR;

		/// <summary>
		/// A reference to the DWEV object (used to handle all the DW events)
		/// </summary>
		private DataWindowEvents DWEV;

		/// <summary>
		/// This is true only while _SetFullState rebuilds the object, and it delays the
		/// DataWindowCreated event until the data is restored.
		/// </summary>
		private	bool m_bInSetFullState;

		/// <summary>
		/// The three buffer views are null until an object is loaded, and they are replaced
		/// whenever it is rebuilt.
		/// </summary>
		public Data PrimaryData;
		public Data FilteredData;
		public Data DeletedData;

		/// Handlers of the DataStore events.
		private event BeginPrintEventHandler beginPrint;
		private event EndPrintEventHandler endPrint;
		private event PagePrintingEventHandler pagePrinting;
		private event ItemErrorEventHandler itemError;
		private event ItemValueChangedEventHandler itemValueChanged;
		private event DataWindowCreatedEventHandler dataWindowCreated;
		private event EndRetrieveEventHandler endRetrieve;
		private event BeginRetrieveEventHandler beginRetrieve;
		private event RowRetrievedEventHandler rowRetrieved;
		private event SqlPreviewEventHandler sqlPreview;
		private event EndUpdateEventHandler endUpdate;
		private event BeginUpdateEventHandler beginUpdate;
		private event TreeViewExpandingEventHandler treeViewExpanding;
		private event TreeViewCollapsingEventHandler treeViewCollapsing;
		private event TreeViewExpandedEventHandler treeViewExpanded;
		private event TreeViewCollapsedEventHandler treeViewCollapsed;

		/// <summary>
		/// Flags whether the destructor is finalizing
		/// </summary>
		private bool m_Finalizing = false;


		#region Constructor related

		public DataStore( System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			// InitDataStore runs after the container registration, so an engine load failure
			// throws after this instance is already in the container.
			InitializeComponent();
			InitDataStore ( );
		}

		public DataStore()
		{
			InitializeComponent();
			InitDataStore ( );
		}

		public DataStore(String InitLibraryList, String InitDataWindowObject)
		{
			InitializeComponent();
			InitDataStore ( );
			m_LibraryList = InitLibraryList;
			m_DataWindowObject = InitDataWindowObject;	

			// The object is built straight away from the given names, so this constructor can
			// throw when the lookup fails outside a designer.
			RecreateDataStore( );
		}

		#endregion

		#region DataWindow Specific Methods

		public override String ToString( )
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder("Sybase.DataWindow.DataStore");
			str.Append(" : " );
			str.Append(DataWindowObject);
			return str.ToString();
		}

		private void InitDataStore()
		{
			int res = 0;
			m_pDW = IntPtr.Zero;
			m_Style = DataWindowStyle.None;
			m_bInSetFullState = false;
			m_ChildDataWindows = new Hashtable();
			// The database object helper is created before the engine load, so it exists even when
			// the constructor throws below.
			m_DbObjects = new DataWindowDbObjects( (IDataWindowBase) this );
			SVC = new Services ( );	//Create the DataWindow services object
			SF = new SemanticFunctions ( ); // Create the DataWindow semantic functions object
			SHR = new Shared ( SVC, this, SF );	//Create the shared helper object

			// Gracefully handle error if PBDW105 is not found
			res = SVC.LoadDataWindowEngine();
			// A zero result from loading the native engine means the DLL could not be loaded. The
			// constructor then throws, so no DataStore exists without an engine.
			if (res == 0)
			{
				string pbdwn105 = "PBDWN105.DLL";
				throw new DataWindowServerLoadFailedException("DataWindow Server " + pbdwn105 + " not found.");
			}
		}

		private void ClearDataWindowObject ( )
		{
			// The native object is destroyed only when one exists, but the child list and
			// connection references are always reset, so this method can run more than once.
			// Dispose can call it again after an explicit Dispose.
			if ( SVC != null && m_pDW != IntPtr.Zero)
			{
				SVC.DestroyDataStore(m_pDW);
				m_pDW = IntPtr.Zero;
				m_Style = DataWindowStyle.None;
				DWEV = null; // clean the DW event object
				PrimaryData = null;
				FilteredData = null;
				DeletedData = null;
			}
			//Clear the child datawindow list
			IDictionaryEnumerator myEnumerator = m_ChildDataWindows.GetEnumerator(); 
			// Child DataWindows handed out by GetChild hold native handles that belong to this
			// object. Their pointers are zeroed before the table is cleared so they can't reach
			// the object after DestroyDataStore has freed it.
			while ( myEnumerator.MoveNext() )
			{
				DataWindowChild temp = (DataWindowChild) myEnumerator.Value;
				if ( temp != null )
					temp.pDW = IntPtr.Zero;
			}
			m_ChildDataWindows.Clear();

			//If we are not finalizing - update the db connection
			if ( ! m_Finalizing )
				m_DbObjects.UpdateDbConnectionOrTransaction ( null );
			else
			{
				//If we are in the finalizing step, skip the releaseConnection procedure and get rid of the Transaction & AdoTransaction object directly 
				m_DbObjects.m_AdoTransaction = null;
				m_DbObjects.m_Transaction = null;
			}
		}

		//Recreate the DataStore with the specified DW Object
		private void RecreateDataStore()
		{
			// The old native object, its children and the connection binding are released before a
			// new one is loaded, even when the new name turns out to be empty.
			if ( m_pDW != IntPtr.Zero )
				ClearDataWindowObject ();
	
			//Recreate the datastore if an valid datawindow object name and libraries are given
			if ( m_DataWindowObject != null && m_DataWindowObject != String.Empty )
			{
				Boolean oMemory = false;
				Boolean bGenerated = false;
				String  sFilePath = null;
				
				// The out values say how the object was found. bGenerated means it was generated
				// at runtime from a file at sFilePath, and oMemory controls both the data load
				// below and whether a failed lookup throws.
				m_pDW = SHR.NarrowDownDataWindowObject ( m_LibraryList, m_DataWindowObject, out oMemory, out bGenerated, out sFilePath );
				//Only complete the remainder of this block if we actually found a DataWindow
				if ( m_pDW != IntPtr.Zero ) 
				{
					SVC.CreateDataStore ( m_pDW );
					DWEV = new DataWindowEvents ( this, m_pDW, IntPtr.Zero ); // Since there is no dwControl assoicated with DataStore, pass Zero
					m_Style = (DataWindowStyle) SVC.GetDataWindowType ( m_pDW ); // Either DWStyle.Composite or DWStyle.Regular

					// Only an object generated from a file and flagged as in memory gets its rows
					// loaded from that file. Other objects start with empty buffers.
					if (bGenerated)
					{
						//  DataWindow was generated at runtime from a file	
                        if (oMemory)
                        {
                            SVC.LoadDataFromFile(m_pDW, sFilePath);
                        }
					}

					//Create a new DataWindow Created event argument
					DataWindowCreatedEventArgs e = new DataWindowCreatedEventArgs ( m_DataWindowObject );
					
					// Create the Data Classes for retrieving Data window Data.
					PrimaryData = new Data ( DataBuffer.Primary, this, SF, SHR );
					// The three buffer views are rebuilt with every object so they never refer to
					// a destroyed handle. ClearDataWindowObject sets them to null when the object
					// goes away.
					FilteredData = new Data ( DataBuffer.Filter, this, SF, SHR );
					DeletedData = new Data ( DataBuffer.Delete, this, SF, SHR );

					// The event is raised last so handlers can already use PrimaryData,
					// FilteredData and DeletedData.
					OnDataWindowCreated( e );
				}

				//Throw, if the named datawindow object could not be loaded into the datastore.
				if ( m_pDW == IntPtr.Zero )
				{
					// A failed lookup throws only when oMemory is set and the component is not
					// hosted in a designer. Otherwise the DataStore is left with no object, the
					// counts return 0, and most other members pass a zero handle on.
					if ( oMemory && !DesignMode )
						throw new DataWindowLoadFailedException ( m_DataWindowObject );
				}
			}
		}

		//Recreate the DataStore with the specified DW Object
		private void RecreateDataStore( IntPtr given_DW )
		{
			if ( m_pDW != IntPtr.Zero )
				ClearDataWindowObject ();

			// The caller gives up the handle to this DataStore, and ClearDataWindowObject later
			// destroys it together with the rest.
			m_pDW = given_DW;
			SVC.CreateDataStore( m_pDW );
			DWEV = new DataWindowEvents ( this, m_pDW, IntPtr.Zero ); // Since there is no dwControl assoicated with DataStore, pass Zero
			m_Style = (DataWindowStyle) SVC.GetDataWindowType ( m_pDW ); // Either DWStyle.Composite or DWStyle.Regular
			PrimaryData = new Data ( DataBuffer.Primary, this, SF, SHR );
			FilteredData = new Data ( DataBuffer.Filter, this, SF, SHR );
			DeletedData = new Data ( DataBuffer.Delete, this, SF, SHR );

			// we want to defer raising these events till SetFullState dust settles
			if ( ! m_bInSetFullState )
			{
				//Create a new DataWindow Created event argument
				DataWindowCreatedEventArgs e = new DataWindowCreatedEventArgs ( m_DataWindowObject );
				OnDataWindowCreated( e );
			}
		}

	
		/// <summary>
		///  Internal notification issued by DataWindowDbObject
		///  in the event of an this.DbDisconnect
		/// </summary>
		internal void OnTransactionDisconnect ( )
		{
			// The managed connection record is cleared first. The native object then drops its own
			// reference, so later retrievals need a new SetTransaction.
			m_DbObjects.UpdateDbConnectionOrTransaction ( null );

			// reset native level DW transaction object reference
			if ( m_pDW != IntPtr.Zero )
				SF.ResetTransObject( m_pDW );
		}

		#endregion

		#region DataWindowControl Interface Properties 

		/// <summary>
		/// The DataWindow Object to be loaded into the DataStore
		/// </summary>
		[Editor(typeof(DataWindowObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The DataWindow Object to be loaded into the DataStore")]
		[Category("DataWindow")]
		public String DataWindowObject
		{
			get { return m_DataWindowObject; }
			set 
			{ 
				// Setting the same name again is a no-op only while an object is loaded. The same
				// name with no handle, for example after a failed load or after SetFullState
				// cleared the name, tries the load again.
				if ( (m_DataWindowObject == value) && ( m_pDW != IntPtr.Zero ) )
					return;

				m_DataWindowObject = value;
                // Between BeginInit and EndInit the change is only recorded, so a designer that
                // sets LibraryList after DataWindowObject still has the library list in place when
                // EndInit does the single rebuild.
                if (m_bInInit)
                {
                    m_bDataObjectChanged = true;
                }
                else
                {
                    // Outside initialization every accepted change rebuilds at once, so any
                    // pending deferred change is settled here and EndInit must not rebuild a
                    // second time.
                    if (m_bDataObjectChanged)
                    {
                        m_bDataObjectChanged = false;
                    }
                    RecreateDataStore();
                }
				// An empty name leaves no object after the rebuild, so the style is forced back to
				// None. A null name does not reach this branch and keeps whatever style
				// RecreateDataStore left, which is None once the old object has been cleared.
				if ( m_DataWindowObject == String.Empty )
				{
					m_Style = DataWindowStyle.None;
				}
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

		#endregion

		#region DataStore Properties

		internal IntPtr pDW
		{
			get { return m_pDW; }
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int DeletedCount {
			get {
				// With no object loaded the counts report 0 instead of throwing, so callers can
				// poll them safely before DataWindowObject is set.
				if ( m_pDW == IntPtr.Zero )
					return 0;
				else
					return SF.DeletedCount ( m_pDW );
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int FilteredCount {
			get {
				if ( m_pDW == IntPtr.Zero )
					return 0;
				else
					return SF.FilteredCount ( m_pDW );
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int ModifiedCount {
			get {
				if ( m_pDW == IntPtr.Zero )
					return 0;
				else
					return SF.ModifiedCount ( m_pDW );
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int RowCount {
			get { 
				if ( m_pDW == IntPtr.Zero )
					return 0;
				else
					return SF.RowCount ( m_pDW );
			}
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public short ColumnCount {
			get {
				// The native Describe result is parsed as a short, so text that is not a number
				// throws FormatException.
				string v = SF.Describe ( m_pDW, "DATAWINDOW.COLUMN.COUNT") ;
				return short.Parse(v);
			}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int CurrentRow {
			get { 
				// With no object, CurrentRow is also 0, and so is any value a caller may compare
				// it against.
				if ( m_pDW == IntPtr.Zero )
					return 0;
				else
					return SF.GetRow ( m_pDW );
			}
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DataWindowStyle Style {
			get {
				return m_Style;
			}
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DataSourceType DataSourceType {
			get {
                return SHR.GetDataSourceType(m_pDW);
			}
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public String Syntax {
			get {
				// Syntax, PrintProperties, ContainsNestedReport and TreeViewProperties throw
				// instead of returning a default when no object is loaded.
				if ( m_pDW == IntPtr.Zero )
					throw new DataWindowNotCreatedException ( "Syntax property is not accessible" );
				else
					return SF.Describe ( m_pDW, "DATAWINDOW.SYNTAX");
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public PrintProperties PrintProperties {
			get	{
				if ( m_pDW == IntPtr.Zero )
					throw new DataWindowNotCreatedException ( "PrintProperties are not accessible." );
				else
					return new PrintProperties ( m_pDW, SF ); 
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool ContainsNestedReport {
			get {
				if ( m_pDW == IntPtr.Zero )
					throw new DataWindowNotCreatedException ( "ContainsNestedReport property is not accessible" );
				else 
				{
					string yn = SF.Describe ( m_pDW, "DATAWINDOW.NESTED" );
					// The nested flag is compared without regard to case, and any answer other
					// than "YES" counts as false.
					if (yn.ToUpper() == "YES")
						return true;
					else
						return false;
				}
			}
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TreeViewProperties TreeViewProperties {
			get {
				if ( m_pDW == IntPtr.Zero )
					throw new DataWindowNotCreatedException ("TreeViewProperties are not accessible.");
				else
					return new TreeViewProperties(m_pDW, this, SF);
			}
		}

		#endregion

		#region DataStore Methods

		public void BindAdoDataTable ( DataTable dataTable )
		{
                SHR.BindAdoDataTable ( m_pDW, dataTable );
		}

		public void BindDataView ( DataView dataView )
		{
				SHR.BindDataView ( m_pDW, dataView );
		}

		public void Collapse(int rowNumber, int groupLevel)
		{
			SHR.Collapse ( m_pDW, rowNumber, groupLevel );
		}

		public void CollapseAll()
		{
			SHR.CollapseAll ( m_pDW  );
		}

		public void CollapseAllChildren(int rowNumber, int groupLevel)
		{
			SHR.CollapseAllChildren ( m_pDW, rowNumber, groupLevel );
		}

		public void CollapseLevel(int level)
		{
			SHR.CollapseLevel ( m_pDW, level );
		}

		public void Create(String Syntax)
		{
			IntPtr pDW = IntPtr.Zero ;
			String errString = String.Empty ;
			// A null syntax is rejected before the native compiler is called, so the current
			// object is left as it was.
			if ( Syntax == null )
				throw new System.ArgumentNullException("Syntax", "Create specified null string object for Syntax.");
			// errString is filled by the native compiler when the syntax is rejected, and it
			// becomes the message of the exception thrown below.
			pDW = SF.Create(  Syntax, ref errString );
			if ( pDW != IntPtr.Zero ) 
			{
				// The new object gets the current library list before it is registered, so any
				// child objects it names can be resolved. If LibraryList is changed later, this
				// object is not updated.
				SHR.SetLibraries ( pDW, m_LibraryList );
				RecreateDataStore ( pDW );
			}
			else
				throw new MethodFailureException ("Create", errString);
		}

		public void DbCancel()
		{
			m_DbObjects.ValidateDbConnectionOrTransaction ( "DbCancel" );
			SHR.DbCancel( m_pDW );
		}

		public void DeleteRow(int RowNumber)
		{
			SHR.DeleteRow ( m_pDW, RowNumber );
		}

		public String Describe(String Syntax)
		{
			return SHR.Describe ( m_pDW , Syntax );
		}

		public void Expand (int rowNumber, int groupLevel)
		{
			SHR.Expand ( m_pDW, rowNumber, groupLevel );
		}

		public void ExpandAll()
		{
			SHR.ExpandAll ( m_pDW );
		}

		public void ExpandAllChildren (int rowNumber, int groupLevel)
		{
			SHR.ExpandAllChildren ( m_pDW, rowNumber, groupLevel );
		}

		public void ExpandLevel(int level)
		{
			SHR.ExpandLevel ( m_pDW, level );
		}

		public void Filter()
		{
			SHR.Filter ( m_pDW );
		}

		public int FindRow(String Expression, int BeginRow, int EndRow)
		{
			return SHR.FindRow ( m_pDW, Expression, BeginRow, EndRow);
		}

		public int FindGroupChange(int RowNumber, short GroupLevel)
		{
			return SHR.FindGroupChange ( m_pDW, RowNumber, GroupLevel );
		}		

		public void FindNextRequiredColumn ( ref int RowNumber, ref short ColumnNumber, DataBuffer Buffer, bool UpdateOnly )
		{
			SHR.FindNextRequiredColumn ( m_pDW, ref RowNumber, ref ColumnNumber, Buffer , UpdateOnly );
		}

		//Returns the Modified Buffer Data
		public DataWindowChanges GetChanges()
		{
			Int32 rc = 0;
			// The row count filled in by the engine is thrown away. Use the overload with a ref
			// argument to read it.
			return SHR.GetChanges ( m_pDW , ref rc);
		}

		//Returns the Modified Buffer Data And rc.
		public DataWindowChanges GetChanges(ref int rowCount)
		{
			return SHR.GetChanges ( m_pDW, ref rowCount );
		}

		[CLSCompliant(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void _GetChanges ( ref DataWindowChanges changes, ref Int32 rowCount )
		{
			// These underscore members keep the ref-argument form hidden from the editor and
			// marked as not CLS-compliant. They do the same work as the public overloads.
			changes = SHR.GetChanges( m_pDW, ref rowCount );
		}

		public DataWindowChild GetChild(String ChildName)
		{
			return SHR.GetChild ( m_pDW, ChildName, m_ChildDataWindows );
		}

		// Retrieve the column number where the focus is currently set.
		public short GetColumnNumber()
		{
			return SHR.GetColumnNumber ( m_pDW );
		}

		// Retrieve the column name where the focus is currently set
		public String GetColumnName()
		{
			return SHR.GetColumnName ( m_pDW );
		}

		// Retrieve the graphic column object.
		public GraphicObjectColumn GetColumnObjectByNumber ( short ColumnNumber ) 
		{
			return SHR.GetColumnObjectByNumber ( m_pDW, ColumnNumber );
		}

		// Return the column validation rule.
		public String GetColumnValidation ( String ColumnName ) 
		{
			return SHR.GetColumnValidation ( m_pDW, ColumnName );
		}

		// Return the column validation rule
		public String GetColumnValidation ( short ColumnNumber )
		{
			return SHR.GetColumnValidation ( m_pDW, ColumnNumber );
		}

		public DataWindowFullState GetFullState()
		{
			Int32 rc = 0;
			return SHR.GetFullState ( m_pDW, ref rc );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[CLSCompliant(false)]
		public void _GetFullState( ref DataWindowFullState fullState, ref Int32 rowCount )
		{
			fullState = SHR.GetFullState ( m_pDW, ref rowCount );
		}

		// Retrieve data from a column that has date as data type from the specified data buffer.
		public DateTime GetItemDate ( int RowNumber, short ColumnNumber )
		{
			return SHR.GetItemDate ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false );
		}

		public DateTime GetItemDate ( int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData )
		{
			return SHR.GetItemDate ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		public DateTime GetItemDate ( int RowNumber, String ColumnName )
		{
			return SHR.GetItemDate ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false );
		}

		public DateTime GetItemDate ( int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData )
		{
			return SHR.GetItemDate ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}

		public DateTime GetItemDateTime (int RowNumber, short ColumnNumber)
		{
			return SHR.GetItemDateTime ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false);
		}

		public DateTime GetItemDateTime (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDateTime ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
		}

		public DateTime GetItemDateTime (int RowNumber, String ColumnName)
		{
			return SHR.GetItemDateTime ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false);
		}

		public DateTime GetItemDateTime (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDateTime ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
		}

		public SqlDateTime GetItemSqlDateTime(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemSqlDateTime ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData);
		}

		public SqlDateTime GetItemSqlDateTime(int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemSqlDateTime ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData);
		}

		// Return the decimal value from the specified row and column.
		public decimal GetItemDecimal (int RowNumber, short ColumnNumber)
		{
			// Casting a null SqlDecimal to decimal throws SqlNullValueException, so use IsItemNull
			// or GetItemSqlDecimal for columns that can hold null.
			return (decimal) GetItemSqlDecimal ( RowNumber, ColumnNumber, DataBuffer.Primary, false );
		}

		public decimal GetItemDecimal (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return (decimal) GetItemSqlDecimal ( RowNumber, ColumnNumber, Buffer, OriginalData);
		}

		public decimal GetItemDecimal (int RowNumber, String ColumnName)
		{
			return (decimal) GetItemSqlDecimal ( RowNumber, ColumnName, DataBuffer.Primary, false );
		}

		public decimal GetItemDecimal (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return (decimal) GetItemSqlDecimal ( RowNumber, ColumnName, Buffer, OriginalData );
		}

		public SqlDecimal GetItemSqlDecimal (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDecimal ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}

		public SqlDecimal GetItemSqlDecimal (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDecimal ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}		

		// Return the double value for the specified row and column
		public double GetItemDouble (int RowNumber, short ColumnNumber)
		{
			// The cast from SqlDouble throws SqlNullValueException on a null item. The second cast
			// does not change the value.
			return (double) (double) GetItemSqlDouble ( RowNumber, ColumnNumber, DataBuffer.Primary, false );
		}

		public double GetItemDouble (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return (double) (double) GetItemSqlDouble ( RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		public double GetItemDouble (int RowNumber, String ColumnName )
		{
			return (double) (double) GetItemSqlDouble ( RowNumber, ColumnName, DataBuffer.Primary, false );
		}

		public double GetItemDouble (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData )
		{
			return (double) (double) GetItemSqlDouble ( RowNumber, ColumnName, Buffer, OriginalData );
		}
	
		public SqlDouble GetItemSqlDouble (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDouble ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}
		
		public SqlDouble GetItemSqlDouble (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemDouble ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		// Return the item status, indicating whether a data value has changed since it was retrieved, the data will either be New,
		// DataMofified, or NotMoified
		public ItemStatus GetItemStatus(int RowNumber, short ColumnNumber, DataBuffer Buffer)
		{
			return SHR.GetItemStatus ( m_pDW, RowNumber, ColumnNumber, Buffer );
		}

		public ItemStatus GetItemStatus(int RowNumber, String ColumnName, DataBuffer Buffer)
		{
			return SHR.GetItemStatus ( m_pDW, RowNumber, ColumnName, Buffer );
		}

		// Return the data in a column that has string type from the specified buffer.
		public String GetItemString (int RowNumber, short ColumnNumber)
		{
			// Converting SqlString.Null to String throws SqlNullValueException instead of
			// returning null.
			return (String) GetItemSqlString ( RowNumber, ColumnNumber, DataBuffer.Primary, false);
		}

		public String GetItemString (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return (String) GetItemSqlString ( RowNumber, ColumnNumber, Buffer, OriginalData);
		}

		public String GetItemString (int RowNumber, String ColumnName )
		{
			return (String) GetItemSqlString ( RowNumber, ColumnName, DataBuffer.Primary, false);
		}

		public String GetItemString (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData )
		{
			return (String) GetItemSqlString ( RowNumber, ColumnName, Buffer, OriginalData);
		}

		public SqlString GetItemSqlString (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemString ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}
		
		public SqlString GetItemSqlString (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemString ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		public DateTime GetItemTime (int RowNumber, short ColumnNumber)
		{
			return SHR.GetItemTime ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false );
		}

		public DateTime GetItemTime (int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemTime ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		public DateTime GetItemTime (int RowNumber, String ColumnName)
		{
			return SHR.GetItemTime ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false );
		}

		public DateTime GetItemTime (int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.GetItemTime ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}

		// Returns an Object, which encapsulates information from the DataWindow object
		public GraphicObject GetObjectByName(String Name)
		{
			return SHR.GetObjectByName ( m_pDW, Name );
		}
		
		// Return the row number of the next row that has been modified in the specified buffer. 
		// The function searches from the current row. Returns the row number, -1 on error
		public int FindNextModifiedRow(int RowNumber, DataBuffer Buffer)
		{	
			return SHR.FindNextModifiedRow ( m_pDW, RowNumber, Buffer );
		}

		public String GetProperty(String Syntax)
		{
			return SHR.GetProperty ( m_pDW, Syntax );
		}

		// Returns the row associated with the specified RowId, this method is used in conjunction with the UpdateWhere option
		public int GetRowFromRowId(int RowId)
		{
			return SHR.GetRowFromRowId ( m_pDW, RowId, DataBuffer.Primary  );
		}	

		public int GetRowFromRowId(int RowId, DataBuffer Buffer)
		{
			return SHR.GetRowFromRowId ( m_pDW, RowId, Buffer );
		}	

		// This method returns an identifier that uniquely identifies the location of a given source row within the DataWindow.
		// When you retrieve (or add) a new row to a DataWindow, each row is assigned a row identifier.
		// The identifier is based on the buffer in which the row is located.
		public int GetRowIdFromRow(int RowNumber)
		{
			return SHR.GetRowIdFromRow ( m_pDW, RowNumber, DataBuffer.Primary );
		}	

		public int GetRowIdFromRow(int RowNumber, DataBuffer Buffer)
		{
			return SHR.GetRowIdFromRow ( m_pDW, RowNumber, Buffer );
		}	

		//Returns the status of rows in the DataWindow
		public RowStatus GetRowStatus(int RowNumber, DataBuffer Buffer)
		{
			return SHR.GetRowStatus ( m_pDW, RowNumber, Buffer );
		}
		
		//Returns the datawindow's SQLSyntax string
		public String GetSqlSelect ()
		{
			return ( SHR.GetSqlSelect( m_pDW ) );
		}

		// This method calculates all the data required to implement the group functions. You should call this method after you perform updates to the DataWindow's data, but before printing or sorting the DataWindow.
		public void CalculateGroups ( )
		{
			SHR.CalculateGroups( m_pDW );
		}

		// Import a data list from the Win32 clipboard into the DataWindow control. The control tries to convert the data to the DataWindow data structure.
		// Possible values are: FileSaveAsType.SYLK, FileSaveAsType.TAB, FileSaveAsType.CSV, FileSaveAsType.TabLat1, FileSaveAsType.CSVLat1, FileSaveAsType.TabUnicode, 
		// FileSaveAsType.CSVUnicode. Returns the number of rows imported to the DataWindow control if successful, -1 on error
		public int ImportClipboard(FileSaveAsType ImportType)
		{
			int rc = -1 ;
			// The short overload starts at row 1 and passes -1 for the other row and column
			// bounds. The long overload lets the caller set all of them.
			rc = SHR.ImportClipboard( m_pDW, ImportType, 1, -1, -1, -1, -1 );
			return rc;
		}

		public int ImportClipboard(FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol)
		{
			
			return SHR.ImportClipboard ( m_pDW, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol );
		}

		// Import a file into the DataWindow control. The control tries to convert the data to the DataWindow data structure. 
		// Possible values for ImportType are: FileSaveAsType.SYLK, FileSaveAsType.TAB, FileSaveAsType.CSV, FileSaveAsType.TabLat1, FileSaveAsType.CSVLat1, 
		// FileSaveAsType.TabUnicode, FileSaveAsType.CSVUnicode. Returns the number of rows imported if successful, -1 if error.
		public int ImportFile(String FileName, FileSaveAsType ImportType)
		{
			int rc = -1 ;
			// It uses the same defaults as ImportClipboard: start row 1, with -1 for each
			// remaining bound.
			rc = SHR.ImportFile ( m_pDW, FileName, ImportType, 1, -1, -1, -1, -1);
			return rc;
		}

		public int ImportFile(String FileName, FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol)
		{
			int rc = -1 ;
			rc = SHR.ImportFile ( m_pDW, FileName, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol );
			return rc;
		}

		// Import a string into the DataWindow control. The control tries to convert the data to the DataWindow data structure. 
		// Possible values for ImportType are: FileSaveAsType.SYLK, FileSaveAsType.TAB, FileSaveAsType.CSV, FileSaveAsType.TabLat1, FileSaveAsType.CSVLat1,
		// FileSaveAsType.TabUnicode, FileSaveAsType.CSVUnicode. Returns the number of rows imported to the DataWindow control if successful, -1 on error.
		public int ImportString(String ImportString, FileSaveAsType ImportType)
		{
			int rc = -1 ;
			rc = SHR.ImportString ( m_pDW, ImportString, ImportType, 1, -1, -1, -1, -1  );
			return rc;
		}

		public int ImportString(String ImportString, FileSaveAsType ImportType, int StartRow, int EndRow, short StartCol, short EndCol, short dwStartCol)
		{
			int rc = -1 ;
			rc = SHR.ImportString ( m_pDW, ImportString, ImportType, StartRow, EndRow, StartCol, EndCol, dwStartCol  );
			return rc;
		}

		//Check if item value is null
		public bool IsItemNull(int RowNumber, short ColumnNumber)
		{
			return SHR.IsItemNull ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, false );
		}

		public bool IsItemNull(int RowNumber, short ColumnNumber, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.IsItemNull ( m_pDW, RowNumber, ColumnNumber, Buffer, OriginalData );
		}

		public bool IsItemNull(int RowNumber, String ColumnName)
		{
			return SHR.IsItemNull ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, false );
		}

		public bool IsItemNull(int RowNumber, String ColumnName, DataBuffer Buffer, bool OriginalData)
		{
			return SHR.IsItemNull ( m_pDW, RowNumber, ColumnName, Buffer, OriginalData );
		}

		// Inserts a row into the primary buffer.
		public int InsertRow (int RowNumber)
		{
			return SHR.InsertRow ( m_pDW, RowNumber );
		}
		
		// Modifies the DataWindow based on the source code. The Modify method is the dynamic equivalent of the DataWindow painter - the painter
		// is not launched.
		public void	Modify ( String Syntax )
		{
			SHR.Modify ( m_pDW, Syntax );
		}

		// Prints the content of the DataWindow as it is transformed by Nested DataWindow criteria (selection of schema, etc)
		public void Print()
		{
			// Every Print overload passes false for both dialog flags, so a DataStore never shows
			// print or cancel dialogs.
			SHR.Print ( m_pDW , false , false );
		}

		// Prints the content of the DataWindow as it is transformed by Nested DataWindow criteria (selection of schema, etc).
		// A DataStore prints without dialogs.
		public void Print(bool ShowCancelDialog)
		{
			SHR.Print ( m_pDW , false , false );
		}

		// Prints the content of the DataWindow as it is transformed by Nested DataWindow criteria (selection of schema, etc).
		// A DataStore prints without dialogs.
		public void Print(bool ShowCancelDialog, bool ShowPrintDialog)
		{
			SHR.Print ( m_pDW , false , false );
		}

		// Cancels a print job.
		public bool PrintCancel ( )
		{
			return SHR.PrintCancel ( m_pDW );
		}

		//  Restores a single row of the primary buffer to its original values. This function force a requery on the database in order to restore the 
		// original column values in the data window buffer. Normally, this function is used during the error reporting mechanism of the DataWindow, 
		// and a call to the database with this function is used to restore the row to its untouched value from the database server. Important, DBCancel( ) 
		// must be called prior to calling ReselectRow( ) if the previous update failed in the database.
		public void ReselectRow(int RowNumber)
		{
			m_DbObjects.ValidateDbConnectionOrTransaction ( "ReselectRow" );
			SHR.ReselectRow ( m_pDW, RowNumber );
		}

		//Resets the DataWindow control, clearing all rows from all DataWindow Buffers
		public void Reset()
		{
			SHR.Reset ( m_pDW );
		}
 
		//Resets all of the item states back to NotModified!
		//Rows that are marked as New will still stay as New - the UpdateStatus will not be reset.
		public void ResetUpdateStatus()
		{
			SHR.ResetUpdateStatus ( m_pDW );
		}

		public int Retrieve ( DataTable dataTable )
		{
			if ( m_pDW == IntPtr.Zero )
				throw new DataWindowNotCreatedException("Retrieve");

			return SHR.Retrieve ( m_pDW , dataTable );
		}

		public int Retrieve (  params object[] ArgsList )
		{
			//Automatically test and connect to a database, if not already done so.
			int rc = 0;
			bool bEventHandled = false; 
			// This throws before any native work if no usable connection or transaction is set.
			m_DbObjects.ValidateDbConnectionOrTransaction ( "Retrieve" );

			// Whether anyone is subscribed to RowRetrieved is checked once before the call and
			// passed to the engine, which can then skip the per-row notification when there are no
			// handlers. A handler added during the retrieval is not seen by this call.
			Delegate[] dels = ( rowRetrieved == null ? null : rowRetrieved.GetInvocationList() );
			if ( ( dels != null ) && ( dels.Length > 0 ) )
			{
				bEventHandled = true;
			}

			rc = SHR.Retrieve ( m_pDW, bEventHandled, ArgsList );
			return rc;
		}

		//Copy rows of data from one record set or buffer to another
		public void RowsCopy ( int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer )
		{
			SHR.RowsCopy ( m_pDW, StartRow, EndRow, FromBuffer, ToDW, BeforeRow, ToBuffer );
		}

		//RowsDiscard:Delete a particular row(s) in the specified buffer
		public void RowsDiscard ( int StartRow, int EndRow, DataBuffer Buffer )
		{
			SHR.RowsDiscard ( m_pDW, StartRow, EndRow, Buffer );
		}

		//Move rows of data from one record set to another record set. 
		public void RowsMove ( int StartRow, int EndRow, DataBuffer FromBuffer, IDataWindowBase ToDW, int BeforeRow, DataBuffer ToBuffer )
		{
			SHR.RowsMove ( m_pDW, StartRow, EndRow, FromBuffer, ToDW, BeforeRow, ToBuffer );
		}

		//SaveAs:Saves DataWindow control contents to disk in the specified file format.
		public void SaveAs ( String FileName, FileSaveAsType SaveAsType)
		{
			// By default the output includes column headers and is written as UTF-16
			// little-endian.
			SaveAs ( FileName, SaveAsType, true, FileSaveAsEncoding.Utf16LE );
		}

		public void SaveAs ( String FileName, FileSaveAsType SaveAsType, Boolean IncludeColumnHeaders )
		{
			SaveAs ( FileName, SaveAsType, IncludeColumnHeaders, FileSaveAsEncoding.Utf16LE );
		}

		public void SaveAs ( String FileName, FileSaveAsType SaveAsType, Boolean IncludeColumnHeaders, 
			FileSaveAsEncoding Encoding)
		{
			SHR.SaveAs ( m_pDW, FileName, SaveAsType, IncludeColumnHeaders, Encoding );
		}

		/// Exports and saves the specified DataWindow to a file. The file format 
		/// consists of tokens for each row or column element with a specified delimiter,
		/// string qualifier, and line termination sequence.
		/// Returns the number of rows exported.
		public int SaveAsFormattedText ( String FileName )
		{
			// The defaults are a tab separator, a double-quote qualifier, CRLF line ends, embedded
			// newlines not kept, and UTF-16LE output.
			return SHR.SaveAsFormattedText ( m_pDW, FileName, "\t", "\"", "\r\n", false, FileSaveAsEncoding.Utf16LE );
		}

		/// Exports and saves the specified DataWindow to a file. 
		/// The file format consists of tokens for each row or column element with a specified delimiter,
		/// string qualifier, and line termination sequence.
		/// Returns the number of rows exported.
		public int SaveAsFormattedText ( String FileName, String Separator, String Quote, 
			String LineEnd, bool RetainDataNewLineChar, 
			FileSaveAsEncoding Encoding )
		{
			return SHR.SaveAsFormattedText ( m_pDW, FileName, Separator, Quote, LineEnd, RetainDataNewLineChar, Encoding );
		}

		// Copies modified data from another DataWindow control or DataStore object into this object. This function then copies all modified
		// rows and columns from the Primary, Filter, and Delete buffers from the other DataWindow to this control.
		public void SetChanges( DataWindowChanges Changes)
		{
			Int32 rc = 0;
			SHR.SetChanges ( m_pDW, Changes, ref rc );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[CLSCompliant(false)]
		public void _SetChanges( DataWindowChanges Changes, ref Int32 rc )
		{
			SHR.SetChanges ( m_pDW, Changes, ref rc );
		}

		//Set focus at the column that is specified, or change the column type of arguments that are column names
		public void SetColumn(short ColumnNumber)
		{
			SHR.SetColumn ( m_pDW, ColumnNumber );
		}	

		public void SetColumn(String ColumnName)
		{
			SHR.SetColumn ( m_pDW, ColumnName );
		}	

		// Sets the column validation rule.
		public void SetColumnValidation ( short ColumnNumber, String ValidationRule )
		{
			SHR.SetColumnValidation ( m_pDW, ColumnNumber, ValidationRule );
		}
		public void SetColumnValidation ( String ColumnName, String ValidationRule ) 
		{
			SHR.SetColumnValidation ( m_pDW, ColumnName, ValidationRule );
		}

		//Set the detail area of the row(s) to a new height
		public void SetDetailHeight(int StartRow, int EndRow, int NewHeight)
		{
			SHR.SetDetailHeight ( m_pDW, StartRow, EndRow, NewHeight );
		}

		// Applies a filter to the DataWindow.
		public void SetFilter(String FilterExpression)
		{
			// Null is rejected here before the engine sees it. An empty string is passed on
			// unchanged.
			if ( FilterExpression == null )
				throw new System.ArgumentNullException("FilterExpression", "SetFilter specified an null expression.");
			SHR.SetFilter ( m_pDW, FilterExpression );
		}
	
        // Transforms an arbitrary DataWindow to take on the characteristics of the 
		// DataWindow passed in the parameter before Retrieve() is called. 
		public void SetFullState ( DataWindowFullState FullState )
		{
			Int32 SFRtn = 0 ;
			_SetFullState ( FullState, ref SFRtn );
		}

		[CLSCompliant(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void _SetFullState ( DataWindowFullState FullState, ref Int32 SFRtn )
		{
			Int32 sfRtn = 0;
			IntPtr pDW = IntPtr.Zero;
			IntPtr pStorage = IntPtr.Zero;

			// The event object is dropped before anything else, before the argument check too,
			// because RecreateDataStore builds a new one for the new handle. If the null check
			// below throws, DWEV stays null while m_pDW still points at the old object.
			DWEV = null; // Clean the current DW Event object. Since later in "RecreateDataStore", a new DW Event is created again

			// A null FullState is rejected after DWEV has already been cleared.
			if ( FullState == null )
				throw new System.ArgumentNullException("FullState", "SetFullState specified a null DataWindowFullState object for FullState.");

			// The native call fills in a freshly built DataWindow handle and a storage block for
			// the saved data. Both come back through the ref arguments, and the current m_pDW is
			// only read here. The native return code goes straight to the caller through SFRtn,
			// even when the handle comes back empty and the method throws.
			sfRtn = SF.SetFullState ( m_pDW, FullState.Data, ref pDW, ref pStorage );
			SFRtn = sfRtn;
			// An empty handle means the saved state could not be turned into an object, and the
			// current object is left as it was.
			if ( pDW == IntPtr.Zero )
				throw new MethodFailureException ("SetFullState", "The target DataWindow or DataStore was not created.");

			// The name is cleared because the restored object came from the full state, not from
			// the library list. Since the getter now returns null, setting DataWindowObject
			// afterwards to the earlier name fails the equality test in the setter and rebuilds
			// from the libraries. The DataWindowCreated event raised below also carries a null
			// name.
			m_DataWindowObject = null; // Initilize m_DataWindowObject to enable rebuild datastore in SetFullState

			//recreate the datastore with the DW
			try
			{
				// While this flag is set, RecreateDataStore(IntPtr) does not raise
				// DataWindowCreated. That way subscribers get exactly one event, raised below
				// after the buffers are loaded from storage, and never see an object that has its
				// structure but no rows. The finally block clears the flag even when loading
				// throws, so later Create calls still raise their event.
				m_bInSetFullState = true; // ideally, we want a final DataWindowCreated to be raised

				RecreateDataStore( pDW );

				// if there's a local in-core memory block 
				// the DataWindow was in-core, and we can now load the data buffers by calling LoadDataFromStorage
				SVC.LoadDataFromStorage ( m_pDW, pStorage );

				//Create a new DataWindow Created event argument
				DataWindowCreatedEventArgs e = new DataWindowCreatedEventArgs ( m_DataWindowObject );
				OnDataWindowCreated( e );
			}
			finally
			{
				m_bInSetFullState = false;
			}
		}

		//Set an HTML-specific attribute
		public void SetHtmlAction(String Action, String Context)
		{
			SHR.SetHtmlAction ( m_pDW, Action, Context );
		}

		// Sets the date value for the item in a column that has date as data type.
		public void SetItemDate ( int RowNumber, short ColumnNumber, DateTime DateValue )
		{
			// A SqlDateTime accepts only years 1753 through 9999, so an earlier DateTime, such as
			// DateTime.MinValue, throws before the value reaches the engine.
			SqlDateTime objDate = new SqlDateTime ( DateValue );
		    SHR.SetItemDate ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, objDate );
		}

		public void SetItemDate ( int RowNumber, String ColumnName, DateTime DateValue )
		{
			SqlDateTime objDate = new SqlDateTime ( DateValue );
			SHR.SetItemDate ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, objDate );
		}

		public void SetItemDateTime(int RowNumber, short ColumnNumber, DateTime DateTimeValue)
		{
			// The same SqlDateTime range applies here, so default DateTime values can't be stored
			// through this overload.
			SqlDateTime objDateTime = new SqlDateTime ( DateTimeValue );
			SetItemSqlDateTime ( RowNumber, ColumnNumber, objDateTime );

		}

		public void SetItemDateTime(int RowNumber, String ColumnName, DateTime DateTimeValue)
		{
			SqlDateTime objDateTime = new SqlDateTime ( DateTimeValue );
			SetItemSqlDateTime ( RowNumber, ColumnName, objDateTime );

		}
		
		public void SetItemSqlDateTime(int RowNumber, short ColumnNumber, SqlDateTime DateTimeValue)
		{
			SHR.SetItemDateTime ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DateTimeValue );
		}

		public void SetItemSqlDateTime(int RowNumber, String ColumnName, SqlDateTime DateTimeValue)
		{
			SHR.SetItemDateTime ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DateTimeValue );
		}
		
		// Sets the decimal value for the item in a column that has decimal data type
		public void SetItemDecimal ( int RowNumber, short ColumnNumber, decimal DecimalValue )
		{
			// SqlDecimal holds every System.Decimal value, so this conversion does not throw.
			SqlDecimal objDecimal = new SqlDecimal ( DecimalValue );
			SetItemSqlDecimal ( RowNumber, ColumnNumber, objDecimal );
		}

		public void SetItemDecimal ( int RowNumber, String ColumnName, decimal DecimalValue)
		{
			SqlDecimal objDecimal = new SqlDecimal ( DecimalValue );
			SetItemSqlDecimal ( RowNumber, ColumnName, objDecimal );			
		}

		public void SetItemSqlDecimal ( int RowNumber, short ColumnNumber, SqlDecimal DecimalValue )
		{
			SHR.SetItemDecimal ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DecimalValue );
		}

		public void SetItemSqlDecimal ( int RowNumber, String ColumnName, SqlDecimal DecimalValue)
		{
			SHR.SetItemDecimal ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DecimalValue );
		}

		// Sets the decimal value for the item in a column that has real data type
		public void SetItemDouble ( int RowNumber, short ColumnNumber, double DoubleValue )
		{
			SqlDouble objDouble = new SqlDouble ( DoubleValue );
			SetItemSqlDouble ( RowNumber, ColumnNumber, objDouble );

		}

		public void SetItemDouble ( int RowNumber, String ColumnName, double DoubleValue)
		{
			SqlDouble objDouble = new SqlDouble ( DoubleValue );
			SetItemSqlDouble ( RowNumber, ColumnName, objDouble );

		}

		public void SetItemSqlDouble ( int RowNumber, String ColumnName, SqlDouble DoubleValue)
		{
			SHR.SetItemDouble ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, DoubleValue );
		}

		public void SetItemSqlDouble ( int RowNumber, short ColumnNumber, SqlDouble DoubleValue )
		{
			SHR.SetItemDouble ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, DoubleValue );
		}

		// Setting a column to null, Set the value of a column to a null value in the primary buffer.
		public void SetItemNull(int RowNumber, short ColumnNumber)
		{
			SHR.SetItemNull ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary );
		}

		public void SetItemNull(int RowNumber, String ColumnName)
		{
			SHR.SetItemNull ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary );
		}

		// Set the status of the item in the specified row and column. The status values are New, DataModified or NotModified.
		// These methods are useful in conjunction with the GetChanges( ) and SetChanges( ) methods,
		// since the state of modified items can be copied from one DataWindow to another.
		public void SetItemStatus ( int RowNumber, short ColumnNumber, DataBuffer Buffer, ItemStatus Status )
		{
			SHR.SetItemStatus ( m_pDW, RowNumber, ColumnNumber, Buffer, Status );
		}

		public void SetItemStatus ( int RowNumber, String ColumnName, DataBuffer Buffer, ItemStatus Status )
		{
			SHR.SetItemStatus ( m_pDW, RowNumber, ColumnName, Buffer, Status );
		}

		// Sets the string value for the item in a column that has string data type
		public void SetItemString ( int RowNumber, short ColumnNumber, String StringValue )
		{
			SqlString objString = new SqlString ( StringValue );
			SetItemSqlString ( RowNumber, ColumnNumber, objString ); 
		}

		public void SetItemString (int RowNumber, String ColumnName, String StringValue )
		{
			SqlString objString = new SqlString ( StringValue );
			SetItemSqlString ( RowNumber, ColumnName, objString );
		}

		public void SetItemSqlString ( int RowNumber, String ColumnName, SqlString StringValue )
		{
			SHR.SetItemString ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, StringValue );
		}

		public void SetItemSqlString ( int RowNumber, short ColumnNumber, SqlString StringValue )
		{
			SHR.SetItemString ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, StringValue );
		}

		// Sets the time value for the item in a column that has time  data type
		public void SetItemTime(int RowNumber, short ColumnNumber, DateTime TimeValue)
		{
			// A time is passed as a full SqlDateTime, so the date part of TimeValue must also fall
			// inside the SqlDateTime range.
			SqlDateTime objDate = new SqlDateTime ( TimeValue );
			SHR.SetItemTime ( m_pDW, RowNumber, ColumnNumber, DataBuffer.Primary, objDate );
		}

		public void SetItemTime(int RowNumber, String ColumnName, DateTime TimeValue)
		{
			SqlDateTime objDate = new SqlDateTime ( TimeValue );
			SHR.SetItemTime ( m_pDW, RowNumber, ColumnName, DataBuffer.Primary, objDate );
		}

		// Sets the value of the specified property. Use this method with dynamic DataWindow expressions as an alternative to the Modify function. 
		// Use GetProperty( ) to retrieve the value of a property.
		public int SetProperty( String Property, String Value )
		{
			return SHR.SetProperty ( m_pDW, Property, Value );
		}
		
		// Sets current row number to the row number passed as a parameter
		public void SetRow(int RowNumber)
		{
			SHR.SetRow ( m_pDW, RowNumber );
		}

		// Resets the current status of the specified DataWindow buffer
		public void SetRowStatus(int RowNumber, DataBuffer Buffer, RowStatus Status)
		{
			SHR.SetRowStatus ( m_pDW, RowNumber, Buffer, Status );
		}

		// SetSort:Sets the sort criteria for the DataWindow
		public void SetSort(String SortExpression)
		{
			// A null sort expression is rejected here, while an empty string is sent on to the
			// engine.
			if ( SortExpression == null )
				throw new System.ArgumentNullException("SortExpression", "SetSort specified an null expression.");
			SHR.SetSort ( m_pDW, SortExpression );
		}

		//Sets the updateSqlSyntax string
		public void SetSqlUpdate ( String SqlSyntax)
		{
			SHR.SetSqlUpdate ( m_pDW, SqlSyntax );
		}

		//Sets the datawindow's SqlSyntax string
		public void SetSqlSelect ( String SqlSyntax)
		{
			// The data source type is checked before the connection, so an object that does not
			// use a SQL select fails with InvalidOperationException even when no database is
			// connected.
			if ( DataSourceType != DataSourceType.SqlSelect )
				throw new System.InvalidOperationException ( "SetSqlSelect: the DataSourceType " + DataSourceType.ToString() + " is not valid for this operation." );
			
			//Automatically test and connect to a database, if not already done so.
			m_DbObjects.ValidateDbConnectionOrTransaction ( "SetSqlSelect" );

			SHR.SetSqlSelect ( m_pDW, SqlSyntax );
		}

		//SetTrans sets the transaction object. You should use this method if you want to 
		//employ the older transaction scheme used before PB5.0. 
		private int SetTrans ( Transaction Transaction )
		{
			int rc = 0;
			String uid, pwd;
			String oid, oPwd;

			if ( m_pDW == IntPtr.Zero )
				throw new DataWindowNotCreatedException ("SetTrans");
			if ( Transaction == null )
				throw new System.ArgumentNullException("Transaction");

			// For Informix9 the user id and password go into the o-prefixed arguments and the
			// regular pair is sent empty. Every other DBMS uses the opposite layout.
			if ( Transaction.Dbms == DbmsType.Informix9 )
			{
				uid = "";
				pwd = "";
				oid = Transaction.UserId;
				oPwd = Transaction.Password;
			}
			else
			{
				uid = Transaction.UserId;
				pwd = Transaction.Password;
				oid = "";
				oPwd = "";
			}
			rc = SF.SetTrans( m_pDW, Transaction.Database, Transaction.DbmsTypeToDmbsString(Transaction.Dbms),
				oPwd, uid, pwd, Transaction.ServerName, oid, Transaction.DbParameter );

			// The managed record of the connection is cleared even when the native call failed,
			// and that happens before the return code is checked.
			m_DbObjects.UpdateDbConnectionOrTransaction ( null );

			// The native code 0 means success and becomes the return value 1. Any other code
			// throws, so callers never receive a failure value.
			if ( rc == 0 )
				return 1; // Everything is ok
			else 
				throw new MethodFailureException ("SetTrans", rc);
		}

		public void SetTransaction ( AdoTransaction AdoTransaction )
		{
			int rc;
			if ( m_pDW == IntPtr.Zero )
				throw new DataWindowNotCreatedException ("SetTransaction");
			if ( AdoTransaction == null )
				throw new System.ArgumentNullException("AdoTransaction", "SetTransaction specified a null AdoTransaction object for AdoTransaction." );
			// An AdoTransaction must already be bound to its connection, because its DBCommandBlk
			// is what the native object keeps.
			if ( ! AdoTransaction.IsBound )
				throw new System.InvalidOperationException ( "AdoTransaction object has not been bound to the connection object." );

			rc = SF.SetTransObject ( m_pDW, AdoTransaction.DBCommandBlk );
			// Only negative codes count as failure here, so a positive native code is accepted
			// without an exception.
			if ( rc < 0 )
				throw new MethodFailureException ("SetTransaction", rc);

			// The managed reference is swapped only for a different object, so calling this again
			// with the same transaction does not release and rebind the connection.
			if ( m_DbObjects.m_AdoTransaction != AdoTransaction )
				m_DbObjects.UpdateDbConnectionOrTransaction ( AdoTransaction );

		}

		public void SetTransaction ( Transaction Transaction )
		{
			int rc = 0;
			if ( m_pDW == IntPtr.Zero )
				throw new DataWindowNotCreatedException ("SetTransaction");
			if ( Transaction == null )
				throw new System.ArgumentNullException("Transaction", "SetTransaction specified a null Transaction object for Transaction.");

			rc = SF.SetTransObject ( m_pDW, Transaction.DBCommandBlk );
			// A non-negative code records the new transaction before the result is judged. A
			// positive code therefore still leaves it recorded, and then throws.
			if ( rc >= 0 && m_DbObjects.m_Transaction != Transaction )
				m_DbObjects.UpdateDbConnectionOrTransaction ( Transaction );

			// Only exactly 0 returns normally, while every other code, positive or negative,
			// throws.
			if ( rc == 0 )
				return ; // Everything os ok
			else
				throw new MethodFailureException ("SetTransaction", rc);
		}

		// Shares DataWindow data between one master DataWindow (from this DataWindow/DataStore object) and any number of 
		// shared DataWindows (from TargetDW). The primary buffers of all the DataWindows are shared. Use ShareData( ) to create a 
		// master/shared relationship between groups of DataWindows. ShareData assumes all of the shared DataWindows have the same 
		// structure as the master DataWindow
		public void ShareData(IDataWindowBase TargetDW)
		{
			SHR.ShareData ( m_pDW, TargetDW );
		}

		// Turns off data sharing between master and shared DataWindows. ShareDataOff operates on the master DataWindow, but can be called 
		// from any DataWindow in the group of sharing DataWindows and applies to the entire data group
		public void ShareDataOff()
		{
			SHR.ShareDataOff ( m_pDW );
		}

		// Sorts the DataWindow's data. This method is the dynamic equivalent of choosing the Rows->Sort command in the DataWindow painter.
		public void Sort()
		{
			SHR.Sort ( m_pDW );
		} 

		// Updates the database with the changes made to the DataWindow control.
		public void UpdateData()
		{
			// Objects bound to an ADO.NET DataTable write back through the table, so only the
			// other objects need a database connection.
			if(!SHR.UsesADODataTable())
			{
				m_DbObjects.ValidateDbConnectionOrTransaction ( "UpdateData" );
			}
			SHR.UpdateData ( m_pDW, true , true);
		}

		// Updates the database with the changes made to the DataWindow control.
		public void UpdateData(bool AcceptData)
		{
			if(!SHR.UsesADODataTable())
			{
				m_DbObjects.ValidateDbConnectionOrTransaction ( "UpdateData" );
			}
			// This overload passes false for the first flag whatever AcceptData holds, and always
			// resets the update flags.
			SHR.UpdateData ( m_pDW, false , true);
		}

		// Updates the database with the changes made to the DataWindow control.
		public void UpdateData(bool AcceptData, bool ResetUpdateFlags)
		{
			if(!SHR.UsesADODataTable())
			{
				m_DbObjects.ValidateDbConnectionOrTransaction ( "UpdateData" );
			}
			// The first flag is passed as false here too, and ResetUpdateFlags is forwarded
			// unchanged.
			SHR.UpdateData ( m_pDW, false , ResetUpdateFlags);
		}

		#endregion

		#region Used by Other objects

		/// <summary>
		/// This methods is here for object model consistentcy, and can be used 
		/// by an inproc DataStore instance via standard C# reflection, to
		/// get the pDW of its calling DataWindow.
		/// </summary>
		public IntPtr GetObjectHandle ( )
		{
			// This returns the raw native handle, which is IntPtr.Zero when no object is loaded.
			// It stops being valid once the object is rebuilt or disposed.
			return m_pDW;
		}

		#endregion

		#region Event Handlers 

		[Category("Printing")]
		[Description("Occurs when the printing of the DataWindow starts.")]
		public event BeginPrintEventHandler BeginPrint
		{
			add
			{
				beginPrint += value;
			}
			remove
			{
				beginPrint -= value;
			}
		}

		[Description("Occurs when the printing of a DataWindow ends.")]
		[Category("Printing")]
		public event EndPrintEventHandler EndPrint
		{
			add
			{
				endPrint += value;
			}
			remove
			{
				endPrint -= value;
			}
		}

		[Category("Printing")]
		[Description("Occurs before each page of the DataWindow is formatted for printing.")]
		public event PagePrintingEventHandler PagePrinting
		{
			add
			{
				pagePrinting += value;
			}
			remove
			{
				pagePrinting -= value;	
			}
		}

		[Description("Occurs when a validation error occurs during the ItemChange process.")]
		[Category("DataStore")]
		public event ItemErrorEventHandler ItemError
		{
			add
			{
				itemError += value;
			}
			remove
			{
				itemError -= value;
			}
		}

		internal event ItemValueChangedEventHandler ItemValueChanged
		{
			add
			{
				itemValueChanged += value;
			}
			remove
			{
				itemValueChanged -= value;
			}
		}

		[Description("Occurs when a DataWindow Object has been successfully attached to the DataWindowControl.")]
		[Category("DataStore")]
		public event DataWindowCreatedEventHandler DataWindowCreated
		{
			add 
			{
				dataWindowCreated += value;
			}
			remove 
			{
				dataWindowCreated -= value;
			}
		}

		[Category("Data")]
		[Description("Occurs when the retrieval for the DataStore is complete.")]
		public event EndRetrieveEventHandler EndRetrieve
		{
			add
			{
                endRetrieve += value;
			}
			remove
			{
				endRetrieve -= value;
			}
		}

		[Description("Occurs when the retrieval for the DataStore is about to begin.")]
		[Category("Data")]
		public event BeginRetrieveEventHandler BeginRetrieve
		{
			add
			{
                beginRetrieve += value;
			}
			remove
			{
				beginRetrieve -= value;
			}		
		}

		[Category("Data")]
		[Description("Occurs after a row has been retrieved.")]
		public event RowRetrievedEventHandler RowRetrieved
		{
			add
			{
                rowRetrieved += value;
			}
			remove
			{
				rowRetrieved -= value;
			}
		}

		[Description("Occurs immediately before a SQL statement is submitted to the DBMS.")]
		[Category("Data")]
		public event SqlPreviewEventHandler SqlPreview
		{
			add
			{
                sqlPreview += value;
			}
			remove
			{
				sqlPreview -= value;
			}
		}


		[Description("Occurs when all the updates to the database are completed.")]
		[Category("Data")]
		public event EndUpdateEventHandler EndUpdate
		{
			add
			{
				endUpdate += value;
			}
			remove
			{
				endUpdate -= value;
			}
		}

		[Description("Occurs just before updates are submitted to the database.")]
		[Category("Data")]
		public event BeginUpdateEventHandler BeginUpdate
		{
			add
			{
                beginUpdate += value;
			}
			remove
			{
				beginUpdate -= value;
			}
		}

		[Description("Occurs when a TreeView group is about to expand.")]
		[Category("DataStore")]
		public event TreeViewExpandingEventHandler TreeViewExpanding
		{
			add
			{
				treeViewExpanding += value;
			}
			remove
			{
				treeViewExpanding -= value;
			}
		}

		[Category("DataStore")]
		[Description("Occurs when a TreeView group is about to collapse.")]
		public event TreeViewCollapsingEventHandler TreeViewCollapsing
		{
			add
			{
				treeViewCollapsing += value;
			}
			remove
			{
				treeViewCollapsing -= value;
			}
		}

		[Category("DataStore")]
		[Description("Occurs when a TreeView group has expanded.")]
		public event TreeViewExpandedEventHandler TreeViewExpanded
		{
			add
			{
				treeViewExpanded += value;
			}
			remove
			{
				treeViewExpanded -= value;
			}
		}

		[Category("DataStore")]
		[Description("Occurs when a TreeView group has collapsed.")]
		public event TreeViewCollapsedEventHandler TreeViewCollapsed
		{
			add
			{
				treeViewCollapsed += value;
			}
			remove
			{
				treeViewCollapsed -= value;
			}
		}

		internal void NotifyDbError ( DbErrorEventArgs e )
		{
			// Database errors are not exposed as an event on the DataStore. They are stored for
			// the shared helper to report.
			OnDbError ( e );
		}

		internal void OnDbError ( DbErrorEventArgs e ) 
		{
			SHR.SaveDbErrorInfo ( e );
		}


		protected virtual void OnDataWindowCreated ( DataWindowCreatedEventArgs e )
		{
			// Each On method reads the field once and calls it synchronously on the thread that
			// raised the notification, which here is the engine's callback.
			if ( dataWindowCreated != null) { dataWindowCreated ( this, e ); }
		}

		internal void NotifyBeginPrint(BeginPrintEventArgs e)
		{
			OnBeginPrint( e );
		}

		protected virtual void OnBeginPrint ( BeginPrintEventArgs e )
		{
			if ( beginPrint != null ) { beginPrint ( this, e ); }
		}

		internal void NotifyEndPrint(EndPrintEventArgs e)
		{
			OnEndPrint( e );
		}

		protected virtual void OnEndPrint ( EndPrintEventArgs e )
		{
			if ( endPrint != null ) { endPrint ( this, e ); }
		}
		
		internal void NotifyPagePrint(PagePrintingEventArgs e)
		{
			OnPagePrinting( e );
		}
	
		protected virtual void OnPagePrinting(PagePrintingEventArgs e)
		{
			if ( pagePrinting != null ) { pagePrinting ( this, e ); }
		}

		internal void NotifyEndRetrieve(EndRetrieveEventArgs e)
		{
			OnEndRetrieve ( e );
		}

		protected virtual void OnEndRetrieve(EndRetrieveEventArgs e)
		{
			if ( endRetrieve != null ) { endRetrieve ( this, e ); }
		}
 
		internal void NotifyRowRetrieved(RowRetrievedEventArgs e)
		{
			OnRowRetrieved ( e );
		}

		internal void NotifyItemError(ItemErrorEventArgs e)
		{
			OnItemError ( e );
		}

		protected virtual void OnItemError ( ItemErrorEventArgs e )
		{
			if ( itemError != null ) { itemError ( this, e ); }
		}

		internal void NotifyItemValueChanged(ItemValueChangedEventArgs e)
		{
			OnItemValueChanged ( e );
		}

		internal virtual void OnItemValueChanged ( ItemValueChangedEventArgs e )
		{
			if ( itemValueChanged != null) { itemValueChanged ( this, e ); }
		}

		protected virtual void OnRowRetrieved ( RowRetrievedEventArgs e )
		{
			if ( rowRetrieved != null ) { rowRetrieved ( this, e ); }
		}

		internal void NotifyBeginRetrieve(BeginRetrieveEventArgs e)
		{
			OnBeginRetrieve ( e );
		}

		protected virtual void OnBeginRetrieve(BeginRetrieveEventArgs e)
		{
			if ( beginRetrieve != null ) { beginRetrieve ( this, e ); }
		}

		internal void NotifySqlPreview(SqlPreviewEventArgs e)
		{
			OnSqlPreview( e );
		}

		protected virtual void OnSqlPreview(SqlPreviewEventArgs e)
		{
			if ( sqlPreview != null ) { sqlPreview ( this, e ); }
		}

		internal void NotifyEndUpdate(EndUpdateEventArgs e)
		{
			OnEndUpdate ( e );
		}

		protected virtual void OnEndUpdate(EndUpdateEventArgs e)
		{
			if ( endUpdate != null ) { endUpdate ( this, e ); }
		}

		internal void NotifyBeginUpdate(CancelEventArgs e)
		{
			OnBeginUpdate( e );
		}

		protected virtual void OnBeginUpdate(CancelEventArgs e)
		{
			// BeginUpdate handlers receive a CancelEventArgs and can set Cancel to stop the
			// update.
			if ( beginUpdate != null ) { beginUpdate ( this, e ); }
		}

		internal void NotifyTreeViewExpanding(TreeViewExpandingEventArgs e)
		{
			OnTreeViewExpanding ( e );
		}

		protected virtual void OnTreeViewExpanding(TreeViewExpandingEventArgs e)
		{
			if ( treeViewExpanding != null ) { treeViewExpanding ( this, e ); }
		}

		internal void NotifyTreeCollapsing(TreeViewCollapsingEventArgs e)
		{
			OnTreeViewCollapsing ( e );
		}

		protected virtual void OnTreeViewCollapsing(TreeViewCollapsingEventArgs e)
		{
			if ( treeViewCollapsing != null ) { treeViewCollapsing ( this, e ); }
		}

		internal void NotifyTreeViewExpanded(TreeViewExpandedEventArgs e)
		{
			OnTreeViewExpanded ( e );
		}

		protected virtual void OnTreeViewExpanded(TreeViewExpandedEventArgs e)
		{
			if ( treeViewExpanded != null ) { treeViewExpanded ( this, e ); }
		}

		internal void NotifyTreeViewCollapsed(TreeViewCollapsedEventArgs e)
		{
			OnTreeViewCollapsed ( e );
		}

		protected virtual void OnTreeViewCollapsed(TreeViewCollapsedEventArgs e)
		{
			if ( treeViewCollapsed != null ) { treeViewCollapsed ( this, e ); }
		}

		#endregion

		/// <summary>
		/// Returns a new dwObject instance
		/// </summary>
		public dwObject Get_dwObject()
		{
			// Each call returns a new wrapper built around this instance and its helper objects.
			// These wrappers are not cached.
			return new dwObject( "DATAWINDOW", this, SF, SVC, SHR );
		}

		/// <summary>
		/// Returns a new dwObject instance w/ the given name
		/// </summary>
		public dwObject Get_dwObject( string given_Name )
		{
			return new dwObject ( given_Name, this, SF, SVC, SHR );
		}


		#region Component (et al) lifecycle methods

		#region Dispose()
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Flag if we are in a finalizing step
			// so as to prevent certain actions in the ClearDataWindowObject
			if ( ! disposing )
				m_Finalizing = true;

			// do DW-specific cleanup
			ClearDataWindowObject ();

			// do indsutry-standard Component cleanup
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			// The flag is reset after base.Dispose, so it only affects the ClearDataWindowObject
			// call made in this pass.
			m_Finalizing = false;
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region ISupportInitialize

		// track whether InitComplete has been called
		private bool m_bInInit;

		// track whether DataObject has changed;
		// don't RecreateDataStore() if it hasn't
		private bool m_bDataObjectChanged;

		public void BeginInit()
		{
			// Clearing the change flag here means that only changes made inside this
			// initialization pass trigger the rebuild in EndInit.
			m_bInInit = true;
			m_bDataObjectChanged = false;
		}

		public void EndInit()
		{
			// Only recreate the datastore once, when initialization ends.
			if ( m_bInInit )
			{
				m_bInInit = false;

				// if the DataObject changed, recreate datastore at this
				// point
				if ( m_bDataObjectChanged )
				{
					m_bDataObjectChanged = false;
					RecreateDataStore();
				}
			}
		}

		#endregion

		#endregion

	}
}
