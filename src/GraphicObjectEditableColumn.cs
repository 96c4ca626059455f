/*
 * Wraps a DataWindow column that takes input. It exposes the column number, edit style, initial
 * value, protect flag, tab order and code-table entries. Each value is read or written on m_pDW
 * through SF, either with Describe and Modify property strings or with dedicated column calls.
 * Every accessor and code-table method except ToString calls VerifyParentDataWindow before doing
 * anything else. The edit style object is built on first use and then cached. Failure codes from
 * SF become exceptions: -4 means the column has no code table and -15 means the index is out of
 * range.
 */
using System;
using System.Text;
using DataWindowInterop;
using Sybase.PowerBuilder.Db;

namespace Sybase.DataWindow 
{
  public class GraphicObjectEditableColumn : GraphicObjectSimpleColumn 
  { 
	
    protected short m_ColumnNumber;
    /// <summary>
    /// Holds the cached edit style. It is null until EditStyle first finds a recognized style, so a
    /// column with an unrecognized style queries Describe again on every read.
    /// </summary>
    protected EditStyleBase m_EditStyle;
	
    /// <summary>
    /// Only the column number is stored here; the edit style is left null so EditStyle builds it on
    /// first access.
    /// </summary>
    internal GraphicObjectEditableColumn (IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name, short ColumnNumber) : base(IDW, SF, Name) 
    {
      m_ColumnNumber = ColumnNumber;
      m_EditStyle = null;
    }

    
    public short ColumnNumber 
    {
      get 
      {
        VerifyParentDataWindow();
        return m_ColumnNumber;
      }
    }
    	
    /// <summary>
    /// Gets edit style object for this column.
    /// </summary>
    public EditStyleBase EditStyle 
    {
      get 
      {
        VerifyParentDataWindow();
        
        // Once an edit style object exists it is returned without asking the DataWindow again, so
        // a later change to the column's style is not reflected here.
        if (m_EditStyle != null) 
        {
          return m_EditStyle;
        }

        // Concatenate Name + ".EDIT.STYLE"
        string StdEditStyle = SF.Describe(m_pDW, m_Name + ".EDIT.STYLE");
 
        // Create object of apporprite type based on value from DataWindow.
        if (StdEditStyle.ToUpper () == "EDIT") 
		{ 
          m_EditStyle = new SimpleEdit (m_Name, m_pDW, SF);
        }
        else if (StdEditStyle.ToUpper () == "EDITMASK") 
		{
          m_EditStyle = new EditMask (m_Name, m_pDW, SF);
        } 
        else if (StdEditStyle.ToUpper () == "DDLB") 
		{
          m_EditStyle = new DDLB (m_Name, m_pDW, SF);
        } 
        else if (StdEditStyle.ToUpper () == "DDDW") 
		{
          m_EditStyle = new DDDW (m_Name, m_pDW, SF);
        } 
        else if (StdEditStyle.ToUpper () == "CHECKBOX") 
		{
          m_EditStyle = new CheckBox (m_Name, m_pDW, SF);
        } 
        else if (StdEditStyle.ToUpper () == "RADIOBUTTONS") 
		{
          m_EditStyle = new RadioButton (m_Name, m_pDW, SF);
        } 
        else if (StdEditStyle.ToUpper () == "INKEDIT") 
		{
          m_EditStyle = new InkEdit (m_Name, m_pDW, SF);
        } 

        // If EditStyle (StdEditStyle) has an unrecognized value, this 
        // property returns null.
        return m_EditStyle;
      }
    }

    /// <summary>
    /// Gets or sets initial value (default value) for column.
    /// </summary>
    public string InitialValue 
    {
      get 
      {
        VerifyParentDataWindow();
        return SF.Describe(m_pDW, m_Name + ".INITIAL");
      }
      set 
      {
        VerifyParentDataWindow();
        // For a column named emp_id and the value 5, this builds emp_id.INITIAL="5" and passes it
        // to Modify.
        StringBuilder sb = new StringBuilder (m_Name);
        sb.Append (".INITIAL=");
        sb.Append ("\"");
        sb.Append (value);
        sb.Append ("\"");
        SF.Modify (m_pDW, sb.ToString ());
      }
    }
    
