namespace Sybase.DataWindow
{
  using System.Text;

  // <summary>
  // Represents a column graphic object for BLOB datatypes; image, picture, OLE, inkedit and richtext.
  // </summary>
  // <overloads>
  // GraphicObjectBlobColumn class has one Constructor.
  // </overloads>
  public class GraphicObjectBlobColumn: GraphicObjectColumn
  {
    // This is where we store the Blob Column Number
    private readonly short m_ColumnNumber;

    #region CONSTRUCTORS

    /// <summary>
    /// ColumnNumber is stored as given and never checked against the DataWindow.
    /// </summary>
    internal GraphicObjectBlobColumn(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name, short ColumnNumber) : base(IDW, SF, Name)
    {
      this.m_ColumnNumber = ColumnNumber;
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES


    // <summary>
    // Returns the DataWindow column number for BLOB column graphic object.
    // </summary>
    // <value>A zero-based value representing the column number as known by the DataWindow.</value>
    public short ColumnNumber
    {
      get
      {
        return m_ColumnNumber;
      }
    }


    // <summary>
    // Returns DataType.Blob value for a BLOB column graphic object.
    // </summary>
    public override DataType DataType
    {
      get
      {
        // Always Blob, without asking the DataWindow for COLTYPE.
        return DataType.Blob;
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
      // Output looks like "...{Name=pic,ColumnNumber=2}".
      sb.Append(",");
      sb.Append("ColumnNumber=" + m_ColumnNumber.ToString());
      sb.Append("}");
      return sb.ToString();
    }

    #endregion METHODS

  } // Sybase.DataWindow.GraphicObjectBlobColumn class

} // Sybase.DataWindow namespace
