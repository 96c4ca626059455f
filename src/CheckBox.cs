namespace Sybase.DataWindow
{
  using System;
  using System.Text;

  using System.Windows.Forms;



  // <summary>
  // Unifies access to 'CheckBox' edit style.
  // </summary>
  // <overloads>
  // CheckBox class an one Constructor
  // </overloads>
  public class CheckBox: EditStyleBase
  {
    #region CONSTRUCTORS

    internal CheckBox(string given_Name, System.IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base (given_Name, given_pDW, given_SF)
    {
      // All keys become "<column>.CHECKBOX.<attribute>".
      this.m_Name += ".CHECKBOX.";
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES

    // <summary>
    // Gets and sets the '3D' attribute of the 'CheckBox' object.
    // </summary>
    public bool ThreeD
    {
      get
      {
        string sthreed = SF.Describe(m_pDW, m_Name + "3D");
        return Shared.ParseBooleanFromYesNo(sthreed);
      }
      set
      {
        SF.Modify(m_pDW, m_Name + "3D=" + Shared.ParseYesNoFromBoolean(value));
      }
    }



    // <summary>
    // Gets and sets the 'LEFTTEXT' attribute of the 'CheckBox' object.
    // </summary>
    public bool LeftText
    {
      get
      {
        string sLeftText = SF.Describe(m_pDW, m_Name + "LEFTTEXT");
        return Shared.ParseBooleanFromYesNo(sLeftText);
      }
      set
      {
        SF.Modify(m_pDW, m_Name + "LEFTTEXT=" + Shared.ParseYesNoFromBoolean(value));
      }
    }



    // <summary>
    // Gets and sets the 'OFFVALUE' attribute of the 'CheckBox' object.
    // </summary>
    public string OffValue
    {
      get
      {
        // The attribute key is OFF, not OFFVALUE, despite the summary.
        string off = SF.Describe(m_pDW, m_Name + "OFF");
        return off;
      }
      set
      {
        // The value is wrapped in double quotes as given; a value that itself contains a double
        // quote is not altered.
        StringBuilder id = new StringBuilder(m_Name);
        id.Append("OFF=");
        id.Append("\"");
        id.Append(value);
        id.Append("\"");
        SF.Modify(m_pDW, id.ToString());
      }
    }



    // <summary>
    // Gets and sets the 'ONVALUE' attribute of the 'CheckBox' object.
    // </summary>
    public string OnValue
    {
      get
      {
        string onv = SF.Describe(m_pDW, m_Name + "ON");
        return onv;
      }

      set
      {
        StringBuilder id = new StringBuilder(m_Name);
        id.Append("ON=");
        id.Append("\"");
        id.Append(value);
        id.Append("\"");
        SF.Modify(m_pDW, id.ToString());
      }
    }



    // <summary>
    // Gets and sets the 'OTHERVALUE' attribute of the 'CheckBox' object.
    // </summary>
    public string OtherValue
    {
      get
      {
        string other = SF.Describe(m_pDW, m_Name + "OTHER");
        return other;
      }

      set
      {
        StringBuilder id = new StringBuilder(m_Name);
        id.Append("OTHER=");
        id.Append("\"");
        id.Append(value);
        id.Append("\"");
        SF.Modify(m_pDW, id.ToString());
      }
    }



    // <summary>
    // Gets and sets the 'SCALE' attribute of the 'CheckBox' object.
    // </summary>
    public bool Scale
    {
      get
      {
        string sscale = SF.Describe(m_pDW, m_Name + "SCALE");
        return Shared.ParseBooleanFromYesNo(sscale);
      }

      set
      {
        SF.Modify(m_pDW, m_Name + "SCALE=" + Shared.ParseYesNoFromBoolean(value));
      }
    }



    // <summary>
    // Gets and sets the 'TEXT' attribute of the 'CheckBox' object.
    // </summary>
    public string Text
    {
      get
      {
        string Tvalue = SF.Describe(m_pDW, m_Name + "TEXT");
        return Tvalue;
      }

      set
      {
        StringBuilder id = new StringBuilder(m_Name);
        id.Append("TEXT=");
        id.Append("\"");
        id.Append(value);
        id.Append("\"");
        SF.Modify(m_pDW, id.ToString());
      }
    }

    #endregion PROPERTIES

  } // Sybase.DataWindow.CheckBox class

} // Sybase.DataWindow namespace
