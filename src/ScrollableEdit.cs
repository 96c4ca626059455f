namespace Sybase.DataWindow
{
  using System.Windows.Forms;


  // <summary>
  // Base edit style class for all scroll-able edit types.
  // </summary>
  // <overloads>
  // ScrollableEdit class has one Constructor.
  // </overloads>
  public abstract class ScrollableEdit: EditStyleBase
  {
    #region CONSTRUCTORS


    internal ScrollableEdit(string given_Name, System.IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base (given_Name, given_pDW, given_SF)
    {
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES

    // <summary>
    // Indicates if the length of the Text being typed is automatically horizontally scrolled into view. 
    // </summary>
    public bool AutoHorizontalScroll
    {
      get
      {
        // Getters pass the name without "=" while setters include it, because GetBoolean adds
        // nothing and SetBoolean appends the value directly.
        return GetBoolean("AUTOHSCROLL");
      }
      set
      {
        SetBoolean("AUTOHSCROLL=", value);
      }
    }


    // <summary>
    // Indicates if the length of the Text being typed is automatically vertically scrolled into view. 
    // </summary>
    public bool AutoVerticalScroll
    {
      get
      {
        return GetBoolean("AUTOVSCROLL");
      }

      set
      {
        SetBoolean("AUTOVSCROLL=", value);
      }
    }

    // <summary>
    // Indicates the character casing applied to any entered value. 
    // </summary>
    public CharacterCasing CharacterCasing
    {
      get
      {
        return GetCase();
      }

      set
      {
        SetCase(value);
      }
    }


    // <summary>
    // The types of scroll-bar visible with this edit style...may use this property if it applies  to EditMask or DropDownListBox or the EditStyle value is 'ScrollableEdit' or 'SimpleEdit'. 
    // </summary>
    public DataWindowScrollBars ScrollBars
    {
      get
      {
        return GetScrollProperty();
      }

      set
      {
        SetScrollProperty(value);
      }
    }

    // <summary>
    // Indicates whether an Empty String in the edit control is to be treated as NULL or treated as an Empty String. 
    // </summary>
    public bool NillIsNull
    {
      get
      {
        return GetBoolean("NILISNULL");
      }

      set
      {
        SetBoolean("NILISNULL=", value);
      }
    }

    // <summary>
    // Indicates whether a value is required in the edit control.  
    // </summary>
    public bool Required
    {
      get
      {
        return GetBoolean("REQUIRED");
      }

      set
      {
        SetBoolean("REQUIRED=", value);
      }
    }

    #endregion PROPERTIES



    #region HELPERS


    // <summary>
    // Returns the evaluation of individual ScrollBars enumerated member through a class EditStyle derived.
    // </summary>
    protected DataWindowScrollBars GetScrollProperty()
    {
      // Three independent flags are folded into one enum value; the order of the checks below
      // decides which flag combination wins.
      bool v  = GetBoolean("VSCROLLBAR");
      bool h  = GetBoolean("HSCROLLBAR");
      bool hs = GetBoolean("HSPLITSCROLL");

      if (v)
      {
        if (h)
        {
          if (hs)
          {
            return DataWindowScrollBars.VerticalAndHorizontalSplit;
          }
        }
      }
      // Vertical plus horizontal without split comes here; split is tested before the single bars,
      // so split with vertical only reports HorizontalSplit.
      if (v)
      {
        if (h)
        {
          return DataWindowScrollBars.Both;
        }
      }
      if (hs)
      {
        return DataWindowScrollBars.HorizontalSplit;
      }
      if (v)
      {
        return DataWindowScrollBars.Vertical;
      }
      if (h)
      {
        return DataWindowScrollBars.Horizontal;
      }

      return DataWindowScrollBars.None;
    }


    // <summary>
    // Sets the evaluation of individual ScrollBars enumerated member through a class EditStyle derived.
    // </summary>
    protected void SetScrollProperty(DataWindowScrollBars scroll)
    {
      // Any other value first clears every flag as None does, then sets just its own flags, so
      // bars set earlier don't stay on, e.g. Both then Vertical reads back as Vertical.
      if (scroll != DataWindowScrollBars.None)
        SetScrollProperty(DataWindowScrollBars.None);
      if (scroll == DataWindowScrollBars.None)
      {
        SetBoolean("VSCROLLBAR=", false);
        SetBoolean("HSCROLLBAR=", false);
        SetBoolean("HSPLITSCROLL=", false);
      }
      else if (scroll == DataWindowScrollBars.Vertical)
      {
        SetBoolean("VSCROLLBAR=", true);
      }
      else if (scroll == DataWindowScrollBars.Horizontal)
      {
        SetBoolean("HSCROLLBAR=", true);
      }
      else if (scroll == DataWindowScrollBars.Both)
      {
        SetBoolean("VSCROLLBAR=", true);
        SetBoolean("HSCROLLBAR=", true);
      }
      else if (scroll == DataWindowScrollBars.HorizontalSplit)
      {
        SetBoolean("HSCROLLBAR=", true);
        SetBoolean("HSPLITSCROLL=", true);
      }
      else if (scroll == DataWindowScrollBars.VerticalAndHorizontalSplit)
      {
        SetBoolean("VSCROLLBAR=", true);
        SetBoolean("HSCROLLBAR=", true);
        SetBoolean("HSPLITSCROLL=", true);
      }
    }

    #endregion HELPERS

  } // Sybase.DataWindow.ScrollableEdit class

} // Sybase.DataWindow namespace
