namespace Sybase.DataWindow
{
	/// <summary>
	/// The CodeTableValue is used in <see cref="DataWindowControl.AddCodeTableValues"/>.
	/// </summary>
	public struct CodeTableValue
	{
		/// <summary>
		/// The DisplayValue used in DataWindow's CodeTable Edit Style.
		/// </summary>
		public string/*!*/ DisplayValue;
		/// <summary>
		/// The StringValue used in DataWindow's CodeTable Edit Style.
		/// </summary>
		public string/*!*/ DataValue;

		/// <summary>
		/// Initializes a new instance of <see cref="CodeTableValue"/>.
		/// </summary>
		/// <param name="DisplayValue"><see cref="DataWindowControl.AddCodeTableValues"/></param>
		/// <param name="DataValue"><see cref="DataWindowControl.AddCodeTableValues"/></param>
		public CodeTableValue(string/*!*/ DisplayValue, string/*!*/ DataValue)
		{
			// Both values are stored as given, with no null check or copy, so a
			// default(CodeTableValue) holds two nulls.
			this.DisplayValue = DisplayValue;
			this.DataValue = DataValue;
		}

		/// <summary>
		/// Provides the string representation of the object.
		/// </summary>
		/// <returns>The string representation</returns>
		public override string/*!*/ ToString()
		{
			// The output takes the form "{DisplayValue=x,DataValue=y}". A null field appends
			// nothing, so the output is "{DisplayValue=,DataValue=y}".
			System.Text.StringBuilder s = new System.Text.StringBuilder("{DisplayValue=");
			s.Append(DisplayValue);
			s.Append(",");
			s.Append("DataValue=");
			s.Append(DataValue);
			s.Append("}");
			return s.ToString();
		}
	}
}
