/*
 * Exposes the ink settings of an inkpicture BLOB column by reading and writing DataWindow
 * attributes that share the column name plus ".INKPIC." as their prefix. Each getter sends one
 * Describe for its attribute and converts the text it gets back. Yes/no text goes through
 * Shared.ParseBooleanFromYesNo, numbers and enum values through Int32.Parse, and colors through
 * Shared.GetColorFromPB. Each setter converts the value back and sends one Modify of the form
 * prefix + KEY=value. Nothing is cached, so every read returns whatever the DataWindow holds at
 * that moment.
 */
namespace Sybase.DataWindow
{
  using System;

  // <summary>
  // Represents an inkpicture DataWindow control.
  // </summary>
  // <overloads>
  //   Has one constructor.
  // </overloads>
  public class GraphicObjectInkPicture: GraphicObjectBlobColumn
  {
    /// <summary>
    /// Attribute prefix built once in the constructor; for a column named photo it is
    /// photo.INKPIC., so AutoErase reads photo.INKPIC.AUTOERASE.
    /// </summary>
    private readonly string property;


    #region CONSTRUCTORS

    internal GraphicObjectInkPicture(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name, short ColumnNumber) : base(IDW, SF, Name, ColumnNumber)
    {
      // m_Name is already set by the base constructor when this runs, so the prefix uses the same
      // name the base object addresses.
      property = m_Name + ".INKPIC.";
    }

    #endregion CONSTRUCTORS




    #region PROPERTIES


    // <summary>
    // Returns the ink properties of the inkpicture.
    // </summary>

    public Ink InkProperties
    {
      get
      {
        // A fresh Ink is built on every access and is handed the bare column name rather than the
        // INKPIC prefix, together with this object's handle and semantic functions.
        return new Ink (m_Name, m_pDW, SF);
      }
    }



    // <summary>
    // Gets if the inkpicture has the AutoErase property set.
    // </summary>
    public bool AutoErase
    {
      get
      {
        string sAutoErase = SF.Describe(m_pDW, property + "AUTOERASE");

        return Shared.ParseBooleanFromYesNo(sAutoErase);
      }

      set
      {
        string sAutoErase = Shared.ParseYesNoFromBoolean(value);

        SF.Modify(m_pDW, property + "AUTOERASE=" + sAutoErase);
      }
    }



    // <summary>
    // Indicates the background color of the inkpicture.
    // </summary>
    public System.Drawing.Color BackgoundColor
    {
      get
      {
        string bc = SF.Describe(m_pDW, property + "BACKCOLOR");
        // Int32.Parse throws FormatException if Describe returns text that is not an integer; the
        // integer is the PowerBuilder color value that Shared.GetColorFromPB turns into a
        // System.Drawing.Color.
        int    cl = Int32.Parse(bc);

        return Shared.GetColorFromPB(cl);
      }

      set
      {
        // Shared.GetPBColor gives the integer form that the getter parses back, so a value written
        // here reads back through the same conversion.
        int    cl = Shared.GetPBColor(value);

        SF.Modify(m_pDW, property + "BACKCOLOR=" + cl.ToString());

      }
    }



    // <summary>
    // Gets the inkpicture's mode of collection.
    // </summary>
    public InkMode CollectionMode
    {
      get
      {
        string sInkCollectionMode = SF.Describe(m_pDW, property + "COLLECTIONMODE");

        // The enum is cast straight from the parsed integer, so a number with no matching InkMode
        // member comes back as that raw value rather than failing.
        return (InkMode)Int32.Parse(sInkCollectionMode);
      }

      set
      {
        int iInkCollectionMode = (int)value;

        // Written as the enum's integer, the same form the getter parses back.
        SF.Modify(m_pDW, property + "COLLECTIONMODE=" + iInkCollectionMode.ToString() );
      }
    }

