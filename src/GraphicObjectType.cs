namespace Sybase.DataWindow
{
	/// <summary>
	/// The kind of object named in the engine's object strings (type, name and column), numbered
	/// as the same names in dwObjectType.
	/// </summary>
	internal enum GraphicObjectType
	{
		Column = 2,
		Bitmap = 3,
		Graph = 4,
		Report = 9,
		BlobColumn = 10,
		Text = 11,
		Button = 12,
		ComputedColumn = 13,
		InkPicture = 14
	}

	/// <summary>
	/// Values specifying the alignment of the text of an object.
	/// </summary>
	public enum Alignment
	{
		Left = 0,
		Right = 1,
		Center = 2
	}
}
