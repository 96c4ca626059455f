/*
 * Provides design-time behavior for DataWindowControl in the Windows Forms designer.
 * DataWindowDesigner trims the property grid and event list, offers three designer verbs, and
 * paints a logo plus a load-failure message while no DataWindow object is loaded. The Edit verb
 * writes a temporary project file from the control's LibraryList. It then either launches the
 * external builder executable with a command line or, if a builder process is already running,
 * sends that process the same details through WM_COPYDATA. Each designer instance owns its temp
 * file and the open writer on it: creating one replaces any earlier file, and a LibraryList change
 * or Dispose closes and deletes it. DataWindowActionList supplies an empty set of smart-tag items.
 */
namespace Sybase.DataWindow {
	using Microsoft.Win32;
	using System;
	using System.Drawing;
	using System.Data;
	using System.Text;
	using System.Collections;
	using Sybase.DataWindow.Win32;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;
    using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Runtime.InteropServices;

	internal class DataWindowDesigner: ControlDesigner 
	{
		/// <summary>
		/// Unhooks every handler this designer added, then closes and deletes any temp project file
		/// before the base class releases the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				ClearChangeNotifications();
				ClearDesignerHostNotifications();
                if (m_thisDataWindowControl != null)
                    m_thisDataWindowControl.ItemError -= new ItemErrorEventHandler(DataWindow_ItemError);
                DeleteTempProjectFile();
			}

			base.Dispose(disposing);
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// Both services are fetched before the Register methods run, because those methods
			// skip subscribing when a service is null.
			m_changeService = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			m_designerHost = (IDesignerHost) GetService(typeof(IDesignerHost));

			RegisterChangeNotifications();
			RegisterDesignerHostNotifications();

