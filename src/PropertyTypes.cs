/*
 * Wraps one property of a named DataWindow object whose value may be driven by an expression. The
 * base class reads the value and expression once with Describe at construction, caches them, and
 * writes changes back with Modify. ValueInRow evaluates the expression for a given row. Subclasses
 * reinterpret the cached text as a file name checked on disk, an Int32, an Int16 or a color
 * converted through Shared.
 */
using System;
using System.Drawing;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using DataWindowInterop;
using System.IO;

namespace Sybase.DataWindow
{
	public abstract class ExpressionBasedProperty 
	{
		#region Member Variables

		protected internal readonly String m_Name;
		protected internal readonly String m_Property;
		protected String m_Value;
		protected String m_Expression;

		[CLSCompliant(false)]
		protected internal readonly SemanticFunctions SF;
		protected internal readonly IntPtr m_pDW;
		#endregion

		#region Constructors
		public ExpressionBasedProperty()
		{}
		
		internal ExpressionBasedProperty(IDataWindowBase IDW, SemanticFunctions given_SF, String objectName, String property)
		{
			m_Name = objectName;
			m_Property = property;

			SF = given_SF;
		
			// Only these three wrapper types are accepted, since each call needs their DataWindow
			// pointer; any other IDataWindowBase throws InvalidOperationException.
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
			
			StringBuilder var = new StringBuilder(m_Name);
			var.Append(".");
			var.Append(m_Property);
			
			String varValue = SF.Describe(m_pDW, var.ToString());
			
			// Describe output is split at a tab into value and expression, and surrounding double
			// quotes are trimmed from each part. For example 0, a tab, then "if(a>1,1,0)" gives
			// value 0 and expression if(a>1,1,0); with no tab the expression is empty.
			String[] splitString = varValue.Split('\t');

			m_Value = splitString[0].Trim('"');

			if (splitString.Length > 1)
			{
				m_Expression = splitString[1].Trim('"');

			}
			else
			{
				m_Expression = String.Empty;
			}

		}
		#endregion

		#region Property Accessors

		public String Expression 
		{
			get
			{
				return m_Expression;
			}
			set
			{
				StringBuilder var = new StringBuilder(m_Name);
				var.Append(".");
				var.Append(m_Property);
				var.Append("=");
				var.Append("\"");
				// The cached value is sent again together with the new expression, joined by ~t.
				var.Append(m_Value);
				var.Append("~t");
				var.Append(value);
				var.Append("\"");
				
				// Modify returns an empty string on success and error text otherwise. m_Expression
				// changes only on success, so a rejected expression leaves the old one.
				String modifyResult = SF.Modify(m_pDW, var.ToString());

				if ((modifyResult != null) && (modifyResult != String.Empty))
					throw new InvalidExpressionException(m_Property, value);
				m_Expression = value;
			}
		}

		public String Value 
		{
			get
			{
				return m_Value;
			}
			set
			{
				// The cache is updated before Modify runs, so after a rejected value it holds the
				// rejected text, which the exception message also shows.
				m_Value = value;

				StringBuilder var = new StringBuilder(m_Name);
				var.Append(".");
				var.Append(m_Property);
				var.Append("=\"");
				var.Append(m_Value);
				var.Append("\"");
				
				String modifyResult = SF.Modify(m_pDW, var.ToString());

				if ((modifyResult != null) && (modifyResult != String.Empty))
					throw new ArgumentException("Invalid value "  + this.Value, m_Property);
			}
		}
		#endregion

		#region Methods

	
		protected internal String ValueInRow(int rowNumber)
		{
			// A property with no expression has its value in every row.
			if (String.IsNullOrEmpty(m_Expression))
				return m_Value;

			// Builds EVALUATE('expr', row). A single quote in the expression is escaped as ~' so
			// it does not end the quoted argument early.
			StringBuilder expression = new StringBuilder("EVALUATE");
			expression.Append("(");
			expression.Append("'");
			expression.Append(m_Expression.Replace("'", "~'"));
			expression.Append("'");
			expression.Append(","); 
			expression.Append(rowNumber.ToString());			
			expression.Append(")");
					
			// Describe returns "!" when evaluation fails; otherwise its text is the row's value.
			// For expression if(a='x',1,0) and row 3 the request is EVALUATE('if(a=~'x~',1,0)',3).
			String result = SF.Describe(m_pDW,expression.ToString());
						
			if ((result != null) && (result == "!"))
			{
				throw new InvalidExpressionException("EVALUATE");
			}

			return result;
		}
		#endregion

	}

