namespace Sybase.DataWindow
{
  using System;
  using System.Windows.Forms;


  // <summary>
  // Represents the base class used by all edit style objects.
  // </summary>
  // <overloads>
  // EditStyleBase class has one Constructor.
  // </overloads>
  public abstract class EditStyleBase
  {
    // <summary>
    // Holds the name prefix used to address the edit style.
    // </summary>
    protected string m_Name;

    // <summary>
    // Refers to the reference to the DataWindow control that contains the object whose attributes you are modifying.
    // </summary>
    protected readonly System.IntPtr m_pDW;

    // <summary>
    // Refers to the SemanticFunctions or PowerBuilder kernel functions that correspond to the command or query being intended. E.g. SemanticFunctions.Describe method represent the DataWindow describe.
    // </summary>
    [CLSCompliant(false)]
    protected readonly DataWindowInterop.SemanticFunctions SF;


    // <overloads>
    // EditStyleBase class has one Constructor.
    // </overloads>
    internal EditStyleBase(string given_Name, System.IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF)
    {
      // m_Name is the column name here; each subclass appends its edit-style prefix afterwards.
      m_Name = given_Name;
      m_pDW  = given_pDW;
      SF     = given_SF;
    }


    // <summary>
    // Returns the evaluation of an edit style boolean property.
    // </summary>
    protected bool GetBoolean(string property)
    {
      string val = SF.Describe(m_pDW, m_Name + property);
      // A failed Describe returns "!", which is read as false instead of being parsed.
      if (val == "!")
      {
        return false;
      }
      return Shared.ParseBooleanFromYesNo(val);
    }


    // <summary>
    // Returns the evaluation of the CASE member of an edit style class.
    // </summary>
    protected CharacterCasing GetCase()
    {
      // Matching ignores case; an unknown value falls back to Normal.
      string s = SF.Describe(m_pDW, m_Name + "CASE");

      if (s.ToUpper() == "ANY")
      {
        return CharacterCasing.Normal;
      }
      else if (s.ToUpper() == "UPPER")
      {
        return CharacterCasing.Upper;
      }
      else if (s.ToUpper() == "LOWER")
      {
        return CharacterCasing.Lower;
      }
      return CharacterCasing.Normal;
    }


    // <summary>
    // Returns the evaluation of an edit style integer property.
    // </summary>
    protected int GetInt32(string property)
    {
      // Unlike GetBoolean, a "!" reply is not caught and makes Int32.Parse throw.
      string I = SF.Describe(m_pDW, m_Name + property);
      return Int32.Parse(I);
    }


    // <summary>
    // Returns the evaluation of the LIMIT member of an edit style.
    // </summary>
    protected short GetTextLimit()
    {
      string L = SF.Describe(m_pDW, m_Name + "LIMIT");
      return Int16.Parse(L);
    }


    // <summary>
    // Sets the boolean value of the property of an edit style.
    // </summary>
    protected void SetBoolean(string property, bool v)
    {
      string val = Shared.ParseYesNoFromBoolean(v);
      // The property argument must already end in "=", e.g. "AUTOHSCROLL=".
      SF.Modify(m_pDW, m_Name + property + val);
    }


    // <summary>
    // Sets the CASE member value of an edit style class.
    // </summary>
    protected void SetCase(CharacterCasing C)
    {
      // Values other than Normal, Upper or Lower send no Modify at all.
      if (C == CharacterCasing.Normal)
      {
        SF.Modify(m_pDW, m_Name + "CASE=ANY");
      }
      else if (C == CharacterCasing.Upper)
      {
        SF.Modify(m_pDW, m_Name + "CASE=UPPER");
      }
      else if (C == CharacterCasing.Lower)
      {
        SF.Modify(m_pDW, m_Name + "CASE=LOWER");
      }
    }


    // <summary>
    // Sets the evaluation of an edit style integer property.
    // </summary>
    protected void SetInt32(string property, int I)
    {
      // As with SetBoolean, the property must include the trailing "=".
      SF.Modify(m_pDW, m_Name + property + I.ToString());
    }


    // <summary>
    // Sets the LIMIT member of an edit style.
    // </summary>
    protected void SetTextLimit(Int16 limit)
    {
      SF.Modify(m_pDW, m_Name + "LIMIT=" + limit.ToString());
    }


  } // Sybase.DataWindow.EditStyleBase class

} // Sybase.DataWindow namespace