    public BooleanProperty Protect 
    {
      get 
      {
        VerifyParentDataWindow();
        // A new BooleanProperty carrying the column name and the "PROTECT" key is created on every
        // read.
        return new BooleanProperty (IDW, SF, m_Name, "PROTECT");
      }
    }

    /// <summary>
    /// Get or set the column's place in the computed tab order of the
    /// detail section.
    /// </summary>
    public virtual short TabOrder 
    {
      get 
      {
        // GetColumnTabOrder fills TO by reference; if it writes nothing, the getter returns the
        // starting value 0.
        short TO = 0;
        VerifyParentDataWindow();
        SF.GetColumnTabOrder(m_pDW, m_Name, ref TO);
        return TO;
      }
      set 
      {
        int rc = 0;
        VerifyParentDataWindow();
        rc = SF.SetTabOrder(m_pDW, m_Name, value);
        // Only negative codes count as failure; zero or a positive code is taken as success.
        if (rc < 0) 
        {
          throw new MethodFailureException("TabOrder", rc);
        }
      }
    }
 
    /// <summary>
    /// Gets the code table value of a column the code table equates database values with display values 
    /// for validation and display. 
    /// </summary>
    public CodeTableValue GetCodeTableValue(int ItemIndex) 
    {
      IntPtr rc = IntPtr.Zero;
      VerifyParentDataWindow();
      CodeTableValue cv = new CodeTableValue();
      // The status comes back as an IntPtr through the ref argument and is compared as an Int32.
      string x = SF.GetColumnCodeTableValue(m_pDW,m_Name,ItemIndex, ref rc);
      if (rc.ToInt32() == 0) 
      {
        // The result has the form display, tab, data. Because the split is limited to 2 parts,
        // "Sales\tS" gives DisplayValue "Sales" and DataValue "S", and any further tabs stay in
        // DataValue.
        string[] arr = x.Split (new char[] { '\t' }, 2);
        cv.DisplayValue = arr[0];
        cv.DataValue = arr[1];
        return cv;
      } 
      else if (rc.ToInt32() == -4) 
      {
        throw new System.InvalidOperationException ("This column does not have a code table.");
      } 
      else if (rc.ToInt32() == -15) 
      {
        // A code of -15 means ItemIndex lies outside the code table.
        throw new System.IndexOutOfRangeException ("ItemIndex");
      } 
      else 
      {
        throw new MethodFailureException ("GetCodeTableValue", rc.ToInt32());
      }
    }


    public void ResetCodeTable() 
    {
      VerifyParentDataWindow();
      int rc = SF.ResetColumnCodeTable (m_pDW, m_Name);
      if (rc == 0) 
      {
        return;
      } 
      else 
      {
        // A code of -4 means the column has no code table; every other nonzero code becomes a
        // MethodFailureException.
        if (rc == -4) 
        {
          throw new System.InvalidOperationException ("This column does not have a code table.");
        } 
        else 
        {
          throw new MethodFailureException ("ResetCodeTable", rc);
        }
      }
    }

    public void SetCodeTableValue(int Index, CodeTableValue Value) 
    {
      VerifyParentDataWindow();
      int rc;
      // Uses the same display, tab, data layout that GetCodeTableValue splits, so a written entry
      // reads back as the same two parts.
      StringBuilder sb = new StringBuilder ();
      sb.Append (Value.DisplayValue);
      sb.Append ('\t');
      sb.Append (Value.DataValue);
      string valueString = sb.ToString ();
      rc = SF.SetColumnCodeTableValue (m_pDW, m_Name, valueString, Index);
      if (rc == 0) 
      {
        return;
      } 
      else 
      {
        if (rc == -4) 
        {
          throw new System.InvalidOperationException ("This column does not have a code table.");
        } 
        else if (rc == -15) 
        {
          throw new System.IndexOutOfRangeException ("Index");
        } 
        else 
        {
          throw new MethodFailureException ("SetCodeTableValue", rc);
        }
      }
    }
	
    public override string ToString () 
    {
      // Appends ",ColumnNumber=n}" to the base text and reads the field directly, without calling
      // VerifyParentDataWindow.
      StringBuilder sb = new StringBuilder (base.ToString());
      sb.Append (",");
      sb.Append ("ColumnNumber=" + m_ColumnNumber.ToString());
      sb.Append ("}");
      return sb.ToString ();
    }
  }
}