	public class StringProperty : ExpressionBasedProperty
	{
		internal StringProperty(IDataWindowBase IDW, SemanticFunctions SF, String objectName, String property):base(IDW,SF,objectName,property)
		{}
	}

	public class FileNameProperty : StringProperty
	{
		internal FileNameProperty(IDataWindowBase IDW, SemanticFunctions SF, String objectName, String property):base(IDW,SF,objectName,property)
		{}

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.IO.FileInfo")]
		new public String Value 
		{
			get
			{
				return base.Value;
			}
			set
			{
				// Only a file that exists when the setter runs is accepted; the getter returns the
				// cached text unchanged.
				FileInfo fi = new FileInfo(value);
				if (fi.Exists)
					base.Value = value;
				else
					throw new FileNotFoundException("Specified file not found", value);
			}
		}
	}

	public class Int32Property : ExpressionBasedProperty
	{
		internal Int32Property(IDataWindowBase IDW, SemanticFunctions SF, String objectName, String property):base(IDW,SF,objectName,property)
		{}

		public new int Value 
		{
			get
			{
				// Parses the cached text on every read, so text that is not an integer throws
				// FormatException here rather than at construction.
				int var = Int32.Parse(base.Value);
				return var;
			}
			set
			{
				base.Value = value.ToString();
			}
		}

		public int ValueInRow(int rowNumber)
		{
			String rawString = base.ValueInRow(rowNumber);
			// The evaluated text is parsed the same way, so a non-integer result throws
			// FormatException.
			int iconNumber = Int32.Parse(rawString);
			
			return iconNumber;
		}
	}

	public class Int16Property : ExpressionBasedProperty
	{
		internal Int16Property(IDataWindowBase IDW, SemanticFunctions SF, String objectName, String property):base(IDW,SF,objectName,property)
		{}

		public new short Value 
		{
			get
			{
				// Int16.Parse also throws OverflowException for integers outside the short range.
				short var = Int16.Parse(base.Value);
				return var;
			}
			set
			{
				base.Value = value.ToString();
			}
		}

		public short ValueInRow(int rowNumber)
		{
			String rawString = base.ValueInRow(rowNumber);
			short iconNumber = Int16.Parse(rawString);
			
			return iconNumber;
		}
	}

	public class ColorProperty : ExpressionBasedProperty
	{
		internal ColorProperty(IDataWindowBase IDW, SemanticFunctions SF, String objectName, String property):base(IDW,SF,objectName,property)
		{}

		public new Color Value 
		{
			get
			{
				int pbVar = Int32.Parse(base.Value);
				return Shared.GetColorFromPB(pbVar);
			}
			set
			{
				// Transparent is set through the object's background mode rather than a color, and
				// the setter returns before the property or its cached value changes.
				if (value.Equals(Color.Transparent))
				{
					SF.Modify(m_pDW, m_Name + ".BACKGROUND.MODE=1");
					return;
				}
				
				int pbColor = Shared.GetPBColor(value);
				String sPBColor = pbColor.ToString();
				
				StringBuilder var = new StringBuilder(m_Name);
				var.Append(".");
				var.Append(m_Property);
				var.Append("=");
				var.Append(sPBColor);
				// As in the base Value setter, a rejected color throws and leaves the cached value.
				String modifyResult = SF.Modify(m_pDW, var.ToString());
				if ((modifyResult != null) && (modifyResult != String.Empty))
					throw new ArgumentException("Invalid value " + sPBColor, m_Property);
				m_Value = sPBColor;
			}
		}

		public Color ValueInRow(int rowNumber)
		{
			String rawString = base.ValueInRow(rowNumber);
			// The evaluated text must be an integer color value, which Shared.GetColorFromPB then
			// converts.
			int pbColor = Int32.Parse(rawString);
			
			return Shared.GetColorFromPB(pbColor);
		}
	}
}
