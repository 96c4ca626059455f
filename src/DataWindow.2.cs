/*
 * Wraps DataWindow engine services for .NET callers: converting between pixels and units, listing
 * the objects stored in a library, reading and writing print settings, and a dialog that copies
 * deployment files. Listing calls Services.GetDWObjectEntriesInLibrary, which returns one text
 * block that ParseDataWindowObjectEntries splits into read-only DataWindowObjectEntry records.
 * PrintProperties keeps a DataWindow handle and a SemanticFunctions object; each property reads
 * through Describe on a "DATAWINDOW.PRINT." key and writes through Modify with "key=value" text.
 * DeploymentForm2 shows item paths as checked entries and copies the checked files into a chosen
 * folder.
 */
#pragma warning disable 1591

#region Using
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Globalization;
using DataWindowInterop;
#endregion




namespace Sybase.DataWindow
{
	#region Utility
	/// <summary>
	/// Stateless static helpers; the public constructor exists only so the class can be created,
	/// and the instance holds nothing.
	/// </summary>
	public class Utility
	{
		#region Constuctor
		public Utility()
		{
		}
		#endregion

		#region Public static
		public static int PixelsToUnits(int PixelValue, Axis Axis)
		{
			// The Axis enum is passed as its integer value, so the enum's numbers must match what
			// Services expects for each axis.
			return Services.PixelsToUnits(PixelValue,(int)Axis);
		}
		
		public static int UnitsToPixels(int UnitValue, Axis Axis)
		{
			return Services.UnitsToPixels(UnitValue,(int)Axis);
		}
		
		/// <summary>
		/// Error codes from Services decide the outcome: zero or more means success, -2 triggers
		/// one retry with the bare file name, and any other negative code returns an empty array
		/// without throwing. A null or empty entry string also gives an empty array.
		/// </summary>
		public static DataWindowObjectEntry[] GetDataWindowObjectEntries(string library)
		{
			if(library == null)
			{
				throw new ArgumentNullException("library");
			}
			
			int Error = 0;
			string Entries;
			DataWindowObjectEntry[] DWObjects = new DataWindowObjectEntry[0];
			Services SF = new Services();
			Entries	= SF.GetDWObjectEntriesInLibrary(library, ref Error);
			
			if (Error >= 0)
			{
				if (Entries != null && Entries != string.Empty)
				{
					DWObjects = ParseDataWindowObjectEntries(Entries, library);
				}
			}
			else if (Error == -2)
			{
				//Try getting just the file name
				Error=0;
				// For example "C:\libs\app.pbl" becomes "app.pbl"; entries found on this retry
				// record the short name as their Library.
				library = System.IO.Path.GetFileName(library);
				Entries	= SF.GetDWObjectEntriesInLibrary(library, ref Error);
				if (Error >= 0)
				{
					if (Entries != null && Entries != string.Empty)
					{
						DWObjects = ParseDataWindowObjectEntries(Entries, library);
					}
				}
				else
				{
					// Thrown only when the retry with the bare file name also reports a negative
					// error.
					throw new System.IO.FileNotFoundException("Failed to open the specified libary.", library);
				}
				
			}
			
			return DWObjects;
		}	
		#endregion
		
		#region internal static
		
		/// <summary>
		/// Turns the engine's text into entries: records are separated by CRLF and fields within a
		/// record by tabs, in the order name, modify time, comments. Each record must have at least
		/// three fields, or map[1] or map[2] throws IndexOutOfRangeException; extra fields are
		/// ignored.
		/// </summary>
		internal static DataWindowObjectEntry[] ParseDataWindowObjectEntries(string entriesString, string library)
		{
			ArrayList Entries=new ArrayList();
			int sindex = 0;
			int eindex;
			string ss;
			while(sindex < entriesString.Length)
			{
				// Walks the string record by record; for "a\r\nb" the first pass takes "a" and
				// moves sindex past the two-character separator to 3, and the second pass finds no
				// CRLF and takes the rest, "b". A trailing CRLF ends the loop without adding an
				// empty record, because sindex then equals Length.
				eindex = entriesString.IndexOf("\r\n", sindex);
				if(eindex >= 0)
				{
					ss = entriesString.Substring(sindex,eindex-sindex);
					Entries.Add(ss);
					sindex = eindex + 2;
				}
				else
				{
					ss = entriesString.Substring(sindex);
					Entries.Add(ss);
					sindex = entriesString.Length;
				}
			}
			
			// A fixed format object makes the date parse use month/day/year with 24-hour time
			// instead of the current culture's patterns; text that fits neither makes
			// DateTime.Parse throw FormatException.
			DateTimeFormatInfo MyDateTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();
			MyDateTimeFormatInfo.ShortDatePattern = "MM/dd/yyyy";
			MyDateTimeFormatInfo.LongTimePattern = "HH:mm:ss";
			DataWindowObjectEntry[] DWObjects = new DataWindowObjectEntry[Entries.Count];

			for (int i = 0; i < Entries.Count; i++)
			{
				string tempString = (string) Entries[i];
				DataWindowObjectEntry DWO;
				string[] map = tempString.Split('\t');

				DateTime dateTime = DateTime.Parse(map[1],MyDateTimeFormatInfo);
				DWO = new DataWindowObjectEntry(map[0], library, dateTime, map[2]);
				DWObjects[i] = DWO;
			}
			return DWObjects;
		}
		
