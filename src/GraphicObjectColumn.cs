namespace Sybase.DataWindow
{
  using System;
  using System.Text;

  // <summary>
  // Abstract class representing a DataWindow column (graphic) object.
  // </summary>
  // <overloads>
  // GraphicObjectColumn class has one Constructor.
  // </overloads>
  public abstract class GraphicObjectColumn: GraphicObject
  {
    private const string border = "BORDER";



    #region CONSTRUCTORS

    /// <summary>
    /// Columns are built only through the constructor that takes SemanticFunctions, so they are
    /// never empty.
    /// </summary>
    internal GraphicObjectColumn(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name) : base(IDW, SF, Name)
    {
    }

    #endregion CONSTRUCTORS



    #region PROPERTIES


    // <summary>
    // Returns information about the Alignment property of a column graphic object.
    // </summary>
    public AlignmentProperty Alignment
    {
      get
      {
        VerifyParentDataWindow();

        return new AlignmentProperty(IDW, SF, m_Name, "ALIGNMENT");
      }
    }


    // <summary>
    // Returns information about the Border property of a column graphic object.
    // </summary>
    public BorderStyleProperty BorderStyle
    {
      get
      {
        VerifyParentDataWindow();

        return new BorderStyleProperty(IDW, SF, m_Name, border);
      }
    }


    // <summary>
    // Returns the DataWindow column datatype for a (data retrieval) column graphic object.
    // </summary>
    public virtual DataType DataType
    {
      get
      {
        VerifyParentDataWindow();

        // Maps the COLTYPE text to DataType, without a size such as the (2) of decimal(2); any
        // text not listed, including char types, becomes String.
        string DBType = SF.Describe(m_pDW, m_Name + ".COLTYPE");
        if (DBType.IndexOf('(') > 0)
          DBType = DBType.Substring(0, DBType.IndexOf('('));

        if (DBType == "decimal")
        {
          return DataType.Decimal;
        }
        else if (DBType == "number")
        {
          return DataType.Double;
        }
        else if (DBType == "long")
        {
          return DataType.Int;
        }
        else if (DBType == "ulong")
        {
          return DataType.UnsignedInt;
        }
        else if (DBType == "real")
        {
          return DataType.Real;
        }
        else if (DBType == "datetime")
        {
          return DataType.DateTime;
        }
        else if (DBType == "date")
        {
          return DataType.Date;
        }
        else if (DBType == "time")
        {
          return DataType.Time;
        }
        else if (DBType == "timestamp")
        {
          return DataType.TimeStamp;
        }
        else
        {
          // handle all other...
          return DataType.String;
        }
      }
    }

    #endregion PROPERTIES


    #region METHODS

    // <summary>
    // Returns a string that represents the current object.
    // </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder(base.ToString());
      // Opens a brace without closing it; each subclass appends its own fields and the closing
      // brace.
      sb.Append("{");
      sb.Append("Name=" + m_Name);
      return sb.ToString();
    }

    #endregion METHODS

  } // Sybase.DataWindow.GraphicObjectColumn class

} // Sybase.DataWindow namespace
