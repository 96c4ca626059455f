using System.Windows.Forms;

namespace Sybase.DataWindow
{
	#region EditControl class
	/// <summary>
	/// This class represents the EditControl associated with the DataWindow. It defines properties
	/// and methods such as Text and Undo and is accessed through the DataWindow 
	/// GetEditControl method.
	/// </summary>
	public class EditControl
	{
		private DataWindowInterop.Services SVC;
		private nint m_hWnd;
		private nint m_pDW;
		/// <summary>
		/// True only for the instance built with no window, in which case SVC is null.
		/// </summary>
		private bool m_Empty;

		internal EditControl(nint given_hWnd, DataWindowInterop.Services given_SVC, nint given_DW)
		{
			m_hWnd = given_hWnd;
			SVC = given_SVC;
			m_pDW = given_DW;
			m_Empty = false;
		}

		/// <summary>
		/// Builds a placeholder with no edit window, so the getters return 0 or an empty string
		/// instead of touching SVC.
		/// </summary>
		internal EditControl(bool IsEmpty, nint given_DW)
		{
			m_hWnd= System.IntPtr.Zero;
			SVC = null;
			m_pDW = given_DW;
			m_Empty = true;
		}

		/// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Empty/*' />
		public bool Empty{ get{ return m_Empty; } }

		/// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/TextLength/*' />
		public int TextLength{ get{ if( m_Empty ) return 0; return SVC.GetTextLength(m_hWnd); } }

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Text/*' />
		public string  Text { get { if( m_Empty ) return string.Empty; return SVC.GetText(m_hWnd); }}

		/// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/SelectedLength/*' />
		public int SelectedLength{ get{ if( m_Empty ) return 0; return SVC.GetSelectedTextLength(m_hWnd); } }

		/// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/SelectedText/*' />
		public string  SelectedText { get { if( m_Empty ) return string.Empty; return SVC.GetSelectedText(m_hWnd); }}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/LineCount/*' />
		public int LineCount{ get{ if( m_Empty ) return 0; return SVC.GetLineCount(m_hWnd); } }

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Position/*' />
		public int Position{ get{ if( m_Empty ) return 0; return SVC.GetPosition(m_hWnd); } }

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/LineNumber/*' />
		public int LineNumber{ get{ if( m_Empty ) return 0; return SVC.GetSelectedLine(m_hWnd); } }

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/SelectedStart/*' />
		public int SelectedStart{ get{ if( m_Empty ) return 0; return SVC.GetSelectedStart(m_hWnd); } }

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/TextAtLineNumber/*' />
		public string  TextAtLineNumber { get { if( m_Empty ) return string.Empty; return SVC.GetTextLine(m_hWnd); }}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/SelectText/*' />
		public int SelectText(short Begin, short End)
		{
			// The editing methods from here down return 0 for an empty instance, which has SVC
			// set to null.
			if( m_Empty ) return 0;
			return SVC.SelectText(m_hWnd, (int)Begin, (int)End);
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Clear/*' />
		public int Clear()
		{
			if( m_Empty ) return 0;
			return SVC.ClearText(m_hWnd);
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Copy/*' />
		public int  Copy()
		{
			if( m_Empty ) return 0;
			return SVC.CopyText(m_hWnd);
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Cut/*' />
		public int Cut()
		{
			if( m_Empty ) return 0;
			return SVC.CutText(m_hWnd);
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Paste/*' />
		public int Paste()
		{
			IDataObject dataobject;

			if( m_Empty ) return 0;

			// Pulls the data from the clipboard into an IDataObject
			dataobject = Clipboard.GetDataObject();

			// Returns true if the given format is AVAILABLE (given by these types of ...)
			if(dataobject.GetDataPresent(DataFormats.Text))
			{
				// Grabs the inserted text
				string textdata = (string)dataobject.GetData(DataFormats.Text);

				// Places the text into the EditControl
				int retval = textdata.Length;
				// The value returned is the clipboard text length read above, not a count that
				// PasteText reports.
				SVC.PasteText(m_hWnd);
				return retval;
			}
			// Reached when the clipboard holds no text, and the editor is left unchanged.
			throw new System.InvalidOperationException("You may not paste non-text data from the clipboard.");
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Replace/*' />
		public int Replace(string ReplacementString)
		{
			if( m_Empty ) return 0;
			return SVC.ReplaceTextW(m_hWnd, ReplacementString);
		}

        /// <include file='VariousClasses_DOC.xml' path='EditControl_Class_DOC/Scroll/*' />
		public int Scroll(int Lines)
		{
			if( m_Empty ) return 0;
			return SVC.Scroll(m_hWnd, Lines);
		}
	}
	#endregion
}
