// Stand-in for the small types of the engine bridge: column data types, colors, constants.
namespace DataWindowInterop
{
	using System.Drawing;

	/// <summary>
	/// Column data types; the two names of one type have the same value.
	/// </summary>
	public enum DWDataType
	{
		Unknown = 0,
		String = 1,
		StringColumn = String,
		Char = 2,
		Integer = 3,
		LongColumn = Integer,
		UnsignedInteger = 4,
		ULongColumn = UnsignedInteger,
		Decimal = 5,
		DecimalColumn = Decimal,
		Double = 6,
		DoubleColumn = Double,
		Real = 7,
		RealColumn = Real,
		Date = 8,
		DateTime = 9,
		DateTimeColumn = DateTime,
		Time = 10,
		Blob = 11
	}

	/// <summary>
	/// Colors as the engine holds them: an int <c>0x00BBGGRR</c>.
	/// </summary>
	public static class ColorHelper
	{
		public static int ColorToPBColor(Color color)
		{
			return color.R | (color.G << 8) | (color.B << 16);
		}

		public static Color PBColorToColor(int color)
		{
			return Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
		}
	}

	/// <summary>Return values of the engine.</summary>
	public static class Constant
	{
		public const int PBDWERROR = -1;
	}
}
