/*
 * Lets the user pick a DataWindow object name from a list of libraries. Selecting a library asks
 * the interop service for that library's object names, splits them on tabs and fills the object
 * list. Selecting an object copies its name into the text box. On load the form preselects the
 * library and object that match the initial name. When the form closes, the text box contents
 * become DataWindowObject.
 */
namespace Sybase.DataWindow {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog for selecting a DataWindow object from a library list.
	/// </summary>
	internal class DataWindowObjectBrowserForm : Form
	{
		private System.Windows.Forms.Label DataWindowLabel;
		private System.Windows.Forms.ListBox DwObjectListBox;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button HelpBtn;
		private System.Windows.Forms.ListBox LibraryListBox;
		private System.Windows.Forms.Label LibraryListLabel;
		private System.Windows.Forms.TextBox DataWindowTextBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Copy of the caller's library list with null entries kept in place; stays null when the
		/// caller passes null or an empty array.
		/// </summary>
		private String[] m_strArrayLibraryList;
		private String m_strDataWindow;
		private DataWindowInterop.Services m_DWInterOpService;		
		/// <summary>
		/// Position of the last mouse-down in the object list, kept so the double-click handler can
		/// check that the click landed on the selected item.
		/// </summary>
		private int m_iMouseX;
		private int m_iMouseY;

		public DataWindowObjectBrowserForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.m_strDataWindow = "";
			this.m_strArrayLibraryList = null;
			this.m_DWInterOpService = new DataWindowInterop.Services();
		}

		/// <summary>
		/// A null initial name becomes an empty string, so the Equals and FindStringExact calls in
		/// the load handler never get a null.
		/// </summary>
		public DataWindowObjectBrowserForm(string IniDataWindowObject, string[] LibraryList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(IniDataWindowObject != null)
				this.m_strDataWindow = IniDataWindowObject;
			else this.m_strDataWindow = "";

			if(LibraryList != null && LibraryList.Length > 0)
			{
				this.m_strArrayLibraryList = new String[LibraryList.Length];
				int i = 0;
				foreach(String strLibrary in LibraryList)
				{
					if(strLibrary != null)
						this.m_strArrayLibraryList[i] = strLibrary;
					else this.m_strArrayLibraryList[i] = null;

					i++;
				}
			}
			else this.m_strArrayLibraryList = null;

			this.m_DWInterOpService = new DataWindowInterop.Services();
		}

