namespace Sybase.DataWindow
{
  using System;
  using System.Text;

  // <summary>
  // Base class representing a DataWindow graphic(non-colum) object.
  // </summary>
  // <description>
  // Instances of the GraphicObject class or instances of classes inheriting from the GraphicObject are useful to refer to DataWindow objects (that are not columns.)
  // </description>
  // <overloads>
  // GraphicObject class has three Constructors.
  // </overloads>
  public class GraphicObject
  {
    #region MEMBERS

    /// <summary>
    /// Property keywords passed to Describe and Modify; derived classes reuse them so the names
    /// stay in one place.
    /// </summary>
    protected internal const string m_x          = "X";
    protected internal const string m_y          = "Y";
    protected internal const string m_height     = "HEIGHT";
    protected internal const string m_width      = "WIDTH";
    protected internal const string m_visible    = "VISIBLE";
    protected internal const string m_text       = "TEXT";
    protected internal const string m_color      = "COLOR";
    protected internal const string m_background = "BACKGROUND.COLOR";

    protected internal readonly string                                m_Name;
    /// <summary>
    /// Fixed at construction; operations that check Empty throw on an empty instance.
    /// </summary>
    protected internal readonly bool                                  m_Empty;
    /// <summary>
    /// Handle captured at construction and compared later against the parent's current handle to
    /// detect that the object was destroyed.
    /// </summary>
    protected internal readonly System.IntPtr                         m_pDW;

    protected internal readonly IDataWindowBase                       IDW;
    [CLSCompliant(false)]
    protected internal readonly DataWindowInterop.SemanticFunctions   SF;

    /// <summary>
    /// Weak so a graphic object does not keep its parent DataWindow alive; checked by
    /// VerifyParentDataWindow.
    /// </summary>
    protected internal System.WeakReference                           m_refParentDataWindow;

    #endregion MEMBERS



    #region CONSTRUCTORS


    // <summary>
    // Creates an empty GraphicObject object.
    // </summary>
    internal GraphicObject()
    {
      m_Name  = string.Empty;
      m_Empty = true;
    }


    /// <summary>
    /// Only DataWindowControl, DataStore and DataWindowChild parents are accepted; any other
    /// IDataWindowBase throws InvalidOperationException.
    /// </summary>
    internal GraphicObject(IDataWindowBase given_IDW, DataWindowInterop.SemanticFunctions given_SF, string Name)
    {
      m_Name           = Name;
      m_Empty          = false;

      IDW = given_IDW;
      SF  = given_SF;

      if (IDW is DataWindowControl)
      {
        m_pDW = ((DataWindowControl)IDW).pDW;
      }
      else if (IDW is DataStore)
      {
        m_pDW = ((DataStore)IDW).pDW;
      }
      else if (IDW is DataWindowChild)
      {
        m_pDW = ((DataWindowChild)IDW).pDW;
      }
      else
      {
        throw new System.InvalidOperationException();
      }

      m_refParentDataWindow = new System.WeakReference(IDW);
    }


    // <summary>
    // Creates a GraphicObject object with the specific GraphicObject.Name member value.
    // </summary>
    internal GraphicObject(IDataWindowBase IDW, string Name)
    {
      m_Name  = Name;
      m_Empty = true;
      SF      = null;

      if (IDW is DataWindowControl)
      {
        m_pDW = ((DataWindowControl)IDW).pDW;
      }
      else if (IDW is DataStore)
      {
        m_pDW = ((DataStore)IDW).pDW;
      }
      else if (IDW is DataWindowChild)
      {
        m_pDW = ((DataWindowChild)IDW).pDW;
      }
      else
      {
        throw new System.InvalidOperationException();
      }

      m_refParentDataWindow = new System.WeakReference(IDW);
    }

    #endregion CONSTRUCTORS



    #region METHODS


    // <summary>
    // Move the graphic object to a different area of the DataWindow control.
    // </summary>
    // <param name="Type">The BandType enumeration value to identify where to move the object. </param>
    public void SetBand(BandType Type)
    {
      // The parent check runs first, so a dead parent reports that error even for an empty object.
      VerifyParentDataWindow();

      if (this.Empty)
      {
        throw new System.InvalidOperationException("SetBand");
      }

      // Columns cannot change band and are rejected here even though the call would otherwise
      // reach SetPosition.
      if (this is GraphicObjectColumn)
      {
        throw new System.InvalidOperationException("SetBand : Column objects are invalid for this method.");
      }

      SF.SetPosition(m_pDW, m_Name, Type.ToString(), true);
    }




    // <summary>
    // Move the graphic object to a different area of the DataWindow control.
    // </summary>
    // <param name="Type">The BandType enumeration value to identify where to move the object. </param>
    // <param name="Level">The BandType nested the object .</param>
    public void SetBand(BandType Type, int Level)
    {
      VerifyParentDataWindow();

      if (this.Empty)
      {
        throw new System.InvalidOperationException("SetBand");
      }

      if (this is GraphicObjectColumn)
      {
        throw new System.InvalidOperationException("SetBand : Column objects are invalid for this method.");
      }

      // The band is sent as "Type.Level"; for example Header with level 2 becomes "Header.2".
      StringBuilder sb = new StringBuilder(Type.ToString());
      sb.Append(".");
      sb.Append(Level.ToString());
      string bandName = sb.ToString();

      SF.SetPosition(m_pDW, m_Name, bandName, true);
    }




