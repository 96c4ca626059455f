namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents a picture object in the DataWindow
	/// </summary>
	public class GraphicObjectPicture : GraphicObject
	{
		#region Registry names

		/// <summary>
		/// Passed unchanged as the property key to FileNameProperty, alongside the object name.
		/// </summary>
		private const string filename = "FILENAME";

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Constructs a GraphicObjectPicture object
		/// </summary>
		/// <param name="name">The name of the picture object</param>
		/// <param name="IDW">IDataWindowBase interface reference to the DataWindow's control</param>
		internal GraphicObjectPicture(IDataWindowBase IDW, DataWindowInterop.SemanticFunctions SF, string name) : base(IDW, SF, name)
		{
		}
		#endregion
		/// <summary>
		/// Gets or sets thie Picture's filename
		/// </summary>
		public FileNameProperty FileName
		{
			get
			{
				// A new wrapper is built on every read and nothing is cached; the file name is
				// changed through the returned object.
				return new FileNameProperty(IDW, SF, m_Name, filename);
			}
		}		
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
	}
}
