/*
 * Translates numeric notifications from the native DataWindow into managed event calls on the
 * owning DataWindowControl or DataStore, and turns the handler's decision back into an integer
 * reply. The constructor wraps NotifyDataWindowEvent in a delegate and hands it, with the native
 * pointer and window handle, to a DataWindowInterop.DW_Events object, which then calls back with
 * one event code at a time. For each code the method sizes an object array, has DW_Events fill it
 * with that event's parameters, builds the matching EventArgs, raises it on the owner, and maps
 * cancel or action fields to a reply code. Codes with no case reply 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	internal class DataWindowEvents
	{
		/// <summary>
		/// Event codes received by NotifyDataWindowEvent, each matched by at most one case; codes
		/// such as DWN_LBUTTONUP, DWN_LBUTTONDOWN, DWN_RBUTTONUP, DWN_RBUTTONCLK and DWN_MOUSEMOVE
		/// have no case and so reply 0 without raising anything.
		/// </summary>
		private const int DWN_RETRIEVESTART = 768;
		private const int DWN_RETRIEVEEND = 769;
		private const int DWN_RETRIEVEROW= 770;
		private const int DWN_UPDATESTART= 1024;
		private const int DWN_UPDATEEND= 1025;
		private const int DWN_ITEMCHANGE= 256;	
		private const int DWN_ITEMVALIDATIONERROR = 512;		
		private const int DWN_ITEMCHANGEFOCUS= 1792;		
		private const int DWN_ROWCHANGE= 2048;	
		private const int DWN_ROWCHANGING= 2050;		
		private const int DWN_ITEMVALUECHANGE= 258;		
		private const int DWN_LBUTTONUP= 2313;		
		private const int DWN_LBUTTONDOWN= 2312;		
		private const int DWN_LBUTTONDBLCLK = 1280;		
		private const int DWN_LBUTTONCLK= 1281;		
		private const int DWN_RBUTTONDOWN= 2314;		
		private const int DWN_RBUTTONUP= 2315;		
		private const int DWN_RBUTTONDBLCLK= 1282;		
		private const int DWN_RBUTTONCLK= 1283;		
		private const int DWN_MBUTTONDBLCLK= 1284;		
		private const int DWN_MBUTTONCLK= 1285;		
		private const int DWN_MOUSEMOVE= 2311;		
		private const int DWN_DBERROR= 1536;		
		private const int DWN_CHANGING = 2316;		
		private const int DWN_HSCROLL = 2317;		
		private const int DWN_VSCROLL = 2318;		
		private const int DWN_SQL = 2319;		
		private const int DWN_PRINTSTART = 2323;		
		private const int DWN_PRINTPAGE = 2324;		
		private const int DWN_PRINTEND = 2325;		
		private const int DWN_KEY= 2326;		
		private const int DWN_DROPDOWN = 2327;		
		private const int DWN_GRAPHCREATE = 2328;		
		private const int DWN_BUTTONCLICKING= 2355;		
		private const int DWN_BUTTONCLICKED= 2356;		
		private const int DWN_EXPANDING= 3073;		
		private const int DWN_COLLAPSING= 3074;		
		private const int DWN_EXPANDED= 3075;		
		private const int DWN_COLLAPSED= 3076;		

		
		/// <summary>
		/// Interop object that calls back into NotifyDataWindowEvent and fills each event's
		/// argument array through its Get...Parms methods.
		/// </summary>
		private DataWindowInterop.DW_Events DWIEV;
		/// <summary>
		/// Owner that receives the events; each case casts it to DataWindowControl or DataStore
		/// depending on which of them raise that event.
		/// </summary>
		private IDataWindowBase DWO;
		private IntPtr pDW;
		private IntPtr DW_hWnd;

 		/// <summary>
 		/// Callback shape: receives one event code and returns the reply code.
 		/// </summary>
 		private delegate int NotifyHandler(int Event);

		/// <summary>
		/// Kept in a field so the delegate object lives as long as this instance rather than only
		/// for the constructor.
		/// </summary>
		private NotifyHandler NH;

		internal DataWindowEvents(IDataWindowBase DWO, IntPtr pDW, IntPtr DW_hWnd)
		{
			this.DWO = DWO;
			this.pDW = pDW;
			this.DW_hWnd = DW_hWnd;

			NH = new NotifyHandler(this.NotifyDataWindowEvent);
			// The delegate must exist before this call because DW_Events receives it here.
			DWIEV = new DataWindowInterop.DW_Events(pDW, DW_hWnd, NH);
		}

		// Internal method that unpacks values and calls user events in the control or datastore.
		internal int NotifyDataWindowEvent(int Event)
		{
			// Starts at 0, so unmatched codes, and cases that never assign it, reply 0.
			int retVal = 0;
			object[] arglist;
			DataWindowControl dwc;
			DataStore ds;
			int iRow;
			short iCol;

			switch (Event)
			{
			// Two values are read but only the second is passed on, as the column.
			case DWN_BUTTONCLICKED:
				dwc = DWO as DataWindowControl;
				arglist = new object[2];
				// base parameter is ignored here. Simply use 2-argument version
				DWIEV.GetTwoParms(arglist);
				// column is second parm
                ButtonClickedEventArgs e0 = new ButtonClickedEventArgs((Int32)arglist[1]);
				dwc.NotifyButtonClicked(e0);
				break;

			// No parameters are read; a handler setting Cancel makes the reply 1, otherwise 0.
			case DWN_BUTTONCLICKING:
				dwc = DWO as DataWindowControl;
				CancelEventArgs e1 = new CancelEventArgs();   
				dwc.NotifyButtonClicking(e1);
				if (e1.Cancel)                  
					retVal = 1;
				else
					retVal = 0;
				break;

			// Raised only on a DataWindowControl; a DataStore owner gets no event and no
			// parameters are read.
			case DWN_GRAPHCREATE:
				dwc = DWO as DataWindowControl;
				if (dwc == null)
					break;

				arglist = new object[1];
				DWIEV.GetGraphCreatedParms(arglist);
				GraphCreatedEventArgs e2 = new GraphCreatedEventArgs((string)arglist[0]);   
				dwc.NotifyGraphCreated(e2);
				break;

			// Raised on a control or a DataStore; if the owner is neither, parameters are not read
			// and the reply stays 0. Cancel gives 1.
			case DWN_EXPANDING:
				dwc = DWO as DataWindowControl;
				ds = DWO as DataStore;
				if (dwc == null && ds == null)
					break;
				
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
				// base parm is first here so use 2-argument
				// version of constructor
				TreeViewExpandingEventArgs e3 = new TreeViewExpandingEventArgs((Int32)arglist[0], (Int32)arglist[1]);
				if (dwc != null)
					dwc.NotifyTreeViewExpanding(e3);
				else
					ds.NotifyTreeViewExpanding(e3);
				if (e3.Cancel)                  
					retVal = 1;
				else
					retVal = 0;
				break;

			// Same flow as expanding: both values go to the event args, and Cancel gives 1.
			case DWN_COLLAPSING:
				dwc = DWO as DataWindowControl;
				ds = DWO as DataStore;
				if (dwc == null && ds == null)
					break;
				
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
                TreeViewCollapsingEventArgs e4 = new TreeViewCollapsingEventArgs((Int32)arglist[0], (Int32)arglist[1]);
				if (dwc != null)
					dwc.NotifyTreeCollapsing(e4);
				else
					ds.NotifyTreeCollapsing(e4);
				if (e4.Cancel)                  
					retVal = 1;
				else
					retVal = 0;
				break;

			// Notification only; the reply is always 0.
			case DWN_EXPANDED:
				dwc = DWO as DataWindowControl;
				ds = DWO as DataStore;
				if (dwc == null && ds == null)
					break;
	
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
                TreeViewExpandedEventArgs e5 = new TreeViewExpandedEventArgs((Int32)arglist[0], (Int32)arglist[1]);
				if (dwc != null)
					dwc.NotifyTreeViewExpanded(e5);
				else
					ds.NotifyTreeViewExpanded(e5);
				break;

			// Notification only, mirroring expanded; the reply is always 0.
			case DWN_COLLAPSED:
				dwc = DWO as DataWindowControl;
				ds = DWO as DataStore;
				if (dwc == null && ds == null)
					break;

				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
                TreeViewCollapsedEventArgs e6 = new TreeViewCollapsedEventArgs((Int32)arglist[0], (Int32)arglist[1]);
				if (dwc != null)
					dwc.NotifyTreeViewCollapsed(e6);
				else
					ds.NotifyTreeViewCollapsed(e6);
				break;

 			case DWN_KEY:
				dwc = DWO as DataWindowControl;
 				arglist = new object[2];
 				DWIEV.GetTwoParms(arglist);
				// Reconstitute 32-bit value from two 16 bit values.
				int k = (Int32) arglist[0];
				int m = (Int32) arglist[1];
				// The second value becomes the high 16 bits and the first the low 16 bits; for
				// example 65 and 2 give 0x20041, which is Keys.A combined with Keys.Control.
				int ctlV = (m <<16) | k;
 				KeyEventArgs e7 = new KeyEventArgs((Keys) ctlV);
				dwc.NotifyDataWindowKeyDown(e7);
				break;

			case DWN_RBUTTONDOWN:
			// Right button down, not right button click, is what raises Click here.
			case DWN_LBUTTONCLK:
			case DWN_MBUTTONCLK:
				dwc = DWO as DataWindowControl;
				dwc.NotifyClick();
				break;

			// Double clicks from all three buttons raise the same DoubleClick notification.
			case DWN_LBUTTONDBLCLK:
			case DWN_RBUTTONDBLCLK:
			case DWN_MBUTTONDBLCLK:
				dwc = DWO as DataWindowControl;
				dwc.NotifyDoubleClick();
				break;

			// Uses the same four-value layout as item errors: row, two strings, then a value that
			// is unboxed as Int32 and narrowed to Int16, since unboxing must name the boxed type
			// exactly.
			case DWN_CHANGING:
				dwc = DWO as DataWindowControl;
				if (dwc == null)
					break;
				arglist = new object[4];
				DWIEV.GetItemErrorParms(arglist);
				EditChangedEventArgs e9 = 
					new EditChangedEventArgs((Int32) arglist[0], (String) arglist[1], (String) arglist[2], 
					(Int16) (Int32) arglist[3]);
				dwc.NotifyEditChanged(e9);
				break;

			// Any owner that is not a DataStore is treated as a DataWindowControl here.
			case DWN_PRINTEND:
				arglist = new object[1];
				DWIEV.GetOneParm(arglist);
				EndPrintEventArgs e10 = new EndPrintEventArgs((Int32) arglist[0]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
                    ds.NotifyEndPrint(e10);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
                    dwc.NotifyEndPrint(e10);
                }
				break;
				
			// Two values go to the page event; Cancel gives 1, otherwise 0.
			case DWN_PRINTPAGE:
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
				PagePrintingEventArgs e11 = 
					new PagePrintingEventArgs((Int32) arglist[0], (Int32) arglist[1]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyPagePrint(e11);
                }
                else 
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyPagePrint(e11);
                }
                if (e11.Cancel)       
					retVal = 1;
				else
					retVal = 0;
				break;

			case DWN_PRINTSTART:
				arglist = new object[1];
				DWIEV.GetOneParm(arglist);
				BeginPrintEventArgs e12 = 
					new BeginPrintEventArgs((Int32) arglist[0]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyBeginPrint(e12);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyBeginPrint(e12);
                }
				break;

			case DWN_HSCROLL:
				dwc = DWO as DataWindowControl;
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
				ScrollHorizontalEventArgs e13 = new ScrollHorizontalEventArgs((Int32) arglist[0], (Int32) arglist[1]);
				dwc.NotifyScrollHorizontal(e13);
				break;

			case DWN_VSCROLL:
				dwc = DWO as DataWindowControl;
				arglist = new object[1];
				DWIEV.GetOneParm(arglist);
				ScrollVerticalEventArgs e14 = new ScrollVerticalEventArgs((Int32) arglist[0]);
				dwc.NotifyScrollVertical(e14);
				break;

			case DWN_SQL:
				arglist = new object[5];
				DWIEV.GetSqlPreviewParms(arglist);
				int buf = (Int32) arglist[3];
                // The buffer code at index 3 is unboxed as Int32, narrowed to Int16, then cast to
                // DataBuffer; narrowing keeps only the low 16 bits.
                DataBuffer b = (DataBuffer)(Int16)buf;
                SqlPreviewEventArgs e15= new SqlPreviewEventArgs(
					(Int32) arglist[0],
					(Int32) arglist[1],
					(String) arglist[2],
					b,
					(Int32) arglist[4]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifySqlPreview(e15);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifySqlPreview(e15);
                }
				// Continue replies 0, Cancel 1, Skip 2; any other action keeps the initial 0.
				if (e15.Action == SqlPreviewAction.Continue)
	   				retVal = 0;
				else if ((e15.Action == SqlPreviewAction.Cancel))
					retVal = 1;
                else if (e15.Action == SqlPreviewAction.Skip)
                    retVal = 2;
                break;
						
			// Raised only on a control, with no parameters; the reply is always 0.
			case DWN_DROPDOWN:
				dwc = DWO as DataWindowControl;
				EventArgs e16= new EventArgs();   
				dwc.NotifyDropDown(e16);
				retVal = 0;
				break;

			case DWN_DBERROR:
				arglist = new object[5];
				DWIEV.GetDBErrorParms(arglist);
				int b2 = (Int32) arglist[3];
				DataBuffer buff = (DataBuffer)(Int16)b2;
				DbErrorEventArgs e17= new DbErrorEventArgs((Int32) arglist[0], 
					(String) arglist[1],
					(String) arglist[2],
					buff,
					(Int32) arglist[4]);
				// Unlike most cases, this tests for a control first and treats any other owner as
				// a DataStore.
				if (DWO is DataWindowControl)
				{
					dwc = DWO as DataWindowControl;
					dwc.NotifyDbError(e17);
				}
				else
				{
					ds = DWO as DataStore;
					ds.NotifyDbError(e17);
				}
				
				// ShowMessageBox left true replies 0; a handler that sets it false replies 1.
				if (e17.ShowMessageBox)
					retVal = 0;
				else
					retVal = 1;
				break;

			case DWN_ITEMVALUECHANGE:
				arglist = new object[2];
				DWIEV.GetTwoParms(arglist);
				iRow = (Int32) arglist[0];
				iCol = (Int16) (Int32) arglist[1];
				ItemValueChangedEventArgs e18= new ItemValueChangedEventArgs(
					 iRow,
					 iCol);
				// If the owner is neither type, nothing is raised and the reply stays 0.
				if (DWO is DataWindowControl)
				{
					dwc = DWO as DataWindowControl;
					dwc.NotifyItemValueChanged(e18);
				}
				else if (DWO is DataStore)
					((DataStore)DWO).NotifyItemValueChanged(e18);
				break;

			// Only a control reaches the event; a DataStore owner returns 0 before any parameters
			// are read.
			case DWN_ITEMCHANGE:
				dwc = DWO as DataWindowControl;
				if (dwc == null)
					break;

				arglist = new object[4];
				DWIEV.GetItemErrorParms(arglist);
				int iErrorCode = (Int32) arglist[0];
				String iData = (String) arglist[1];
				String iCol2 = (String) arglist[2];
				Int16 iRow2= (Int16) (Int32) arglist[3];
				ItemChangedEventArgs e19= new ItemChangedEventArgs(
					iErrorCode,
					iData,
					iCol2,
					iRow2);
				if (DWO is DataWindowControl)
				{
					dwc = DWO as DataWindowControl;
					dwc.NotifyItemChanged(e19);
				}
				// Accept replies 0, Reject 1, RejectAndAllowFocusChange 2; any other action keeps
				// 0.
				if (e19.Action == ItemChangedAction.Accept)
					retVal = 0;
				else if (e19.Action == ItemChangedAction.Reject)
					retVal = 1;
				else if (e19.Action == ItemChangedAction.RejectAndAllowFocusChange)
					retVal = 2;
				break;

			case DWN_ITEMVALIDATIONERROR:
				arglist = new object[4];
				DWIEV.GetItemErrorParms(arglist);
				iErrorCode = (Int32) arglist[0];
				iData = (String) arglist[1];
				iCol2 = (String) arglist[2];
				iRow2= (Int16) (Int32) arglist[3];
				ItemErrorEventArgs e20= new ItemErrorEventArgs(
					iErrorCode,
					iData,
					iCol2,
					iRow2);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyItemError(e20);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyItemError(e20);
                }
				// This numbering differs from item changed: Reject replies 0, RejectWithNoMessage
				// 1, Accept 2, RejectAndAllowFocusChange 3.
				if (e20.Action == ItemErrorAction.Accept)
					retVal = 2;
				else if (e20.Action == ItemErrorAction.RejectWithNoMessage)
					retVal = 1;
				else if (e20.Action == ItemErrorAction.Reject)
					retVal = 0;
				else if (e20.Action == ItemErrorAction.RejectAndAllowFocusChange)
					retVal = 3;
				break;

			// Control only: row, column name and a value narrowed to Int16 form the focus change
			// args.
			case DWN_ITEMCHANGEFOCUS:
				dwc = DWO as DataWindowControl;
				if (dwc == null)
					break;

				arglist = new object[3];
				DWIEV.GetItemFocusChangedParms(arglist);
				ItemFocusChangedEventArgs e21= new ItemFocusChangedEventArgs(
								(Int32) arglist[0],
								(String) arglist[1],
								(Int16) (Int32)arglist[2]);
				dwc.NotifyItemFocusChanged(e21);
				break;

			// No parameters; Cancel replies 1, AppendRows 2, and any other action 0.
			case DWN_RETRIEVESTART:
				BeginRetrieveEventArgs e22= new BeginRetrieveEventArgs();
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyBeginRetrieve(e22);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyBeginRetrieve(e22);
                }
				if (e22.Action == BeginRetrieveAction.Cancel)
					retVal = 1;
				else if (e22.Action == BeginRetrieveAction.AppendRows)
					retVal = 2;
				else
					retVal = 0;  // Default: RetrieveRows
				break;

			// Each branch breaks on its own; the reply is always 0.
			case DWN_RETRIEVEEND:
				arglist = new object[1];
				DWIEV.GetOneParm(arglist);
				EndRetrieveEventArgs e23= new EndRetrieveEventArgs((Int32) arglist[0]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyEndRetrieve(e23);
                    break;
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyEndRetrieve(e23);
                    break;
                }

			// The single value goes to the row args; Cancel stops further rows with reply 1,
			// otherwise 0.
			case DWN_RETRIEVEROW:
				arglist = new object[1];
				DWIEV.GetOneParm(arglist);
				RowRetrievedEventArgs e24= new RowRetrievedEventArgs((Int32) arglist[0]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyRowRetrieved(e24);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyRowRetrieved(e24);
                }
				if (e24.Cancel)     
					retVal = 1;
				else
					retVal = 0;
				break;

			case DWN_ROWCHANGE:
				// Parameters are read only for a control; other owners skip straight to reply 0.
				if (DWO is DataWindowControl)
				{
					dwc = DWO as DataWindowControl;
					arglist = new object[1];
					DWIEV.GetOneParm(arglist);
					RowFocusChangedEventArgs e25= new RowFocusChangedEventArgs((Int32) arglist[0]);
					dwc.NotifyRowFocusChanged(e25);
					break;
				}
				retVal = 0;   // Allow RowFocusChanged to propagate
				break;

			case DWN_ROWCHANGING:
				// For a control, Cancel on the changing args replies 1; any other owner replies 0
				// without reading parameters.
				if (DWO is DataWindowControl)
				{
					dwc = DWO as DataWindowControl;
					arglist = new object[2];
					DWIEV.GetTwoParms(arglist);
					RowFocusChangingEventArgs e26= new RowFocusChangingEventArgs((Int32) arglist[0],
						(Int32) arglist[1]);
					dwc.NotifyRowFocusChanging(e26);
					if (e26.Cancel)   
						retVal = 1;
					else
						retVal = 0;
					break;
				}
				retVal = 0;  // Allow RowFocusChanging to propagate
				break;

			// Three values are read and passed in order to the end-of-update args; the reply is
			// always 0.
			case DWN_UPDATEEND:
				arglist = new object[3];
				DWIEV.GetThreeParms(arglist);
				EndUpdateEventArgs e27= new EndUpdateEventArgs((Int32) arglist[0], (Int32) arglist[1],
					(Int32) arglist[2]);
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyEndUpdate(e27);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyEndUpdate(e27);
                }
				break;

			// No parameters; Cancel replies 1, otherwise 0.
			case DWN_UPDATESTART:
				CancelEventArgs e28= new CancelEventArgs();   
                if (DWO is DataStore)
                {
				    ds = DWO as DataStore;
				    ds.NotifyBeginUpdate(e28);
                }
                else
                {
                    dwc = DWO as DataWindowControl;
				    dwc.NotifyBeginUpdate(e28);
                }
                if (e28.Cancel)      
					retVal = 1;
				else
					retVal = 0;
				break;
			}
			return retVal;
		}
	}
}
