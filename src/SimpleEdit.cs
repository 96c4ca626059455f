namespace Sybase.DataWindow
{
  using System;
  using System.Windows.Forms;


  // <summary>
  // Unifies access to 'SimpleEdit' edit style.
  // </summary>
  // <overloads>
  // SimpleEdit class has one Constructor.
  // </overloads>
  public class SimpleEdit: ScrollableEdit
  {
    #region CONSTRUCTORS

    internal SimpleEdit(string given_Name, System.IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base (given_Name, given_pDW, given_SF)
    {
      // Replaces rather than appends, giving "<column>.EDIT.<attribute>".
      this.m_Name = given_Name + ".EDIT.";
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES

    // <summary>
    // Gets and sets the 'AUTOSELECT' attribute of the 'SimpleEdit' style object.
    // </summary>
    public bool AutoSelect
    {
      get
      {
        return GetBoolean("AUTOSELECT");
      }

      set
      {
        SetBoolean("AUTOSELECT=", value);
      }
    }



    // <summary>
    // Gets and sets the 'DISPLAYONLY' attribute of the 'SimpleEdit' style object.
    // </summary>
    public bool DisplayOnly
    {
      get
      {
        return GetBoolean("DISPLAYONLY");
      }
      set
      {
        SetBoolean("DISPLAYONLY=", value);
      }
    }



    // <summary>
    // Gets and sets the 'FOCUSRECTANGLE' attribute of the 'SimpleEdit' style object.
    // </summary>
    public bool FocusRectangle
    {
      get
      {
        return GetBoolean("FOCUSRECTANGLE");
      }
      set
      {
        SetBoolean("FOCUSRECTANGLE=", value);
      }
    }



    // <summary>
    // Gets and sets the 'LIMIT' attribute of the 'SimpleEdit' style object.
    // </summary>
    public Int16 TextLimit
    {
      get
      {
        // Int16.Parse throws if the LIMIT reply is "!" or out of range.
        return GetTextLimit();
      }
      set
      {
        SetTextLimit(value);
      }
    }



    // <summary>
    // Gets and sets the 'PASSWORD' attribute of the 'SimpleEdit' style object.
    // </summary>
    public bool PassWord
    {
      get
      {
        return GetBoolean("PASSWORD");
      }
      set
      {
        SetBoolean("PASSWORD=", value);
      }
    }

    #endregion PROPERTIES

  } // Sybase.DataWindow.SimpleEdit class

} // Sybase.DataWindow namespace
