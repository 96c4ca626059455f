namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a Button object in the DataWindow
	/// </summary>
	public class GraphicObjectButton : GraphicObject
	{
		#region Constructors
		/// <summary>
		/// Constructs a GraphicObjectButton object
		/// </summary>
		/// <param name="name">The name of the Button object</param>
		/// <param name="IDW">IDataWindowBase interface reference to the DataWindow's control</param>
		internal GraphicObjectButton(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string name) : base(IDW, SF, name)
		{
		}
		#endregion

		/// <summary>
		/// Sets or gets the Button object's background color
		/// </summary>
		public ColorProperty BackgroundColor
		{
			get
			{
				// Returns a fresh wrapper on every read; no parent check is made before building
				// it.
				return new ColorProperty(IDW, SF, m_Name, m_background);				
			}
		}		

		/// <summary>
		/// Sets or gets the Button object's display color
		/// </summary>
		public ColorProperty TextColor
		{
			get
			{								
				return new ColorProperty(IDW, SF, m_Name, m_color);				
			}
		}		
		/// <summary>
		/// Sets or gets the Button object's display value
		/// </summary>
		public StringProperty Text
		{
			get
			{
				VerifyParentDataWindow();
				// Text is the only property here that checks the parent before handing out a
				// wrapper.
				return new StringProperty(IDW, SF, m_Name, m_text);
			}
		}

		/// <summary>
		/// Returns a string representation of the object
		/// </summary>
		public override string ToString()
		{
			// Base text followed by "{Name=<name>}", e.g. "{Name=cb_ok}" for a button named cb_ok.
			System.Text.StringBuilder strBldr = new System.Text.StringBuilder(base.ToString());
			strBldr.Append("{");
			strBldr.Append("Name=" + m_Name);
			strBldr.Append("}");
			return strBldr.ToString();
		}
	}
}