		/// <summary>
		/// Set from the text box only in the Closed handler, so before the form closes it still
		/// holds the initial name.
		/// </summary>
		public String DataWindowObject
		{
			get { return m_strDataWindow; }
		}
				
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.DataWindowLabel = new System.Windows.Forms.Label();
			this.DataWindowTextBox = new System.Windows.Forms.TextBox();
			this.DwObjectListBox = new System.Windows.Forms.ListBox();
			this.OkBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.HelpBtn = new System.Windows.Forms.Button();
			this.LibraryListBox = new System.Windows.Forms.ListBox();
			this.LibraryListLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// DataWindowLabel
			// 
			this.DataWindowLabel.Location = new System.Drawing.Point(16, 8);
			this.DataWindowLabel.Name = "DataWindowLabel";
			this.DataWindowLabel.Size = new System.Drawing.Size(208, 16);
			this.DataWindowLabel.TabIndex = 0;
			this.DataWindowLabel.Text = "DataWindows:";
			// 
			// DataWindowTextBox
			// 
			this.DataWindowTextBox.Location = new System.Drawing.Point(16, 32);
			this.DataWindowTextBox.Name = "DataWindowTextBox";
			this.DataWindowTextBox.Size = new System.Drawing.Size(208, 20);
			this.DataWindowTextBox.TabIndex = 1;
			// 
			// DwObjectListBox
			// 
			this.DwObjectListBox.HorizontalScrollbar = true;
			this.DwObjectListBox.Location = new System.Drawing.Point(16, 64);
			this.DwObjectListBox.Name = "DwObjectListBox";
			this.DwObjectListBox.Size = new System.Drawing.Size(208, 95);
			this.DwObjectListBox.Sorted = true;
			this.DwObjectListBox.TabIndex = 2;
			this.DwObjectListBox.DoubleClick += new System.EventHandler(this.DwObjectListBox_DoubleClick);
			this.DwObjectListBox.SelectedIndexChanged += new System.EventHandler(this.DwObjectListBox_SelectedIndexChanged);
			this.DwObjectListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DwObjectListBox_MouseDown);
			// 
			// OkBtn
			// 
			this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkBtn.Location = new System.Drawing.Point(240, 8);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 3;
			this.OkBtn.Text = "OK";
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(240, 40);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			// 
			// HelpBtn
			// 
			this.HelpBtn.Location = new System.Drawing.Point(240, 72);
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.Size = new System.Drawing.Size(75, 23);
			this.HelpBtn.TabIndex = 5;
			this.HelpBtn.Text = "Help";
			this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// LibraryListBox
			// 
			this.LibraryListBox.HorizontalScrollbar = true;
			this.LibraryListBox.Location = new System.Drawing.Point(16, 200);
			this.LibraryListBox.Name = "LibraryListBox";
			this.LibraryListBox.Size = new System.Drawing.Size(296, 108);
			this.LibraryListBox.TabIndex = 6;
			this.LibraryListBox.SelectedIndexChanged += new System.EventHandler(this.LibraryListBox_SelectedIndexChanged);
			// 
			// LibraryListLabel
			// 
			this.LibraryListLabel.Location = new System.Drawing.Point(16, 176);
			this.LibraryListLabel.Name = "LibraryListLabel";
			this.LibraryListLabel.Size = new System.Drawing.Size(208, 16);
			this.LibraryListLabel.TabIndex = 7;
			this.LibraryListLabel.Text = "Library List:";
			// 
			// DataWindowObjectBrowserForm
			// 
			this.AcceptButton = this.OkBtn;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(328, 318);
			this.Controls.Add(this.LibraryListLabel);
			this.Controls.Add(this.LibraryListBox);
			this.Controls.Add(this.HelpBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.DwObjectListBox);
			this.Controls.Add(this.DataWindowTextBox);
			this.Controls.Add(this.DataWindowLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DataWindowObjectBrowserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select DataWindow Object";
			this.Closed += new System.EventHandler(this.DataWindowObjectBrowserForm_Closed);
			this.Load += new System.EventHandler(this.DataWindowObjectBrowserForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Non_GUI Functions

		/// <summary>
		/// Splits on tab characters, for example "a\tb" gives ["a", "b"]; a null input returns null
		/// instead of throwing.
		/// </summary>
		private String[] ParseDataWindowObjectNames(String DataWindowObjectNames)
		{
			if(DataWindowObjectNames == null)
				return null;
			String temp = DataWindowObjectNames; 
			String[] strParseResult;
			char separator = '\t';
			strParseResult = temp.Split( separator );
			return strParseResult;
		}

		private void FillInDwObjectListBox(String LibraryName)
		{
			// Cleared before the null check, so a null library name still leaves an empty list
			// rather than the previous library's names.
			this.DwObjectListBox.Items.Clear();
			if(LibraryName == null) return;

			String DWObjectsInLibrary = this.m_DWInterOpService.GetDWObjectNamesInLibrary(LibraryName);
			String[] arrayDWObjectNames = this.ParseDataWindowObjectNames(DWObjectsInLibrary);

			if(arrayDWObjectNames != null)
				FillInDwObjectListBox(arrayDWObjectNames);
		}

		private void FillInDwObjectListBox(String[] arrayDWObjectNames)
		{
			this.DwObjectListBox.Items.Clear();
			if(arrayDWObjectNames == null)
				return;
			if(arrayDWObjectNames != null)
			{
				foreach(String strDWObject in arrayDWObjectNames)
				{
					if(strDWObject != null)
						this.DwObjectListBox.Items.Add(strDWObject);
				}
			}
		}

		#endregion

		#region Event Handling Functions

		#region Form Events

		private void DataWindowObjectBrowserForm_Load(object sender, System.EventArgs e)
		{
			int index = -1;
			String strLibraryThatIniDataWindowLocated = null;
			String strFirstLibrary = null;

			this.DwObjectListBox.Items.Clear();
			this.LibraryListBox.Items.Clear();

			// Fill In librarylistbox
			if(this.m_strArrayLibraryList != null)
			{
				foreach(String strLibrary in this.m_strArrayLibraryList)
				{
					if(strLibrary != null)
					{
						if(strFirstLibrary == null)
							strFirstLibrary = strLibrary;
						this.LibraryListBox.Items.Add(strLibrary);
						// Each library's names are fetched only until the initial object has been
						// found; later libraries are just added.
						if(strLibraryThatIniDataWindowLocated == null)
						{
							// To check whether the IniDataWindow is located in this library
							String DWObjectsInLibrary = this.m_DWInterOpService.GetDWObjectNamesInLibrary(strLibrary);
							String[] arrayDWObjectNames = this.ParseDataWindowObjectNames(DWObjectsInLibrary);
							if(arrayDWObjectNames != null)
							{
								foreach(String strDWObject in arrayDWObjectNames)
								{
									if(this.m_strDataWindow.Equals(strDWObject))
									{
										strLibraryThatIniDataWindowLocated = strLibrary;
										index = this.LibraryListBox.FindStringExact(strLibraryThatIniDataWindowLocated);
										// Selecting the library raises
										// LibraryListBox_SelectedIndexChanged, which refills the
										// object list from that library.
										this.LibraryListBox.SetSelected(index, true);
										break;
									}
								}
							}
						}
					}
				}
			}

			// If no library holds the initial object, the first library added is selected instead;
			// index 0 is always that library.
			if(strLibraryThatIniDataWindowLocated == null && strFirstLibrary != null)
			{
				this.LibraryListBox.SetSelected(0, true);
			}

			// Set the selected item display in the two list box
			index = this.DwObjectListBox.FindStringExact(this.m_strDataWindow);
			// Selecting a list item raises DwObjectListBox_SelectedIndexChanged, which fills the
			// text box. This branch returns early because the text box already shows the found
			// name.
			if(index != -1)
			{
				// Set the selected item display in the listbox;
				this.DwObjectListBox.SetSelected(index, true);
				return;
			}
			else
			{
				if(this.DwObjectListBox.Items.Count > 0)
					this.DwObjectListBox.SetSelected(0, true);
			}

			// Selecting the first item put that item's name in the text box; this puts the initial
			// name back.
			this.DataWindowTextBox.Text = this.m_strDataWindow;			
		}

		#endregion

		#region GUI Object Handling Functions

		private void DwObjectListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.DwObjectListBox.SelectedIndex != -1)
				this.DataWindowTextBox.Text = this.DwObjectListBox.SelectedItem.ToString();
		}

		private void LibraryListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.LibraryListBox.SelectedIndex != -1)
			{
				String strCurSelectedLib = this.LibraryListBox.SelectedItem.ToString();
				this.FillInDwObjectListBox(strCurSelectedLib);
				// Selecting the first object makes the text box follow the newly chosen library.
				if(this.DwObjectListBox.Items.Count > 0)
					this.DwObjectListBox.SetSelected(0, true);
			}
		}

		private void DataWindowObjectBrowserForm_Closed(object sender, System.EventArgs e)
		{
			// Runs whichever button closed the form, including Cancel, so callers should check
			// DialogResult before using DataWindowObject.
			this.m_strDataWindow = this.DataWindowTextBox.Text;
		}

		private void DwObjectListBox_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click counts as OK only when the stored mouse-down point lies inside the
			// selected item's rectangle, so double-clicking empty space below the items does
			// nothing. Clicking OkBtn closes the form through its DialogResult of OK.
			if(this.DwObjectListBox.SelectedIndex != -1)
				if(this.DwObjectListBox.GetItemRectangle(this.DwObjectListBox.SelectedIndex).Contains(this.m_iMouseX, this.m_iMouseY))			
					this.InvokeOnClick(this.OkBtn, e);
		}

		private void DwObjectListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.m_iMouseX = e.X;
			this.m_iMouseY = e.Y;
		}

		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
			// Opens a fixed topic in the help file named here.
			Help.ShowHelp( this, "dwnet20.chm", "SelectDataWindow.htm" );		
		}

		#endregion
		#endregion

	}
}