		#endregion
			
	}
	#endregion
	
	#region DataWindowObjectEntry
	/// <summary>
	/// Read-only description of one library object; only the internal constructor used by the
	/// parser fills it, and the private parameterless one stops callers from building empty
	/// entries.
	/// </summary>
	public class DataWindowObjectEntry
	{
		private DateTime m_LastModifyTime;
		private string m_Name = "";
		private string m_Library = "";
		private string m_Comments = "";


		private DataWindowObjectEntry()
		{
		}
		
		internal DataWindowObjectEntry(string name, string library, DateTime lastModifyTime, string comments)
		{
			m_Name = name;
			m_Library = library;
			m_LastModifyTime = lastModifyTime;
			m_Comments = comments;
		}
		#region Public property
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		
		public string Library
		{
			get
			{
				return m_Library;
			}
		}
		
		public DateTime LastModifyTime
		{
			get
			{
				return m_LastModifyTime;
			}
		}
		
		public string Comments
		{
			get
			{
				return m_Comments;
			}
		}

		#endregion
		
	}
	#endregion
	
	public class PrintProperties
	{
		#region Constant
		/// <summary>
		/// Prefix of every print attribute key; for example Copies reads "DATAWINDOW.PRINT.COPIES".
		/// </summary>
		const string m_Name    = "DATAWINDOW.PRINT.";
		#endregion	
		
		#region Field
		
		/// <summary>
		/// Handle and semantic function set are supplied only by the internal constructor; an
		/// instance made with the public constructor has a null SF, so its properties throw
		/// NullReferenceException.
		/// </summary>
		private readonly IntPtr m_pDW;
		private readonly SemanticFunctions SF;
		#endregion	
		
		#region Constructor
		public PrintProperties()
		{
		}
		
		internal PrintProperties(IntPtr pDW, SemanticFunctions given_SF)
		{
			m_pDW	= pDW;
			SF	= given_SF;
		}
		#endregion

