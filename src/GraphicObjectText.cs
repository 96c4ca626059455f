namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a text object in the DataWindow
	/// </summary>
	public class GraphicObjectText : GraphicObject
	{
		#region Constructors
		/// <summary>
		/// Constructs a GraphicObjectText object
		/// </summary>
		/// <param name="name">The name of the text object</param>
		/// <param name="IDW">IDataWindowBase interface reference to the DataWindow's control</param>
		internal GraphicObjectText(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string name) : base(IDW, SF, name)
		{
		}
		#endregion

		/// <summary>
		/// Sets or returns the Text object's justification in the format
		/// Left!, Right!, or Center!
		/// </summary>
		public AlignmentProperty Alignment
		{
			get
			{
				VerifyParentDataWindow();
				// Each read checks the parent first and then returns a fresh wrapper keyed by this
				// object's name and "ALIGNMENT".
				return new AlignmentProperty(IDW, SF, m_Name, "ALIGNMENT");
			}
		}

		/// <summary>
		/// Sets or gets the Text object's background color
		/// </summary>
		public ColorProperty BackgroundColor
		{
			get
			{
				VerifyParentDataWindow();
				return new ColorProperty(IDW, SF, m_Name, m_background);				
			}
		}

		/// <summary>
		/// Sets or gets the Text object's display value
		/// </summary>
		public StringProperty Text
		{
			get
			{
				VerifyParentDataWindow();
				return new StringProperty(IDW, SF, m_Name, m_text);
			}
		}

		/// <summary>
		/// Sets or gets the Text object's display color
		/// </summary>
		public ColorProperty TextColor
		{
			get
			{								
				// Built without calling VerifyParentDataWindow first, unlike the other three
				// properties of this class.
				return new ColorProperty(IDW, SF, m_Name, m_color);				
			}
		}

		/// <summary>
		/// Returns a string representation of the object
		/// </summary>
		public override string ToString()
		{
			// Output is the base text followed by the name in braces, e.g. base text then
			// "{Name=t_1}" for an object named t_1.
			System.Text.StringBuilder strBldr = new System.Text.StringBuilder(base.ToString());
			strBldr.Append("{");
			strBldr.Append("Name=" + m_Name);
			strBldr.Append("}");
			return strBldr.ToString();
		}
	}
}