    // <summary>
    // Gets the value of property DynamicRendering.
    // </summary>
    public bool DynamicRendering
    {
      get
      {
        string sDynamicRendering = SF.Describe(m_pDW, property + "DYNAMICRENDERING");

        return Shared.ParseBooleanFromYesNo(sDynamicRendering);
      }

      set
      {
        string sDynamicRendering = Shared.ParseYesNoFromBoolean(value);

        SF.Modify(m_pDW, property + "DYNAMICRENDERING=" + sDynamicRendering);
      }
    }



    public InkEditMode EditMode
    {
      get
      {
        string sInkEditMode = SF.Describe(m_pDW, property + "EDITMODE");

        return (InkEditMode)Int32.Parse(sInkEditMode);
      }

      set
      {
        int iInkEditMode = (int)value;

        SF.Modify(m_pDW, property + "EDITMODE=" + iInkEditMode.ToString() );
      }
    }


    public InkEraserMode EraserMode
    {
      get
      {
        string sEraserMode = SF.Describe(m_pDW, property + "ERASERMODE");

        return (InkEraserMode)Int32.Parse(sEraserMode);
      }

      set
      {
        int iEraserMode = (int)value;

        SF.Modify(m_pDW, property + "ERASERMODE=" + iEraserMode.ToString() );
      }
    }

    public int EraserWidth
    {
      get
      {
        string sWidth = SF.Describe(m_pDW, property + "ERASERWIDTH");

        // As with the other numeric reads, text that is not an integer makes Int32.Parse throw
        // FormatException.
        return Int32.Parse(sWidth);
      }

      set
      {
        SF.Modify(m_pDW, property + "ERASERWIDTH=" + value.ToString());
      }
    }

    // <summary>
    //  indicates if inkpicture has set HighContrastInk to yes.
    // </summary>
    public bool HighContrastInk
    {
      get
      {
        string sHighContrastInk = SF.Describe(m_pDW, property + "HIGHCONTRASTINK");

        return Shared.ParseBooleanFromYesNo(sHighContrastInk);
      }

      set
      {
        string sHighContrastInk = Shared.ParseYesNoFromBoolean(value);

        SF.Modify(m_pDW, property + "HIGHCONTRASTINK=" + sHighContrastInk);
      }
    }


    // <summary>
    // indicates if inkpicture instance has InkEnabled property set to yes
    // </summary>
    public bool InkEnabled
    {
      get
      {
        string sInkEnabled = SF.Describe(m_pDW, property + "INKENABLED");

        return Shared.ParseBooleanFromYesNo(sInkEnabled);
      }

      set
      {
        string sInkEnabled = Shared.ParseYesNoFromBoolean(value);

        SF.Modify(m_pDW, property + "INKENABLED=" + sInkEnabled);
      }
    }


    public int MarginX
    {
      get
      {
        string sMarginX = SF.Describe(m_pDW, property + "MARGINX");

        return Int32.Parse(sMarginX);
      }

      set
      {
        SF.Modify(m_pDW, property + "MARGINX=" + value.ToString());
      }
    }


    public int MarginY
    {
      get
      {
        string sMarginY = SF.Describe(m_pDW, property + "MARGINY");

        return Int32.Parse(sMarginY);
      }

      set
      {
        SF.Modify(m_pDW, property + "MARGINY=" + value.ToString());
      }
    }



    public InkPictureSizeMode SizeMode
    {
      get
      {
        // The attribute key is PICTURESIZEMODE, not SIZEMODE, and the setter writes the same key.
        string sSizeMode = SF.Describe(m_pDW, property + "PICTURESIZEMODE");

        return (InkPictureSizeMode)Int32.Parse(sSizeMode);
      }

      set
      {
        int iPictureSizeMode = (int)value;

        SF.Modify(m_pDW, property + "PICTURESIZEMODE=" + iPictureSizeMode.ToString() );
      }
    }

   #endregion PROPERTIES
  }
}