		#region Public Method
		/// <summary>
		/// Yes/no pattern shared by the boolean properties: the getter hands the Describe text to
		/// Shared.ParseBooleanFromYesNo, and the setter writes the literal YES or NO.
		/// </summary>
		public bool ShowButtons
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "BUTTONS");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "BUTTONS=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "BUTTONS=NO");
				}
			}
		}
		
		public bool CanUseDefaultPrinter
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "CANUSEDEFAULTPRINTER");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "CANUSEDEFAULTPRINTER=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "CANUSEDEFAULTPRINTER=NO");
				}
			}
		}
		
		public bool ClipText 
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "CLIPTEXT");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "CLIPTEXT=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "CLIPTEXT=NO");
				}
			}
		}
		
		public bool Collate
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "COLLATE");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "COLLATE=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "COLLATE=NO");
				}
			}
		}
		
		/// <summary>
		/// Read as an integer code: 1 gives true, while 2 and every other integer give false;
		/// non-numeric text makes Int32.Parse throw FormatException. The setter writes only 1 or 2.
		/// </summary>
		public bool ColorOutput
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "COLOR");
				int i = Int32.Parse(ret) ;
				if(i == 1)
				{
					return true;
				}
				else if( i == 2)
				{
					return false;
				}
				else
				{
					return false;
				}
				
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "COLOR=" + "1" );
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "COLOR=" + "2" );
				}
			}
		}
		
		/// <summary>
		/// Numeric pattern shared by the integer properties: the getter parses Describe's text with
		/// Int32.Parse, so anything other than integer text throws FormatException, and the setter
		/// appends the value's decimal text, for example "DATAWINDOW.PRINT.COLUMNS=3".
		/// </summary>
		public int NewspaperColumns
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "COLUMNS");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "COLUMNS=" + value.ToString());
			}
		}
		
		public int NewsPaperColumnsWidth
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "COLUMNS.WIDTH");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "COLUMNS.WIDTH=" + value.ToString());
			}
		}
		
		public int Copies
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "COPIES");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "COPIES=" + value.ToString());
			}
		}
		
		public int CustomPageLength
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "CUSTOMPAGE.LENGTH");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "CUSTOMPAGE.LENGTH=" + value.ToString());
			}
		}
		
		public int CustomPageWidth
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "CUSTOMPAGE.WIDTH");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "CUSTOMPAGE.WIDTH=" + value.ToString());
			}
		}
		
		/// <summary>
		/// Text pattern shared by the string properties: the setter passes the value through
		/// Shared.QuoteTheString before building the Modify text, while the getter returns
		/// Describe's text unchanged.
		/// </summary>
		public string DocumentName
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "DOCUMENTNAME");
				return ret;
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "DOCUMENTNAME=" + Shared.QuoteTheString(value));
			}
		}
		
		/// <summary>
		/// Enum pattern: the engine's integer is cast straight to the enum, so a code with no named
		/// member still casts without error; setting Vertical writes "DATAWINDOW.PRINT.DUPLEX=3".
		/// </summary>
		public PrintDuplex Duplex
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "DUPLEX");
				return (PrintDuplex)Int32.Parse(ret);
			}
			set
			{
				string sValue = ((int)value).ToString();
				SF.Modify(m_pDW,m_Name + "DUPLEX=" + sValue);
			}
		}
		
		public string FileName
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "FILENAME");
				return ret;
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "FILENAME=" + Shared.QuoteTheString(value));
			}
		}
		
		public int MarginBottom
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "MARGIN.BOTTOM");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "MARGIN.BOTTOM=" + value.ToString());
			}
		}
		
		public int MarginLeft
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "MARGIN.LEFT");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "MARGIN.LEFT=" + value.ToString());
				
			}
		}
		
		public int MarginRight
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "MARGIN.RIGHT");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "MARGIN.RIGHT=" + value.ToString());
			}
		}
		
		public int MarginTop
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "MARGIN.TOP");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "MARGIN.TOP=" + value.ToString());
			}
		}
		
		public PrintOrientation Orientation
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "ORIENTATION");
				int iret = Int32.Parse(ret);
				return (PrintOrientation)iret;
			}
			set
			{
				string sValue = ((int)value).ToString();
				SF.Modify(m_pDW,m_Name + "ORIENTATION=" + sValue);
			}
		}
		
		public string PageRange
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PAGE.RANGE");
				return ret;
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "PAGE.RANGE=" + Shared.QuoteTheString(value));
			}
		}
		
		public PrintRangeInclude RangeInclude
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PAGE.RANGEINCLUDE");
				int iret = Int32.Parse(ret);
				return (PrintRangeInclude)iret;
			}
			set
			{
				string sValue = ((int)value).ToString();
				SF.Modify(m_pDW,m_Name + "PAGE.RANGEINCLUDE=" + sValue);
			}
		}
		
		public int PaperSize
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PAPER.SIZE");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "PAPER.SIZE=" + value.ToString());
			}
		}
		
		public int PaperSource
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PAPER.SOURCE");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "PAPER.SOURCE=" + value.ToString());
			}
		}
		
		public bool Preview
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PREVIEW");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW=NO");
				}
			}
		}
		
		public bool ShowPreviewButtons
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PREVIEW.BUTTONS");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.BUTTONS=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.BUTTONS=NO");
				}
			}
		}
		
		public bool ShowPreviewOutline
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PREVIEW.OUTLINE");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.OUTLINE=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.OUTLINE=NO");
				}
			}
		}
		
		public bool ShowPreviewRulers
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PREVIEW.RULERS");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.RULERS=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "PREVIEW.RULERS=NO");
				}
			}
		}
		
		public int PreviewZoom
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PREVIEW.ZOOM");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "PREVIEW.ZOOM=" + value.ToString());
			}
		}
		
		public string PrinterName
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PRINTERNAME");
				return ret;
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "PRINTERNAME=" + Shared.QuoteTheString(value));
			}
		}
		
		public bool Prompt
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "PROMPT");
				return Shared.ParseBooleanFromYesNo(ret);
			}
			set
			{
				if(value)
				{
					SF.Modify(m_pDW,m_Name + "PROMPT=YES");
				}
				else
				{
					SF.Modify(m_pDW,m_Name + "PROMPT=NO");
				}
			}
		}
		
		public PrintQuality Quality
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "QUALITY");
				int iret = Int32.Parse(ret);
				return (PrintQuality)iret;
			}
			set
			{
				string sValue = ((int)value).ToString();
				SF.Modify(m_pDW,m_Name + "QUALITY=" + sValue);
			}
		}
		
		public int Scale
		{
			get
			{
				string ret = SF.Describe(m_pDW,m_Name + "SCALE");
				return Int32.Parse(ret);
			}
			set
			{
				SF.Modify(m_pDW,m_Name + "SCALE=" + value.ToString());
			}
		}
		#endregion
		
		#region Enums
		/// <summary>
		/// The numbers of these enums are the codes written to and read from the engine, so they
		/// must not be renumbered.
		/// </summary>
		public enum PrintOrientation : int
		{
			Default		= 0,
			Landscape	= 1,
			Portrait	= 2
		};

		public enum PrintQuality : int
		{
			Default	= 0,
			High	= 1,
			Medium	= 2,
			Low	= 3,
			/// <summary>
			/// Numbering skips 4; Draft is written as 5.
			/// </summary>
			Draft	= 5
		};

		public enum PrintRangeInclude : int
		{
			All		= 0,
			Even	= 1,
			Odd		= 2
		};

		public enum PrintDuplex : int
		{
			/// <summary>
			/// Numbering starts at 1, so the default value 0 of this enum has no named member.
			/// </summary>
			Simplex		= 1,
			Horizontal	= 2,
			Vertical	= 3
		};
        #endregion

    }


	/// <summary>
	/// Modal dialog that lists deployment item paths as checkboxes and copies the checked files to
	/// a target folder.
	/// </summary>
	internal class DeploymentForm2: System.Windows.Forms.Form
	{
		#region Global Variables Declaration
		private System.ComponentModel.Container components = null;
		private System.Collections.ArrayList ItemList;
		private System.Windows.Forms.CheckedListBox checkedFileListBox;
		private System.Windows.Forms.TextBox CopyToText;
		private DataWindowControl m_DataWindowControl;
		private System.Windows.Forms.Button FolderBrowseButton;
		private System.Windows.Forms.FolderBrowserDialog FBDialog;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnHelp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		#endregion
		
		#region Constructor

		/// <summary>
		/// Leaves ItemList null, so the Load handler, which reads ItemList.Count, throws
		/// NullReferenceException if this form is shown.
		/// </summary>
		public DeploymentForm2()
		{
			InitializeComponent();		
			
		}
		public DeploymentForm2(System.Collections.ArrayList InItemList, DataWindowControl DW)
		{
			InitializeComponent();
			ItemList = InItemList;
			m_DataWindowControl = DW;
		}
		#endregion
		
		#region Methods
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Only Cancel has a DialogResult, so it closes a modal dialog by itself; OK relies on
		/// OKBtn_Click calling Close.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkedFileListBox = new System.Windows.Forms.CheckedListBox();
			this.CopyToText = new System.Windows.Forms.TextBox();
			this.FBDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.FolderBrowseButton = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnHelp = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkedFileListBox
			// 
			this.checkedFileListBox.Location = new System.Drawing.Point(8, 40);
			this.checkedFileListBox.Name = "checkedFileListBox";
			this.checkedFileListBox.Size = new System.Drawing.Size(352, 199);
			this.checkedFileListBox.TabIndex = 0;
			// 
			// CopyToText
			// 
			this.CopyToText.Location = new System.Drawing.Point(16, 280);
			this.CopyToText.Name = "CopyToText";
			this.CopyToText.Size = new System.Drawing.Size(304, 20);
			this.CopyToText.TabIndex = 1;
			this.CopyToText.Text = "";
			// 
			// FBDialog
			// 
			this.FBDialog.Description = "Select a folder to receive the deployment files.";
			this.FBDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			this.FBDialog.ShowNewFolderButton = false;
			// 
			// FolderBrowseButton
			// 
			this.FolderBrowseButton.Location = new System.Drawing.Point(320, 280);
			this.FolderBrowseButton.Name = "FolderBrowseButton";
			this.FolderBrowseButton.Size = new System.Drawing.Size(40, 20);
			this.FolderBrowseButton.TabIndex = 2;
			this.FolderBrowseButton.Text = "...";
			this.FolderBrowseButton.Click += new System.EventHandler(this.FolderBrowse);
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(392, 48);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(392, 104);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 4;
			this.BtnCancel.Text = "Cancel";
			// 
			// BtnHelp
			// 
			this.BtnHelp.Location = new System.Drawing.Point(392, 160);
			this.BtnHelp.Name = "BtnHelp";
			this.BtnHelp.TabIndex = 5;
			this.BtnHelp.Text = "Help";
			this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "Checked files will be copied to the target directory";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 248);
			this.label2.Name = "label2";
			this.label2.TabIndex = 7;
			this.label2.Text = "Target directory";
			// 
			// DeploymentForm2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 325);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.BtnHelp);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.FolderBrowseButton);
			this.Controls.Add(this.CopyToText);
			this.Controls.Add(this.checkedFileListBox);
			this.Name = "DeploymentForm2";
			this.Text = "Copy for Deployment";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DeploymentFormClosing);
			this.Load += new System.EventHandler(this.DeploymentForm2_Load);
			this.ResumeLayout(false);
		}
		#endregion
		
		#region Events
		
		/// <summary>
		/// Adds the path of each non-null item with a non-empty path, checked by default;
		/// CheckOnClick lets one click toggle a box. Each list entry must cast to DeploymentItem,
		/// or the cast throws InvalidCastException.
		/// </summary>
		private void DeploymentForm2_Load(object sender, System.EventArgs e)
		{
			checkedFileListBox.CheckOnClick = true;
			for (int i = 0; i<ItemList.Count ; i++)
				{
					DeploymentItem ThisItem = (DeploymentItem)ItemList[i];
					if (ThisItem != null && ThisItem.ItemFullPath!=null && ThisItem.ItemFullPath !=String.Empty)
						checkedFileListBox.Items.Add(ThisItem.ItemFullPath, true);				
				}

		}

		private void FolderBrowse(object sender, System.EventArgs e)
		{
			if(FBDialog.ShowDialog() == DialogResult.OK)
			{
				CopyToText.Text = FBDialog.SelectedPath;
			}

		}

		/// <summary>
		/// Hooked to Closing but empty, so closing is never cancelled.
		/// </summary>
		private void DeploymentFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		/// <summary>
		/// Copies each checked path to the target folder under the same file name, overwriting any
		/// existing file. For example "C:\build\app.pbd" with target "D:\deploy" goes to
		/// "D:\deploy\app.pbd". A failing file shows its error and the loop moves on, and the form
		/// closes after every file has been tried, whether or not some failed.
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			//Check that there is a path in the CopyToText box, otherwise show a messagebox to 
			//ask the user to select a folder.
			if (CopyToText.Text==null || CopyToText.Text == String.Empty)
			{
				// Stops here with the form still open, so the user can choose a folder and press
				// OK again.
				MessageBox.Show("Please select a target folder.","File Copy");
				return;
			}
					
			// The checked paths are gathered into a separate list first, and the copy loop then
			// works from that list.
			System.Collections.ArrayList CheckedFileArray = new System.Collections.ArrayList();
			
			for (int i = 0 ; i < checkedFileListBox.CheckedItems.Count ; i++)
			{
				CheckedFileArray.Add(checkedFileListBox.CheckedItems[i]);
			}
			
			string DestPath = CopyToText.Text.ToString() + @"\";
			
			for (int i  = 0 ; i < CheckedFileArray.Count; i++)
			{
				try
				{
					string oldCopyFile = CheckedFileArray[i].ToString();//oldCopy File is the path of the file inluding the file name.
					string oldCopyFileName = System.IO.Path.GetFileName(oldCopyFile); //Get just the File name
					// Copy the file and overwrite if exists
					System.IO.File.Copy(oldCopyFile, DestPath + oldCopyFileName, true);
				}
				
				catch (Exception exc)
				{
					// The error box names no file; only the exception message tells the user which
					// copy failed.
					MessageBox.Show(exc.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
		
			this.Close();
		}
		private void BtnHelp_Click(object sender, System.EventArgs e)
		{
			// The help file is named without a folder, so it is looked up by that name alone.
			Help.ShowHelp(this, @"dwnet20.chm", "CopyForDeployment.htm");
		}
		#endregion
		
		#endregion
		

	}
}

#pragma warning restore 1591
