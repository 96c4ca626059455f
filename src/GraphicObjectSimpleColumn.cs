namespace Sybase.DataWindow
{
  // <summary>
  // Represents a column graphic object of single value.
  // </summary>
  public abstract class GraphicObjectSimpleColumn: GraphicObjectColumn
  {
    /// <summary>
    /// Keyword for the display format of the column.
    /// </summary>
    private const string format     = "FORMAT";


    #region CONSTRUCTORS

    internal GraphicObjectSimpleColumn(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name) : base(IDW, SF, Name)
    {
    }

    #endregion CONSTRUCTORS



    #region PROPERTIES


    // <summary>
    // Returns information about the BackgroundColor property of a graphic object with simple value.
    // </summary>
    public ColorProperty BackgroundColor
    {
      get
      {
        VerifyParentDataWindow();

        // Uses the shared BACKGROUND.COLOR keyword rather than a column-specific one.
        return new ColorProperty(IDW, SF, m_Name, GraphicObject.m_background);
      }
    }



    // <summary>
    // Returns information about the Format property of a graphic object with simple value.
    // </summary>
    public StringProperty Format
    {
      get
      {
        VerifyParentDataWindow();

        return new StringProperty(IDW, SF, m_Name, format);
      }
    }


    // <summary>
    // Returns information about the TextColor property of a graphic object with simple value.
    // </summary>
    public ColorProperty TextColor
    {
      get
      {
        VerifyParentDataWindow();

        return new ColorProperty(IDW, SF, m_Name, GraphicObject.m_color);
      }
    }

    #endregion PROPERTIES



    #region METHODS

    // <summary>
    // Returns a string that represents the current object.
    // </summary>
    public override string ToString()
    {
      // Leaves the brace opened by GraphicObjectColumn for the concrete subclass to close.
      return base.ToString();
    }

    #endregion METHODS

  } // Sybase.DataWindow.GraphicObjectSimpleColumn class

} // Sybase.DataWindow namespace
