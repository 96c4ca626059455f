/*
 * Builds the list of files a DataWindow deployment needs and passes it to a second dialog. On Load
 * it appends fixed runtime DLLs, plus an INI file when the control's style is Label. It also
 * parses the control's library list and fills the driver combo box. On OK it appends the DLL files
 * for the chosen driver and the parsed library entries, then shows DeploymentForm2 modally with
 * the list. Each DeploymentItem resolves a bare file name to a full path when it is constructed,
 * and keeps the given name if that lookup fails.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Dialog that prepares the list of files needed for deployment.
	/// </summary>
	internal class DeploymentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox DbDriverControl;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button OKbtn;
		private System.Windows.Forms.Button Cancelbtn;
		private System.Windows.Forms.Button HelpBtn;
		/// <summary>
		/// Holds DeploymentItem objects and is only ever appended to: Load adds the runtime files,
		/// then the OK handler adds driver and library entries.
		/// </summary>
		private ArrayList ItemList;
		private DataWindowControl m_DataWindowControl;
		/// <summary>
		/// Stays null when no DataWindowControl was supplied, in which case OK adds no library
		/// entries.
		/// </summary>
		private String[] LibraryListArray;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeploymentForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ItemList = new ArrayList();
		}

		public DeploymentForm(DataWindowControl DW)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// May be left null by the parameterless constructor, so Load checks it before use.
			m_DataWindowControl = DW;
			// Both constructors create ItemList, which Load and the OK handler both add to.
			ItemList = new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent()
		{
			this.DbDriverControl = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.OKbtn = new System.Windows.Forms.Button();
			this.Cancelbtn = new System.Windows.Forms.Button();
			this.HelpBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// DbDriverControl
			// 
			this.DbDriverControl.Location = new System.Drawing.Point(24, 72);
			this.DbDriverControl.Name = "DbDriverControl";
			this.DbDriverControl.Size = new System.Drawing.Size(128, 21);
			this.DbDriverControl.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Database driver selection";
			// 
			// OKbtn
			// 
			this.OKbtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKbtn.Location = new System.Drawing.Point(232, 32);
			this.OKbtn.Name = "OKbtn";
			this.OKbtn.TabIndex = 4;
			this.OKbtn.Text = "OK";
			this.OKbtn.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// Cancelbtn
			// 
			this.Cancelbtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancelbtn.Location = new System.Drawing.Point(232, 80);
			this.Cancelbtn.Name = "Cancelbtn";
			this.Cancelbtn.TabIndex = 5;
			this.Cancelbtn.Text = "Cancel";
			this.Cancelbtn.Click += new System.EventHandler(this.CancelBtnClick);
			// 
			// HelpBtn
			// 
			this.HelpBtn.Location = new System.Drawing.Point(232, 128);
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.TabIndex = 6;
			this.HelpBtn.Text = "Help";
			this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// DeploymentForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 213);
			this.Controls.Add(this.HelpBtn);
			this.Controls.Add(this.Cancelbtn);
			this.Controls.Add(this.OKbtn);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.DbDriverControl);
			this.Name = "DeploymentForm";
			this.Text = "Prepare  for Deployment";
			this.Load += new System.EventHandler(this.DeploymentForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void DeploymentForm_Load(object sender, System.EventArgs e)
		{
			ItemList.Add(new DeploymentItem("PBDWN105.DLL", true));
			ItemList.Add(new DeploymentItem("PBSHR105.DLL", true));
			ItemList.Add(new DeploymentItem("MSVCR71.DLL", true));
			ItemList.Add(new DeploymentItem("MSVCP71.DLL", true));
			// The null check keeps the parameterless constructor from failing here.
			if(m_DataWindowControl != null && m_DataWindowControl.Style == DataWindowStyle.Label){
				ItemList.Add(new DeploymentItem("PBLAB105.INI", true));
			}

			
			if(m_DataWindowControl != null)
			{
				LibraryListArray = Shared.ParseLibraryList(m_DataWindowControl.LibraryList);
			}

			// These strings must match the comparisons in GetDbDriver exactly; an entry with no
			// matching branch adds no file.
			DbDriverControl.Items.Add("ADO.NET");
			DbDriverControl.Items.Add("DirectConnect");
			DbDriverControl.Items.Add("Informix9");
			DbDriverControl.Items.Add("Oracle8i");
			DbDriverControl.Items.Add("Oracle9i");
			DbDriverControl.Items.Add("Oracle10g");
			DbDriverControl.Items.Add("Odbc");
			DbDriverControl.Items.Add("OleDb");
			DbDriverControl.Items.Add("SybaseAse");
			DbDriverControl.Items.Add("SybaseAse15");
		}

		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this,"dwnet20.chm","PrepareForDeployment.htm");
	}

		private void DeploymentForm_Closed(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Maps the selected driver name to its DLL entries: ADO.NET adds two files, every other
		/// listed driver adds one, and no selection adds nothing.
		/// </summary>
		private void GetDbDriver()
		{
			if(DbDriverControl.SelectedItem != null)
			{
				String DbItem = DbDriverControl.SelectedItem.ToString();
				if(DbItem == "SybaseAse")
					ItemList.Add(new DeploymentItem("PBSYC105.DLL", true));
				else if(DbItem == "SybaseAse15")
					ItemList.Add(new DeploymentItem("PBASE105.DLL", true));
				else if(DbItem == "Odbc")
					ItemList.Add(new DeploymentItem("PBODB105.DLL", true));
				else if(DbItem == "ADO.NET")
				{
					ItemList.Add(new DeploymentItem("PBADO105.DLL", true));	
					ItemList.Add(new DeploymentItem("Sybase.PowerBuilder.Db.DLL", true));	
				}
				else if(DbItem == "Informix9")
					ItemList.Add(new DeploymentItem("PBIN9105.DLL", true));	
				else if(DbItem == "Oracle8i")
					ItemList.Add(new DeploymentItem("PBO84105.DLL", true));	
				else if(DbItem == "Oracle9i")
					ItemList.Add(new DeploymentItem("PBO90105.DLL", true));	
				else if(DbItem == "Oracle10g")
					ItemList.Add(new DeploymentItem("PBO10105.DLL", true));	
				else if(DbItem == "OleDb")
					ItemList.Add(new DeploymentItem("PBOLE105.DLL", true));	
				else if(DbItem == "DirectConnect")
					ItemList.Add(new DeploymentItem("PBDIR105.DLL", true));	
			}
		}

		private void OkButtonClick(object sender, System.EventArgs e)
		{
			GetDbDriver();
			// Library entries are flagged false, so PopulateItemFullPath passes false to
			// GetDLLLoadDirectory for them, unlike the runtime DLLs.
			if(LibraryListArray != null)
			{
				for(int i = 0; i < LibraryListArray.Length; i++)	
				{  
					ItemList.Add(new DeploymentItem(LibraryListArray[i], false));
				}
			}
			// DeploymentForm2 gets a reference to this same ArrayList, not a copy. A form shown
			// with ShowDialog is not disposed when it closes, so it is disposed explicitly
			// afterwards.
			Form Dialog = new DeploymentForm2(ItemList, m_DataWindowControl);
			Dialog.ShowDialog();
			Dialog.Dispose();
		}

		private void CancelBtnClick(object sender, System.EventArgs e)
		{
			Close();
		}
	}

	// This class contains the details about item that can be deployed 
	internal class DeploymentItem
	{
		// short name
		private string _item;
		// short name with full path
		private string _itemfullpath;
		//boolean indicating if this is a datawindow .NET component
		private bool _bDWDotNetRuntimeItem;
		/// <summary>
		/// The path is resolved once here, so ItemFullPath never changes after construction.
		/// </summary>
		public DeploymentItem(string Item, bool DWDotNetRuntimeItem)
		{
			_item = Item;
			_bDWDotNetRuntimeItem = DWDotNetRuntimeItem;
			PopulateItemFullPath();
		}

		// Short name getter
		public string Item{			
			get{	
				return _item;	
			}
		}

		// Short name with full path getter
		public string ItemFullPath{			
			get{				
				return _itemfullpath;
			}
		}
		// DWDotNetRuntime property getter
		public bool DWDotNetRuntimeItem{			
			get{				
				return _bDWDotNetRuntimeItem;
			}
		}

		// Populate short name with full path
		private void PopulateItemFullPath()
		{
			// A null name leaves _itemfullpath null.
			if(_item == null)
			{
				return;
			}

			DataWindowInterop.Services service = new DataWindowInterop.Services();
			// Set before the lookup so that a throwing GetDLLLoadDirectory leaves the name as
			// given. A name that already has a directory part, such as "lib\a.pbl", also keeps its
			// own path, because GetDirectoryName returns a non-empty string for it.
			_itemfullpath = _item;
			
			try
			{
				// a bare file name is resolved against the load directory
				if(System.IO.Path.GetDirectoryName(_item) == string.Empty)
				{
					_itemfullpath = service.GetDLLLoadDirectory(_item, _bDWDotNetRuntimeItem);
				}
			}
			catch(Exception)//just use the item we have.
			{
			}
		}
	}
}
