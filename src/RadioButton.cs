namespace Sybase.DataWindow
{
  using System;

  // <summary>
  // Unifies access to 'RadioButton' edit style.
  // </summary>
  // <overloads>
  // RadioButton class an one Constructor
  // </overloads>
  public class RadioButton: EditStyleBase
  {
    #region CONSTRUCTORS

    internal RadioButton(string given_Name, System.IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base (given_Name, given_pDW, given_SF)
    {
      // All keys become "<column>.RADIOBUTTONS.<attribute>".
      this.m_Name += ".RADIOBUTTONS.";
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES

    // <summary>
    // Gets and sets the 'COLUMNS' or Columns attribute of the 'RadioButton' object.
    // </summary>
    public Int16 Columns
    {
      get
      {
        string cols = SF.Describe(m_pDW, m_Name + "COLUMNS");
        // Int16.Parse throws when the reply is "!" or exceeds the Int16 range.
        return Int16.Parse(cols);
      }

      set
      {
        SF.Modify(m_pDW, m_Name + "COLUMNS=" + value.ToString());
      }
    }



    // <summary>
    // Gets and sets the '3D' attribute of the 'RadioButton' object.
    // </summary>
    public bool ThreeD
    {
      get
      {
        string sthreed = SF.Describe(m_pDW, m_Name + "3D");
        return Shared.ParseBooleanFromYesNo(sthreed);;
      }
      set
      {
        SF.Modify(m_pDW, m_Name + "3D=" + Shared.ParseYesNoFromBoolean(value));
      }
    }



    // <summary>
    // Gets and sets the 'LEFTTEXT' attribute of the 'RadioButton' object.
    // </summary>
    public bool LeftText
    {
      get
      {
        string sLeftText = SF.Describe(m_pDW, m_Name + "LEFTTEXT");
        return Shared.ParseBooleanFromYesNo(sLeftText);;
      }
      set
      {
        SF.Modify(m_pDW, m_Name + "LEFTTEXT=" + Shared.ParseYesNoFromBoolean(value));
      }
    }



    // <summary>
    // Gets and sets the 'SCALE' attribute of the 'RadioButton' object.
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

    #endregion PROPERTIES

  } // Sybase.DataWindow.RadioButton class

} // Sybase.DataWindow namespace
