/*
 * Shows a fixed dialog that edits an ordered list of library paths through a LibraryListControl.
 * The list is held as a string array that callers set through a constructor or either property, as
 * an array or as one string run through Shared.ParseLibraryList. Load copies the array into the
 * control, and Closed copies the control's list back only for an OK result, so callers read the
 * properties after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	internal class LibraryListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LibraryListLabel;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button HelpBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.OpenFileDialog LibrarySelectDlg;
		private LibraryListControl theLibraryListControl;
		private System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
        /// <summary>
        /// May be null; shared by both properties, the Load handler and the Closed handler.
        /// </summary>
        private String[] m_arrayLibraryList;

		public LibraryListForm()
		{
			// Required for Win Form Designer support
			InitializeComponent();

            m_arrayLibraryList = null;
		}


		public LibraryListForm(String InLibraryList)
		{
			// Required for Win Form Designer support
			InitializeComponent();

            m_arrayLibraryList = Shared.ParseLibraryList(InLibraryList);
        }

        public LibraryListForm(String[] InLibraryListArray)
        {
            // Required for Win Form Designer support
            InitializeComponent();

            m_arrayLibraryList = InLibraryListArray;
        }

        /// <summary>
        /// Joins the entries with ";" in order; for example {"a.pbl", "b.pbl"} gives "a.pbl;b.pbl".
        /// A null or empty array gives null, not an empty string.
        /// </summary>
        public String LibraryListString
        {
            get
            {
                String strLibraryList = null;
                if ((m_arrayLibraryList != null) && (m_arrayLibraryList.Length > 0))
                {
                    bool bFirstTime = true;
                    foreach (String strLib in m_arrayLibraryList)
                    {
                        if (bFirstTime)
                        {
                            strLibraryList = String.Copy(strLib);
                            bFirstTime = false;
                        }
                        else
                        {
                            strLibraryList = strLibraryList + ";" + strLib;
                        }
                    }

                }
                return strLibraryList;
            }

            set
            {
                m_arrayLibraryList = Shared.ParseLibraryList(value);
            }
        }

        /// <summary>
        /// Returns and stores the array reference itself, so later changes to it by the caller are
        /// seen by the form.
        /// </summary>
        public String[] LibraryListArray
        { 
            get
            {
                return m_arrayLibraryList;
            }
            set
            {
                m_arrayLibraryList = value;
            }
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
			LibraryListLabel=new System.Windows.Forms.Label();
			OkBtn=new System.Windows.Forms.Button();
			CancelBtn=new System.Windows.Forms.Button();
			HelpBtn=new System.Windows.Forms.Button();
			LibrarySelectDlg=new System.Windows.Forms.OpenFileDialog();
			theLibraryListControl=new LibraryListControl();
			DescriptionLabel=new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LibraryListLabel
			// 
			LibraryListLabel.Location=new System.Drawing.Point(8, 8);
			LibraryListLabel.Name="LibraryListLabel";
			LibraryListLabel.Size=new System.Drawing.Size(368, 23);
			LibraryListLabel.TabIndex=0;
			LibraryListLabel.Text="Library List:";
			// 
			// OkBtn
			// 
			OkBtn.DialogResult=System.Windows.Forms.DialogResult.OK;
			OkBtn.Location=new System.Drawing.Point(384, 8);
			OkBtn.Name="OkBtn";
			OkBtn.Size=new System.Drawing.Size(75, 23);
			OkBtn.TabIndex=2;
			OkBtn.Text="OK";
			// 
			// CancelBtn
			// 
			CancelBtn.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			CancelBtn.Location=new System.Drawing.Point(384, 40);
			CancelBtn.Name="CancelBtn";
			CancelBtn.Size=new System.Drawing.Size(75, 23);
			CancelBtn.TabIndex=3;
			CancelBtn.Text="Cancel";
			// 
			// HelpBtn
			// 
			HelpBtn.Location=new System.Drawing.Point(384, 72);
			HelpBtn.Name="HelpBtn";
			HelpBtn.Size=new System.Drawing.Size(75, 23);
			HelpBtn.TabIndex=5;
			HelpBtn.Text="Help";
			HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// LibrarySelectDlg
			// 
			LibrarySelectDlg.Filter="PB Libraries (*.pul)|*.pul|PB Dynamic Libraries (*.pbd)|*.pbd";
			LibrarySelectDlg.RestoreDirectory=true;
			LibrarySelectDlg.Title="Select Library";
			// 
			// theLibraryListControl
			// 
			theLibraryListControl.FileFilter="PB Libraries (*.pbl)|*.pbl|PB Dynamic Libraries (*.pbd)|*.pbd";
			theLibraryListControl.FileSelectDlgTitle="Select library";
			theLibraryListControl.ItemList=new string[0];
			theLibraryListControl.Location=new System.Drawing.Point(8, 24);
			theLibraryListControl.Name="theLibraryListControl";
			theLibraryListControl.Size=new System.Drawing.Size(368, 256);
			theLibraryListControl.TabIndex=6;
			// 
			// DescriptionLabel
			// 
			DescriptionLabel.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
			DescriptionLabel.ForeColor=System.Drawing.SystemColors.Control;
			DescriptionLabel.Location=new System.Drawing.Point(8, 288);
			DescriptionLabel.Name="DescriptionLabel";
			DescriptionLabel.Size=new System.Drawing.Size(448, 64);
			DescriptionLabel.TabIndex=0;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 296);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Library List";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 312);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(424, 32);
			this.label2.TabIndex = 8;
			this.label2.Text = "Libraries searched for the DataWindow object when loading the DataWindow object. The search is based on the order of the libraries in this list.";
			// 
			// LibraryListForm
			// 
			this.AcceptButton = this.OkBtn;
			this.AutoScaleMode= System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(464, 368);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.DescriptionLabel);
			this.Controls.Add(this.theLibraryListControl);
			this.Controls.Add(this.HelpBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.LibraryListLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LibraryListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Specify Library List";
			this.Closed += new System.EventHandler(this.LibraryListForm_Closed);
			this.Leave += new System.EventHandler(this.LibraryListForm_Leave);
			this.Load += new System.EventHandler(this.LibraryListForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void LibraryListForm_Load(System.Object i_theForm, System.EventArgs i_theEventArgs)
		{
            // Runs when the form loads, so a list set after construction but before showing still
            // reaches the control.
            theLibraryListControl.ItemList = m_arrayLibraryList;
		}

		private void LibraryListForm_Closed(System.Object i_theForm, System.EventArgs i_theEventArgs)
		{
			// AcceptText is called before ItemList is read, here and on Leave.
			theLibraryListControl.AcceptText();
            // Closed fires for OK and Cancel alike; only OK takes the control's list, so Cancel
            // keeps the list the form was given.
            if (this.DialogResult == DialogResult.OK)
                m_arrayLibraryList = theLibraryListControl.ItemList;
		}

		private void LibraryListForm_Leave(System.Object i_theForm, System.EventArgs i_theEventArgs)
		{
			theLibraryListControl.AcceptText();
		}

        private void HelpBtn_Click(System.Object i_theButton, System.EventArgs i_theEventArgs)
		{
			// Opens the SelectLibrary.htm topic of the dwnet20.chm help file, with this form as
			// parent.
			Help.ShowHelp(this, "dwnet20.chm", "SelectLibrary.htm" );
		}
	}
}
