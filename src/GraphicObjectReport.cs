namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a Report object in the DataWindow
	/// </summary>
	public class GraphicObjectReport : GraphicObject
	{
		#region Registry names
		/// <summary>
		/// Appended to the object name to form the Describe argument, e.g. a name of r_1 gives
		/// "r_1.DATAOBJECT".
		/// </summary>
		private const string dataobject = ".DATAOBJECT";
		#endregion
		#region Constructors and Destructors

		/// <summary>
		/// Constructs a GraphicObjectReport object
		/// </summary>
		/// <param name="name">The name of the report object</param>
		/// <param name="IDW">IDataWindowBase interface reference to the DataWindow's control</param>
		internal GraphicObjectReport(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string name) : base(IDW, SF, name)
		{
		}
	
		#endregion
		#region Properties

		/// <summary>
		/// Sets or returns the DataWindow object associated with the report object
		/// </summary>
		public string DataWindowObject
		{
			get
			{
				VerifyParentDataWindow();				
				// Queried through Describe on every access rather than cached, so the value
				// follows any change to the nested report.
				return SF.Describe(m_pDW, m_Name + dataobject);
			}
		}
		#endregion
		#region  Methods

		/// <summary>
		/// Returns a string representation of the object
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder strBldr = new System.Text.StringBuilder(base.ToString());
			strBldr.Append("{");
			strBldr.Append("Name=" + m_Name);
			strBldr.Append("}");
			return strBldr.ToString();
		}		
		#endregion
	}
}
