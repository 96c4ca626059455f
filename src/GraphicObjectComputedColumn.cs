namespace Sybase.DataWindow
{
  using System;
  using System.Text;

  // <summary>
  // Represents a column graphic object that is a computed-field.
  // </summary>
  // <overloads>
  // GraphicObjectComputedColumn class has one Constructor.
  // </overloads>
  public class GraphicObjectComputedColumn: GraphicObjectSimpleColumn
  {
    #region CONSTRUCTORS

    internal GraphicObjectComputedColumn(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string Name) : base(IDW, SF, Name)
    {
    }

    #endregion CONSTRUCTORS


    #region PROPERTIES

    // <summary>
    // Gets and sets the expression of column graphic object.
    // </summary>
    public string Expression
    {
      get
      {
        VerifyParentDataWindow();

        return SF.Describe(m_pDW, m_Name + ".EXPRESSION");
      }

      set
      {
        VerifyParentDataWindow();

        // The value is appended raw after "=", so the caller supplies any quoting the expression
        // needs.
        SF.Modify(m_pDW, m_Name + ".EXPRESSION=" + value);
      }
    }

    #endregion PROPERTIES



    #region METHODS

    // <summary>
    // Uses the EVALUATE function to calculate the specific value of a column graphic object.
    // </summary>
    public string ValueInRow(int rowNumber)
    {
      // Reads the current expression through the Expression getter, which also checks the parent.
      string expression = Expression;

      // Put expression into a pair of single quotes unless it already contains
      // a single quote, in which case we'll use double-quotes.

      char quoteChar;

      // An expression containing a single quote is wrapped in double quotes instead, e.g. a='x'
      // becomes EVALUATE("a='x'",3).
      if (expression.IndexOf("'") >= 0)
      {
        quoteChar = '"';
      }
      else
      {
        quoteChar = '\'';
      }

      StringBuilder query = new StringBuilder("EVALUATE");
      query.Append("(");
      query.Append(quoteChar);
      query.Append(expression);
      query.Append(quoteChar);
      query.Append(",");
      query.Append(rowNumber.ToString());
      query.Append(")");

      string result = SF.Describe(m_pDW, query.ToString());

      // If the EVALUATE function failed, the DataWindow kernel returns '!'
      // Turn it into an exception
      if (result != null && result == "!")
      {
        throw new InvalidExpressionException("EVALUATE", "Expression is " + query.ToString());
      }

      return result;
    }


    // <summary>
    // Returns a string that represents the current object.
    // </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder(base.ToString());
      // Closes the brace left open by GraphicObjectColumn.ToString.
      sb.Append("}");
      return sb.ToString();
    }

    #endregion METHODS

  } // Sybase.DataWindow.GraphicObjectComputedColumn class

} // Sybase.DataWindow namespace