            m_thisDataWindowControl = Control as DataWindowControl;
            if (m_thisDataWindowControl != null)
                m_thisDataWindowControl.ItemError += new ItemErrorEventHandler(DataWindow_ItemError);
		}

		/// <summary>
		/// Builds a new collection on each read; the single list it holds returns no items, so the
		/// smart tag shows nothing beyond what the base adds.
		/// </summary>
		public override DesignerActionListCollection ActionLists 
		{
			get 
			{
				DesignerActionListCollection actionLists = new DesignerActionListCollection();
				actionLists.Add(new DataWindowActionList(Component));
				return actionLists;
			}
		}
	
		/// <summary>
		/// If the component's default property is a string that still equals the site name (for
		/// example "dataWindowControl1"), it is cleared to empty so a new control does not start
		/// with its own name as that value.
		/// </summary>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
			if (Component != null && Component.Site != null)
			{
				PropertyDescriptor defaultProperty = TypeDescriptor.GetDefaultProperty(Component);
				if (defaultProperty != null && defaultProperty.PropertyType.Equals(typeof(string)))
				{
					string val = (string) defaultProperty.GetValue(Component);
					if (val == Component.Site.Name)
						defaultProperty.SetValue(Component, String.Empty);
				}
			}			
		}

		/// <summary>
		/// Removing these keys hides the corresponding properties from the designer's property grid
		/// for this control.
		/// </summary>
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);

			properties.Remove("AccessibleDescription");
			properties.Remove("AccessibleName");
			properties.Remove("AccessibleRole"); 
			properties.Remove("BackColor");
			properties.Remove("BackgroundImage");
			properties.Remove("Cursor");
			properties.Remove("Font");
			properties.Remove("ForeColor");
			properties.Remove("DataBindings");
		}
		
		protected override void PreFilterEvents(IDictionary events)
		{
			base.PreFilterEvents(events);

			events.Remove("BackColorChanged");
			events.Remove("BackgroundImageChanged");
			events.Remove("BindingContextChanged");
			events.Remove("ChangeUICues");
			events.Remove("CursorChanged");
			events.Remove("FontChanged");
			events.Remove("ForeColorChanged");
			events.Remove("Paint");
			events.Remove("QueryAccessibilityHelp");
			events.Remove("StyleChanged");			
		}

		/// <summary>
		/// These empty overrides do not call the base implementation, so the collections stay as
		/// the pre-filter steps left them.
		/// </summary>
		protected override void PostFilterEvents(IDictionary events) 
		{
		}

		protected override void PostFilterProperties(IDictionary properties) 
		{
		}
		
		/// <summary>
		/// Creates three verbs on every read, each routed to one handler in this class.
		/// </summary>
		public override DesignerVerbCollection Verbs 
		{
			get 
			{
				DesignerVerb[] verbs = new DesignerVerb[3];
				verbs[0] = new DesignerVerb("Edit DataWindowObject", new EventHandler(OnEditDataWindowObject));
				verbs[1] = new DesignerVerb("Reload DataWindowObject", new EventHandler(OnReloadDataWindowObject));
				verbs[2] = new DesignerVerb("Prepare for Deployment", new EventHandler(OnPrepareForDeployment));
				return new DesignerVerbCollection(verbs);
			}
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments(pe);
			if(m_thisDataWindowControl == null)
				return;
			// draw DCB logo
			if(m_thisDataWindowControl.pDW == IntPtr.Zero)
			{
				PaintImage(pe);
				// The red failure message appears only when both an object name and a library list
				// are set, since only then should a load have been possible.
				if(m_thisDataWindowControl.DataWindowObject != null && 
					m_thisDataWindowControl.DataWindowObject != String.Empty && 
					m_thisDataWindowControl.LibraryList != null && 
					m_thisDataWindowControl.LibraryList != String.Empty)
				{
					PaintErrorMsgForLoadObjectFailure(pe);
				}
			}
		
		}

		/// <summary>
		/// Always replaces the temp project file so it reflects the current LibraryList, then
		/// starts the builder executable with a command line naming that file, the library, the
		/// library list and the object to open.
		/// </summary>
		private void RunDataWindowBuilder()
		{
			const String REG_KEY_DESIGNER  = @"SOFTWARE\Sybase\DataWindowDesigner\2.0";
			const String DCB_LOCATION      = "Location";
			String DWBuilderPath     = String.Empty;
			const String DW_PAINTER_SHORT_CUT = "DW105.EXE";

			if (TempProjectFile == null)
				TempProjectFile = CreateTempProjectFile();
			else
			{
				DeleteTempProjectFile();
				TempProjectFile = CreateTempProjectFile();
			}

			try
			{
				// The registry value, if present, is the builder's install folder; any failure
				// here leaves DWBuilderPath empty.
				RegistryKey keyDesigner = Registry.LocalMachine.OpenSubKey(REG_KEY_DESIGNER);

				if (keyDesigner != null)
				{
					// Read the path from the registry if it's available
					DWBuilderPath = (String)keyDesigner.GetValue(DCB_LOCATION, String.Empty);
					keyDesigner.Close();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// append a backslash "\" to the path if it doesn't already end with one
				if (DWBuilderPath != String.Empty && !DWBuilderPath.EndsWith("\\"))
					DWBuilderPath += "\\";					

				// append app name to the path
				DWBuilderPath += DW_PAINTER_SHORT_CUT;
			}

			String cmdLine;
			String[] strLibArray;
			String targetLibrary;
			StringBuilder tmpCommandLine = new StringBuilder();

			// The object's own library is preferred for /Library; if no library can be resolved,
			// the first entry of the parsed list is used.
			strLibArray = Shared.ParseLibraryList(m_thisDataWindowControl.LibraryList);
			targetLibrary = GetLibraryOfObject(strLibArray, m_thisDataWindowControl.DataWindowObject);
		
			if (TempProjectFile != null)
				tmpCommandLine.Append("/Project " + TempProjectFile + " "); 

			if (targetLibrary != null)
				tmpCommandLine.Append("/Library " + targetLibrary + " ");
			else if (strLibArray != null && strLibArray.Length > 0)
				tmpCommandLine.Append("/Library " + strLibArray[0] + " ");			

			if (m_thisDataWindowControl.LibraryList != null)
				tmpCommandLine.Append("/LibraryList " + m_thisDataWindowControl.LibraryList + " ");

			// With every part present the command line reads: /Project <tmp> /Library <lib>
			// /LibraryList <list> /Painter DataWindow /Open <object>.
			tmpCommandLine.Append("/Painter DataWindow ");

			if (m_thisDataWindowControl.DataWindowObject != null)
				tmpCommandLine.Append("/Open " + m_thisDataWindowControl.DataWindowObject);

			cmdLine  = tmpCommandLine.ToString();

			// if user installed Dcb into a sub-directory of C:/Program Files/Sybase/VIM, 
			// there will be a registry entry that tells us where it is for this machine.
			// If the registry has been written to by the Dcb installer, we should be able
			// to use the Process.Start method without including path to the Dcb exe.
			// If the Dcb install key in the registry is not found, it may be that the Dcb 
			// installer has not been run.  In this case, we need to find out if the user
			// has set the environment PATH correctly
			try
			{				
				Process.Start(DWBuilderPath, cmdLine);
			}
			catch (Exception)
			{
				// Couldn't find the exe according to the registry key we read, 
				// try to find it by looking at the PATH environment variables
				try
				{					
					// Second attempt uses the bare executable name; only if it also fails is the
					// error box shown, with "2.0" formatted into the resource text.
					Process.Start(DW_PAINTER_SHORT_CUT, cmdLine);
				}
				catch(Exception)
				{
					String strErr = ResHelper.GetString("IDS_DesignerStartingDWBError");
					strErr = String.Format(strErr, "2.0");
					MessageBox.Show(strErr, "DataWindow .NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Reuses a running builder process: brings its main window forward and hands it the
		/// project file, library and object as one tab-separated UTF-16 string in a WM_COPYDATA
		/// message.
		/// </summary>
		private void ShowDataWindowBuilder(Process DWBProcess)
		{
			String[] strLibArray;
			String targetLibrary;
			IntPtr hWnd = IntPtr.Zero;

			// Unlike RunDataWindowBuilder, an existing temp project file is kept as is here.
			if (TempProjectFile == null)
				TempProjectFile = CreateTempProjectFile();

			try
			{
				hWnd = DWBProcess.MainWindowHandle;
			}
			catch (Exception)
			{
				hWnd = IntPtr.Zero;
			}
	
			strLibArray = Shared.ParseLibraryList(m_thisDataWindowControl.LibraryList);
			targetLibrary = GetLibraryOfObject(strLibArray, m_thisDataWindowControl.DataWindowObject);
			User32.BringWindowToTop(hWnd);
			// Nothing is sent unless the object's library resolves and an object name is set; the
			// window is still brought to the top.
			if (targetLibrary != null && m_thisDataWindowControl.DataWindowObject != null)
			{
				String param = TempProjectFile + "\t" + targetLibrary + "\t" + m_thisDataWindowControl.DataWindowObject;
				IntPtr pdata = IntPtr.Zero;
				// cbData counts UTF-16 bytes including the terminating null: a 20-character param
				// gives (20 + 1) * 2 = 42.
				int lenOfmsg = (param.Length + 1)*2;
				try
				{
					pdata = Marshal.StringToHGlobalUni(param);
				}
				catch (Exception)
				{			
					pdata = IntPtr.Zero;
				}

				if (pdata != IntPtr.Zero)
				{
					COPYDATASTRUCT cd = new COPYDATASTRUCT();
					cd.dwData = APP_MESSAGE_CMDLINE;
					cd.cbData = lenOfmsg;
					cd.lpData = pdata;
					// SendMessage returns only after the receiver has handled WM_COPYDATA, so the
					// buffer can be freed right afterward.
					User32.SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cd);
					Marshal.FreeHGlobal(pdata);
				}
			}

		}

		private void OnEditDataWindowObject(object sender, EventArgs e)
		{
            if (m_thisDataWindowControl.pDW != IntPtr.Zero && m_thisDataWindowControl.LibraryList != null && m_thisDataWindowControl.LibraryList != String.Empty)
			// if a builder session is already running, bring it up
			{
				// Yields "DW105", the process name without extension that GetProcessesByName
				// expects.
				String AppShortCut = "DW105.EXE".ToUpper().Replace(".EXE", "");
				Process[] Procs = Process.GetProcessesByName(AppShortCut);				
				if (Procs.Length < 1)
				{
					// Not found, start builder
					RunDataWindowBuilder();
					return;
				}

				// When several builder processes match, only the first one returned receives the
				// request.
				ShowDataWindowBuilder(Procs[0]);

			}
			else
			{
				// Editing requires a loaded object (pDW not zero) and a library list for the
				// temp project file.
				String strMsg = ResHelper.GetString("IDS_DesignerSpecifyLibListAndObject");
				MessageBox.Show(strMsg, "DataWindow .NET");
			}
		}

		private void OnReloadDataWindowObject(object sender, EventArgs e)
		{
			m_thisDataWindowControl.ReloadDataWindowObject();
		}

		private void OnPrepareForDeployment(object sender, EventArgs e)
		{
			Form deploymentForm = new DeploymentForm(m_thisDataWindowControl);
			deploymentForm.ShowDialog();
		}

		/// <summary>
		/// The logo is loaded once into a static field shared by all designer instances; the double
		/// null check under the type lock keeps concurrent painters from loading it twice.
		/// </summary>
		private void PaintImage(PaintEventArgs pe)
		{
			if (DWDotNetLogoImage == null)
			{
				lock(typeof(DataWindowDesigner))
				{
                    if (DWDotNetLogoImage == null)
					{
						DWDotNetLogoImage = ResHelper.GetManifestImage("DWDotNetLogo.jpg");
					}
				}
			}
            // If the resource could not be loaded, nothing is drawn and the load is tried again on
            // the next paint.
            if (DWDotNetLogoImage != null)
			    pe.Graphics.DrawImage(DWDotNetLogoImage, Control.ClientRectangle);
		}

		/// <summary>
		/// Draws the failure text in red, wrapped to half the client width and placed so its bottom
		/// sits 2 pixels above the client bottom. For a 400x300 client, text measured 40 high
		/// within a 200-wide box is drawn at Y = 300 - 40 - 2 = 258.
		/// </summary>
		private void PaintErrorMsgForLoadObjectFailure(PaintEventArgs pe)
		{
            String strMsg = ResHelper.GetString("IDS_DataWindowLoadFailed") + m_thisDataWindowControl.DataWindowObject;
            Font engFont = new Font("Arial", 10);
            SolidBrush redSolidBrush = new SolidBrush(Color.Red);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            RectangleF rect = Control.ClientRectangle;
            rect.Y = rect.Height / 2;
            rect.Width = rect.Width / 2;
            SizeF size = pe.Graphics.MeasureString( strMsg, engFont, (rect).Size, stringFormat );
            // rect.Height is still the full client height here, since only Y and Width were
            // changed above.
            rect.Y = rect.Height - size.Height - 2;
            pe.Graphics.DrawString(strMsg, engFont, redSolidBrush, rect, stringFormat);
            engFont.Dispose();
            redSolidBrush.Dispose();
            stringFormat.Dispose();
		}

		/// <summary>
		/// Returns the first library whose tab-separated object list contains DataWindowObject,
		/// compared case-insensitively, and otherwise the first library in the array. It returns
		/// null when either argument is null or the array is empty. For example, with libraries [A,
		/// B] where B lists "d_x\td_y", the object "D_Y" gives B.
		/// </summary>
		private String GetLibraryOfObject(String[] LibraryArray, String DataWindowObject)
		{
			if (LibraryArray == null || DataWindowObject == null)
				return null;

			if (LibraryArray.Length < 1)
				return null;

			String firstLibrary = LibraryArray[0];

			DataWindowInterop.Services services = new DataWindowInterop.Services();
			foreach (String curLibrary in LibraryArray)
			{
				bool isTargetLibrary = false;
				String dwObjects = services.GetDWObjectNamesInLibrary(curLibrary);
				if (dwObjects != null && dwObjects != String.Empty)
				{
					String[] dwObjsInLibrary = dwObjects.Split('\t');
					if (dwObjsInLibrary != null)
					{
						foreach (String dwObjInLibrary in dwObjsInLibrary)
						{
							if (String.Compare(dwObjInLibrary, DataWindowObject, true) == 0)
							{
								isTargetLibrary = true;
								break;
							}
						}
						if (isTargetLibrary)
						{
							firstLibrary = curLibrary;
							break;
						}
					}
				}
			}

			return firstLibrary;
		}
		
		/// <summary>
		/// The removal works with a new delegate because delegates on the same target and method
		/// compare equal.
		/// </summary>
		private void ClearChangeNotifications()
		{
			if( m_changeService != null )
				m_changeService.ComponentChanged -= new ComponentChangedEventHandler( OnComponentChanged );	
		}

		private void RegisterChangeNotifications()
		{
			if (m_changeService != null)
				m_changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
		}

		/// <summary>
		/// m_loadCompleteRegistered ensures LoadComplete is only removed when it was actually
		/// added.
		/// </summary>
		private void ClearDesignerHostNotifications()
		{
			if (m_loadCompleteRegistered)
			{
				m_designerHost.LoadComplete -= new EventHandler(OnLoadComplete);
				m_loadCompleteRegistered = false;
			}
		}

		/// <summary>
		/// LoadComplete is hooked only for an inherited control that is not read-only in the
		/// inheritance chain.
		/// </summary>
		private void RegisterDesignerHostNotifications()
		{
			if (m_designerHost != null && 
				Inherited && 
				InheritanceAttribute != null &&
				!InheritanceAttribute.Equals(InheritanceAttribute.InheritedReadOnly))
			{

				m_designerHost.LoadComplete += new EventHandler(OnLoadComplete);
				m_loadCompleteRegistered = true;
			}
		}

		/// <summary>
		/// Reacts only to changes on this designer's own sited component. Dropping the temp file
		/// means the next edit builds a new one from the new LibraryList.
		/// </summary>
		protected virtual void OnComponentChanged(object sender, ComponentChangedEventArgs ce)
		{
			if (ce.Component != null && ce.Component.Equals(Component) && ((IComponent)ce.Component).Site != null)
			{
				// The temp project file is deleted when switching to a new LibraryList
				if (ce.Member != null && ce.Member.Name == "LibraryList")
				{
                    DeleteTempProjectFile();
				}
			}
		}

		/// <summary>
		/// After the designer finishes loading, an inherited control that has a handle but no
		/// loaded object is reloaded, provided both the library list and the object name are
		/// non-empty.
		/// </summary>
		private void OnLoadComplete(object sender, EventArgs e)
		{
            if (m_thisDataWindowControl != null && 
                m_thisDataWindowControl.IsHandleCreated && 
                m_thisDataWindowControl.pDW == IntPtr.Zero &&
                m_thisDataWindowControl.LibraryList != null &&
                m_thisDataWindowControl.LibraryList != string.Empty &&
                m_thisDataWindowControl.DataWindowObject != null &&
                m_thisDataWindowControl.DataWindowObject != string.Empty)
                m_thisDataWindowControl.ReloadDataWindowObject();
        }

		// In Designer, sample data is shown when the handle is created
		protected override void OnCreateHandle()
		{
			base.OnCreateHandle();

            if (m_thisDataWindowControl == null)
				m_thisDataWindowControl = Control as DataWindowControl;

            // Only a loaded object with no rows receives the graph sample data and two rows
            // inserted via InsertRow(0); any exception is swallowed so the designer still opens.
            if (m_thisDataWindowControl.pDW != IntPtr.Zero && m_thisDataWindowControl.RowCount == 0)
			{
                try
                {
                    DataWindowInterop.Services services = new DataWindowInterop.Services();
                    services.ShowGraphSampleData(m_thisDataWindowControl.pDW);
                    m_thisDataWindowControl.InsertRow(0);
                    m_thisDataWindowControl.InsertRow(0);                    
                }
                catch (Exception)
                {
                }
			}
		}

		/// <summary>
		/// Every item error raised on the design surface is answered with RejectWithNoMessage, so
		/// no message box appears in the designer.
		/// </summary>
		private void DataWindow_ItemError(object sender, ItemErrorEventArgs e)
		{
			e.Action = ItemErrorAction.RejectWithNoMessage;
		}

		/// <summary>
		/// Precondition: LibraryList is non-null and parses to at least one entry, which becomes
		/// applib, while the whole escaped list becomes LibList. GetTempFileName reserves a unique
		/// name; its root is reused with the .dwp extension in the temp folder, and the reserved
		/// .tmp file is then deleted. The writer is flushed but left open until
		/// DeleteTempProjectFile closes it.
		/// </summary>
		private String CreateTempProjectFile()
		{
			String projTemplate = String.Copy(m_thisDataWindowControl.LibraryList);
			DoubleTheSlashes(ref projTemplate);
			String[] libraries = Shared.ParseLibraryList(projTemplate);
			String projectFile = String.Format(DataWindowDesignProjectTemplate, libraries[0], projTemplate);

			String tmpFile  = System.IO.Path.GetTempFileName();
			String tmpPath  = System.IO.Path.GetTempPath();
			String rootName = System.IO.Path.GetFileNameWithoutExtension(tmpFile);
			StringBuilder sb = new StringBuilder();
			sb.Append(tmpPath);
			sb.Append(rootName);
			sb.Append(ProjectFileExtension);
			// This sets TempProjectFile directly, so the field already holds the path before any
			// caller assigns the return value.
			TempProjectFile = sb.ToString();
			System.IO.File.Delete(tmpFile);

			ProjectFileWriter = new System.IO.StreamWriter(TempProjectFile, false, System.Text.Encoding.Default);
			ProjectFileWriter.Write(projectFile);
			ProjectFileWriter.Flush();

			return TempProjectFile;
		}

        // Closes stream and Deletes the temp project file
        private void DeleteTempProjectFile() 
		{
			// TempProjectFile and ProjectFileWriter are set and cleared together, so a non-null
			// path implies an open writer.
			if (TempProjectFile != null)
			{
				ProjectFileWriter.Close();
				System.IO.File.Delete(TempProjectFile);
				TempProjectFile = null;
				ProjectFileWriter = null;
			}
		}

		/// <summary>
		/// Doubles every backslash in S before it is written into the quoted project entries. For
		/// "a\b", the backslash at index 1 gets a second one inserted, giving "a\\b"; the search
		/// then resumes at index 3, past both, so no backslash is doubled twice.
		/// </summary>
		private void DoubleTheSlashes(ref String S)
		{
			int Position = 0;

			Position = S.IndexOf(@"\", 0);
			if ( Position == -1 ) 
				return;

			while ( Position < S.Length ) 
			{
				S = S.Insert(Position, @"\");
				Position = S.IndexOf(@"\", Position + 2);
				if ( Position == -1 ) 
					break;
			}
		}

		/// <summary>
		/// Value placed in COPYDATASTRUCT.dwData for the command-line payload sent to the builder.
		/// </summary>
		private const int  APP_MESSAGE_CMDLINE = 1031;
		/// <summary>
		/// Win32 message identifier for WM_COPYDATA.
		/// </summary>
		private const uint WM_COPYDATA = 0x004A;

		private DataWindowControl m_thisDataWindowControl = null;

		private	IDesignerHost		m_designerHost = null;
		private	IComponentChangeService m_changeService = null;
		/// <summary>
		/// True only while OnLoadComplete is subscribed to the designer host.
		/// </summary>
		private bool m_loadCompleteRegistered = false;

		private static	Image 			DWDotNetLogoImage = null;
		private static	String		    ProjectFileExtension = ".dwp";
        private System.IO.StreamWriter  ProjectFileWriter;
        private String                  TempProjectFile = null;

		/// <summary>
		/// Format string for the temp project file: {0} receives the first library and {1} receives
		/// the full escaped library list.
		/// </summary>
		private static	String DataWindowDesignProjectTemplate = 
			"Save Format v3.0(19990112)\r\n" +
			"appname \"Default\";\r\n" +
			"applib \"{0}\";\r\n" +
			"LibList \"{1}\";\r\n" +
			"type \"DataWindow Designer\";";

	}

	/// <summary>
	/// Action list attached through ActionLists; it keeps the component cast to DataWindowControl,
	/// which is null for other component types.
	/// </summary>
	internal class DataWindowActionList : DesignerActionList 
	{
		DataWindowControl _dwControl;

		public DataWindowActionList(IComponent component) : base (component)
		{
			if (component != null)
				_dwControl = component as DataWindowControl;				
		}

		public override DesignerActionItemCollection GetSortedActionItems() 
		{
			DesignerActionItemCollection actionItems = new DesignerActionItemCollection();		

			return actionItems;
		}
	}
}