    // <summary>
    // Move the graphic object to be in front all other objects in the band.
    // </summary>
    public void BringToFront()
    {
      VerifyParentDataWindow();

      if (this.Empty)
      {
        throw new System.InvalidOperationException("BringToFront");
      }

      // An empty band name keeps the object in its band; the final flag true puts it in front,
      // false behind.
      SF.SetPosition(m_pDW, m_Name, string.Empty, true);
    }




    // <summary>
    // Move the graphic object to be behind all other objects in the band.
    // </summary>
    public void SendToBack()
    {
      VerifyParentDataWindow();

      if (this.Empty)
      {
        throw new System.InvalidOperationException("SendToBack");
      }

      SF.SetPosition(m_pDW, m_Name, string.Empty, false);
    }

    #endregion METHODS



    #region PROPERTIES


    // <summary>
    // Indicates if the GraphicObject instance has been created in an empty manner.
    // </summary>
    // <value>A boolean value representing the empty status of the GraphicObject instance; true if empty, false if not empty. See remarks.</value>
    // <remarks>
    // A GraphicObject or class derived from GraphicObject instance is determined to be empty or not at its creation and therefore cannot be changed. This property is useful in understanding if the object is useable or not. Operations cannot be performed on empty GraphicObject instances.
    // </remarks>
    public bool Empty
    {
      get
      {
        return m_Empty;
      }
    }


    // <summary>
    // Returns information about the Height property of a graphic object.
    // </summary>
    public Int32Property Height
    {
      get
      {
        VerifyParentDataWindow();

        return new Int32Property(IDW, SF, m_Name, GraphicObject.m_height);
      }
    }


    // <summary>
    // Indicates the name of the GraphicObject instance.
    // </summary>
    // <value>A read-only value that indicates the graphic object's name.</value>
    public string Name
    {
      get
      {
        return m_Name;
      }
    }


    // <summary>
    // Returns information about the Visible property of a graphic object.
    // </summary>
    public BooleanProperty Visible
    {
      get
      {
        VerifyParentDataWindow();

        return new BooleanProperty(IDW, SF, m_Name, GraphicObject.m_visible);
      }
    }


    // <summary>
    // Returns information about the Width property of a graphic object.
    // </summary>
    public Int32Property Width
    {
      get
      {
        VerifyParentDataWindow();

        return new Int32Property(IDW, SF, m_Name, GraphicObject.m_width);
      }
    }


    // <summary>
    // Returns information about the X_Coord property of a graphic object.
    // </summary>
    public Int32Property X
    {
      get
      {
        VerifyParentDataWindow();

        return new Int32Property(IDW, SF, m_Name, GraphicObject.m_x);
      }
    }



    // <summary>
    // Returns information about the Y property of a graphic object.
    // </summary>
    public Int32Property Y
    {
      get
      {
        VerifyParentDataWindow();

        return new Int32Property(IDW, SF, m_Name, GraphicObject.m_y);
      }
    }

    #endregion PROPERTIES



    #region METHODS

    /// <summary>
    /// Throws if the parent was collected or now holds a different handle than the one captured at
    /// construction. Does nothing when no parent reference was recorded.
    /// </summary>
    protected internal void VerifyParentDataWindow()
    {
      if (m_refParentDataWindow != null)
      {
        if (!m_refParentDataWindow.IsAlive)
        {
          throw new System.InvalidOperationException("Parent DataWindow has become invalid.");
        }

        IDataWindowBase target = (IDataWindowBase) m_refParentDataWindow.Target;

        if (target == null)
        {
          throw new System.InvalidOperationException("Parent DataWindow has become invalid.");
        }

        System.IntPtr pTargetDW = System.IntPtr.Zero;

        if (target is DataWindowControl)
        {
          pTargetDW = ((DataWindowControl)target).pDW;
        }
        else if (target is DataStore)
        {
          pTargetDW = ((DataStore)target).pDW;
        }
        else if (target is DataWindowChild)
        {
          pTargetDW = ((DataWindowChild)target).pDW;
        }

        // A parent that is not one of the three known kinds leaves pTargetDW zero, which differs
        // from any non-zero captured handle and throws.
        if (m_pDW != pTargetDW)
        {
          throw new System.InvalidOperationException("Internal graphic object has been destroyed by its Parent DataWindow.");
        }
      }
    }



    // <summary>
    // Returns a string that represents the current object.
    // </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder(base.ToString());
      // Only empty instances with a name append "{Name=...}"; non-empty ones return just the type
      // name.
      if (Empty && m_Name != null && m_Name != string.Empty)
      {
        sb.Append("{");
        sb.Append("Name=" + m_Name);
        sb.Append("}");
      }
      return sb.ToString();
    }

    #endregion METHODS

  } // Sybase.DataWindow.GraphicObject class

} // Sybase.DataWindow namespace
