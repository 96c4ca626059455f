/*
 * Provides an editable, reorderable list of library paths backed by a ListBox whose last row is
 * kept as a blank placeholder. Add, or a click on a row that is already selected, overlays a text
 * box and a browse button on that row; Enter, Escape, another click or AcceptText writes the text
 * back. ItemList exposes the rows without the placeholder, and the move and remove buttons leave
 * the placeholder in place. Committing non-empty text into the placeholder appends a fresh blank
 * row so one stays last.
 */
namespace Sybase.DataWindow
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	internal class LibraryListControl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Button AddBtn;
        private System.Windows.Forms.Button RemoveBtn;
        private System.Windows.Forms.Button UpBtn;
        private System.Windows.Forms.Button DownBtn;
        private System.Windows.Forms.ToolTip BtnToolTip;
        private System.Windows.Forms.OpenFileDialog FileSelectDlg;
        private System.Windows.Forms.Button BrowserBtn;
        private System.Windows.Forms.ImageList BtnImageList;
        private System.Windows.Forms.ListBox ItemListBox;
        private System.Windows.Forms.TextBox ItemTextBox;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// The list starts with only the blank placeholder row.
		/// </summary>
		public LibraryListControl()
		{
			InitializeComponent();
			m_bEditBrowserVisible = false;
			m_iCurEditItem = -1;
			m_iLastSelectedItemBeforeMouseDown = -1;
			String theEmpty = "";
			ItemListBox.Items.Clear();
			ItemListBox.Items.Add(theEmpty);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LibraryListControl));
            this.ItemListBox = new System.Windows.Forms.ListBox();
            this.AddBtn = new System.Windows.Forms.Button();
            this.BtnImageList = new System.Windows.Forms.ImageList(this.components);
            this.RemoveBtn = new System.Windows.Forms.Button();
            this.UpBtn = new System.Windows.Forms.Button();
            this.DownBtn = new System.Windows.Forms.Button();
            this.BtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.BrowserBtn = new System.Windows.Forms.Button();
            this.FileSelectDlg = new System.Windows.Forms.OpenFileDialog();
            this.ItemTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ItemListBox
            // 
            this.ItemListBox.HorizontalScrollbar = true;
            this.ItemListBox.Location = new System.Drawing.Point(16, 40);
            this.ItemListBox.Name = "ItemListBox";
            this.ItemListBox.ScrollAlwaysVisible = true;
            this.ItemListBox.Size = new System.Drawing.Size(384, 277);
            this.ItemListBox.TabIndex = 0;
            this.ItemListBox.SelectedIndexChanged += new System.EventHandler(this.ItemListBox_SelectedIndexChanged);
            this.ItemListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ItemListBox_MouseDown);
            // 
            // AddBtn
            // 
            this.AddBtn.ImageIndex = 0;
            this.AddBtn.ImageList = this.BtnImageList;
            this.AddBtn.Location = new System.Drawing.Point(272, 8);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(23, 23);
            this.AddBtn.TabIndex = 1;
            this.BtnToolTip.SetToolTip(this.AddBtn, "Add library to library list");
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // BtnImageList
            // 
            this.BtnImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.BtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BtnImageList.ImageStream")));
            this.BtnImageList.TransparentColor = System.Drawing.Color.Silver;
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.ImageIndex = 1;
            this.RemoveBtn.ImageList = this.BtnImageList;
            this.RemoveBtn.Location = new System.Drawing.Point(304, 8);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(23, 23);
            this.RemoveBtn.TabIndex = 2;
            this.BtnToolTip.SetToolTip(this.RemoveBtn, "Remove selected library from library list");
            this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
            // 
            // UpBtn
            // 
            this.UpBtn.ImageIndex = 2;
            this.UpBtn.ImageList = this.BtnImageList;
            this.UpBtn.Location = new System.Drawing.Point(336, 8);
            this.UpBtn.Name = "UpBtn";
            this.UpBtn.Size = new System.Drawing.Size(23, 23);
            this.UpBtn.TabIndex = 3;
            this.BtnToolTip.SetToolTip(this.UpBtn, "Move the selected library up");
            this.UpBtn.Click += new System.EventHandler(this.UpBtn_Click);
            // 
            // DownBtn
            // 
            this.DownBtn.ImageIndex = 3;
            this.DownBtn.ImageList = this.BtnImageList;
            this.DownBtn.Location = new System.Drawing.Point(368, 8);
            this.DownBtn.Name = "DownBtn";
            this.DownBtn.Size = new System.Drawing.Size(23, 23);
            this.DownBtn.TabIndex = 4;
            this.BtnToolTip.SetToolTip(this.DownBtn, "Move the selected library down");
            this.DownBtn.Click += new System.EventHandler(this.DownBtn_Click);
            // 
            // BrowserBtn
            // 
            this.BrowserBtn.Location = new System.Drawing.Point(208, 152);
            this.BrowserBtn.Name = "BrowserBtn";
            this.BrowserBtn.Size = new System.Drawing.Size(32, 20);
            this.BrowserBtn.TabIndex = 6;
            this.BrowserBtn.Text = "...";
            this.BtnToolTip.SetToolTip(this.BrowserBtn, "Browse libraries");
            this.BrowserBtn.Visible = false;
            this.BrowserBtn.Click += new System.EventHandler(this.BrowserBtn_Click);
            // 
            // FileSelectDlg
            // 
            this.FileSelectDlg.Filter = "PB Libraries (*.pul)|*.pul|PB Dynamic Libraries (*.pbd)|*.pbd";
            // 
            // ItemTextBox
            // 
            this.ItemTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ItemTextBox.Location = new System.Drawing.Point(40, 152);
            this.ItemTextBox.Name = "ItemTextBox";
            this.ItemTextBox.Size = new System.Drawing.Size(136, 20);
            this.ItemTextBox.TabIndex = 5;
            this.ItemTextBox.Text = "";
            this.ItemTextBox.Visible = false;
            this.ItemTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ItemTextBox_KeyDown);
            // 
            // LibraryListControl
            // 
            this.Controls.Add(this.BrowserBtn);
            this.Controls.Add(this.ItemTextBox);
            this.Controls.Add(this.DownBtn);
            this.Controls.Add(this.UpBtn);
            this.Controls.Add(this.RemoveBtn);
            this.Controls.Add(this.AddBtn);
            this.Controls.Add(this.ItemListBox);
            this.Name = "LibraryListControl";
            this.Size = new System.Drawing.Size(408, 328);
            this.Load += new System.EventHandler(this.LibraryListControl_Resize);
            this.Resize += new System.EventHandler(this.LibraryListControl_Resize);
            this.ResumeLayout(false);

        }
        #endregion

		#region Properties
		/// <summary>
		/// Getter copies every row except the last one: rows ["a", "b", ""] give ["a", "b"]. Setter
		/// replaces all rows and appends the blank placeholder; a null value leaves only the
		/// placeholder.
		/// </summary>
		public String[] ItemList
		{
			get
			{
				if (ItemListBox.Items.Count > 1)
				{
					String[] retArray = new String[ItemListBox.Items.Count - 1];
					for(int i =0; i < ItemListBox.Items.Count - 1; i++)
					{
						String item = (String) ItemListBox.Items[i];
						retArray[i] = String.Copy(item);
					}
					return retArray;
				}
				else
					return new String[0];
			}
			set
			{				
				String theEmpty = "";
				ItemListBox.Items.Clear();
				if (value != null)
				{
					foreach(String item in value)
						ItemListBox.Items.Add(item);
				}
				ItemListBox.Items.Add(theEmpty);
			}
		}

		public String FileFilter
		{
			get
			{
				return FileSelectDlg.Filter;
			}
			set
			{
				FileSelectDlg.Filter = value;
			}
		}

		public String FileSelectDlgTitle
		{
			get
			{
				return FileSelectDlg.Title;
			}
			set
			{
				FileSelectDlg.Title = value;
			}
		}
		#endregion
	
		#region Public Methods
		/// <summary>
		/// Commits a pending inline edit so that ItemList reflects it; does nothing when no editor
		/// is open.
		/// </summary>
		public void AcceptText()
		{
			if(m_bEditBrowserVisible)
				ShowEditBrowserControl(false);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Requires a selected row when bShow is true. The item rectangle is converted from
		/// list-box coordinates to this control's coordinates, because the text box and button are
		/// children of this control. With a 380-pixel list client width, the 32-pixel button goes
		/// at x + 348 and the text box is 348 wide.
		/// </summary>
		private void ShowEditBrowserControl(bool bShow)
		{
			if (bShow)
			{
				Rectangle rectCurItem = ItemListBox.GetItemRectangle(ItemListBox.SelectedIndex);
				Point pt = ItemListBox.PointToScreen(rectCurItem.Location);
				pt = this.PointToClient(pt);

				// Reset the browser button width and height
				if (BrowserBtn.Width != 32)
					BrowserBtn.Width = 32;
				if (BrowserBtn.Height != 20)
					BrowserBtn.Height = 20;
				// BrowserBtn sits at the right end of ItemListBox
				BrowserBtn.Location = new Point(pt.X + ItemListBox.ClientSize.Width - BrowserBtn.Width, pt.Y);
				// ItemTextBox sits over the current item
				ItemTextBox.Location = new Point(pt.X, pt.Y);
				// Reset the text box height
				if (ItemTextBox.Height != 20)
					ItemTextBox.Height = 20;
				if (ItemTextBox.Width != ItemListBox.ClientSize.Width - BrowserBtn.Width)
					ItemTextBox.Width = ItemListBox.ClientSize.Width - BrowserBtn.Width;
				ItemTextBox.Text = ItemListBox.SelectedItem.ToString();
				ItemTextBox.Visible = true;
				BrowserBtn.Visible = true;
				m_bEditBrowserVisible = true;
				// Remembering the row lets the commit write to the row where editing began, even
				// if the selection has changed since.
				m_iCurEditItem = ItemListBox.SelectedIndex;
				ItemTextBox.Focus();
			}
			else
			{
				String strText = ItemTextBox.Text;
				ItemTextBox.Visible = false;
				BrowserBtn.Visible = false;
				// Add a new line only if the blank line is the current item (last line) in the list box.
				if (m_iCurEditItem == ItemListBox.Items.Count - 1)
				{
					String temString = "";
					if (!strText.Equals(temString))
						ItemListBox.Items.Add(temString);				
				}
				ItemListBox.Items[m_iCurEditItem] = strText;
				m_bEditBrowserVisible = false;
				m_iCurEditItem = -1;
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Also runs on Load. Buttons line up right to left with 1-pixel gaps and a 2-pixel margin,
		/// and the list fills the rest. With width 408 and 23-pixel buttons: Down at 383, Up 359,
		/// Remove 335, Add 311; the list sits at y 27 and is 404 by 299 for a height of 328.
		/// </summary>
		private void LibraryListControl_Resize(object sender, System.EventArgs e)
		{
			DownBtn.Location = new Point(this.Size.Width - 2 - DownBtn.Size.Width, 2); // last button: Down
			UpBtn.Location = new Point(DownBtn.Location.X - 1 - UpBtn.Size.Width, 2);
			RemoveBtn.Location = new Point(UpBtn.Location.X - 1 - RemoveBtn.Size.Width, 2);
			AddBtn.Location = new Point(RemoveBtn.Location.X - 1 - AddBtn.Size.Width, 2);
			
			ItemListBox.Location = new Point(2, DownBtn.Location.Y + DownBtn.Size.Height + 2);
			ItemListBox.Size = new System.Drawing.Size(this.Size.Width - 4, this.Size.Height - ItemListBox.Location.Y - 2);
		}

		/// <summary>
		/// Any open edit is committed first, since that may append a row. A selected real row gets
		/// a blank row inserted at its index, which is then edited; the placeholder is edited in
		/// place; with no selection, the placeholder is selected and edited.
		/// </summary>
		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			String empty = "";
			if (m_bEditBrowserVisible)
				ShowEditBrowserControl(false);
			int iCurrentItem = ItemListBox.SelectedIndex;
			if ( iCurrentItem != -1 ) // There is a selected item
			{
				if (iCurrentItem != ItemListBox.Items.Count - 1)
				{
					ItemListBox.Items.Insert(ItemListBox.SelectedIndex, empty);
					ItemListBox.SelectedIndex = iCurrentItem; // Don't move the selected item down
				}
			}
			else	// No item is selected
			{
				iCurrentItem = ItemListBox.Items.Count - 1;
				ItemListBox.SelectedIndex = iCurrentItem;
			}
			
			ShowEditBrowserControl(true);
		}

		private void RemoveBtn_Click(object sender, System.EventArgs e)
		{
			if (m_bEditBrowserVisible)
				ShowEditBrowserControl(false);
			int iCurrentItem = ItemListBox.SelectedIndex;
			// The placeholder row cannot be removed. After a removal the same index is selected,
			// which now holds the following row.
			if (iCurrentItem != -1 && iCurrentItem != ItemListBox.Items.Count - 1)
			{
				ItemListBox.Items.RemoveAt(ItemListBox.SelectedIndex);
				ItemListBox.SelectedIndex = iCurrentItem; // Don't move the selected item down
			}
		}

		private void UpBtn_Click(object sender, System.EventArgs e)
		{
			if (m_bEditBrowserVisible)
				ShowEditBrowserControl(false);
			int iCurrentItem = ItemListBox.SelectedIndex;
			// Swaps the selected row with the one above it and moves the selection along; row 0
			// and the placeholder stay put.
			if( iCurrentItem != -1 && iCurrentItem > 0)
			{
				if (iCurrentItem == ItemListBox.Items.Count - 1)
					return;
				Object currentItemString = ItemListBox.Items[iCurrentItem - 1];
				Object previousItemString = ItemListBox.Items[iCurrentItem];
				ItemListBox.Items[iCurrentItem - 1] = previousItemString;
				ItemListBox.Items[iCurrentItem] = currentItemString;
				ItemListBox.SelectedIndex = iCurrentItem - 1;
			}
		}

		private void DownBtn_Click(object sender, System.EventArgs e)
		{
			if (m_bEditBrowserVisible)
				ShowEditBrowserControl(false);
			int iCurrentItem = ItemListBox.SelectedIndex;
			// Can't move down a blank line, and it also cannot move the second to last line to the last line.
			if(iCurrentItem != -1 && iCurrentItem != ItemListBox.Items.Count - 1)
			{
				// Example: with rows a, b, c and the placeholder (count 4), index 2 is the last
				// real row and cannot move down.
				if (iCurrentItem == ItemListBox.Items.Count - 2)
					return;
				Object currentItemString = ItemListBox.Items[iCurrentItem + 1];
				Object previousItemString = ItemListBox.Items[iCurrentItem];
				ItemListBox.Items[iCurrentItem + 1] = previousItemString;
				ItemListBox.Items[iCurrentItem] = currentItemString;
				ItemListBox.SelectedIndex = iCurrentItem + 1;
			}
		}

		private void ItemTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Escape accepts the edited text just like Return.
			if(e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
				ShowEditBrowserControl(false);
		}

		/// <summary>
		/// A left click while editing only commits the edit. Otherwise the editor opens when the
		/// clicked row is the selected row and equals the index recorded by SelectedIndexChanged. A
		/// click on empty space yields -1, which the -1 check stops.
		/// </summary>
		private void ItemListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (m_bEditBrowserVisible)
				{
					ShowEditBrowserControl(false);
					return;
				}

				int itemIndex = ItemListBox.IndexFromPoint(e.X, e.Y);
				if (itemIndex != ItemListBox.SelectedIndex)
					return;

				if (m_iLastSelectedItemBeforeMouseDown != -1 && m_iLastSelectedItemBeforeMouseDown == ItemListBox.SelectedIndex)
				{
					ShowEditBrowserControl(true);
				}
			}
		}

		private void ItemListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_iLastSelectedItemBeforeMouseDown = ItemListBox.SelectedIndex;
		}

		/// <summary>
		/// Only replaces the text box contents; the row itself changes when the edit is committed.
		/// </summary>
		private void BrowserBtn_Click(object sender, System.EventArgs e)
		{
			if (FileSelectDlg.ShowDialog() == DialogResult.OK)
			{
				ItemTextBox.Text= FileSelectDlg.FileName;
			}
		}
		#endregion

		#region Private Variables
		private bool m_bEditBrowserVisible;
		/// <summary>
		/// Index of the row being edited, or -1 while no editor is open.
		/// </summary>
		private int m_iCurEditItem;
		private int m_iLastSelectedItemBeforeMouseDown;
		#endregion
	}
}
