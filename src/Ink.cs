using System;
using System.Drawing;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents Ink editstyle
	/// </summary>
	public class Ink : EditStyleBase
	{
		internal Ink(string given_Name, IntPtr given_pDW, DataWindowInterop.SemanticFunctions given_SF) : base(given_Name, given_pDW, given_SF)
		{
			// The name is rebuilt from given_Name, replacing any suffix the base constructor
			// added.
			m_Name = given_Name + ".INK.";
		}

		/// <summary>
		/// Specifies whether ink displays with anti-aliasing.
		/// </summary>
		public bool AntiAliased
		{
			get
			{
				return GetBoolean("ANTIALIASED");
			}
			set
			{
				SetBoolean("ANTIALIASED=", value);
			}
		}

		/// <summary>
		/// Specifies the pen color. 
		/// </summary>
		public Color Color
		{
			get
			{
				return GetInkColor("COLOR");
			}
			set
			{
				SetInkColor("COLOR=", value);
			}
		}

		/// <summary>
		/// Uses Bezier curve equations to smooth the lines of captured ink.
		/// </summary>
		public bool FitToCurve
		{
			get
			{
				return GetBoolean("FITTOCURVE");
			}
			set
			{
				SetBoolean("FITTOCURVE=", value);
			}
		}

		/// <summary>
		/// Specifies the pen height, in pixels, for capturing ink.
		/// </summary>
		public int Height
		{
			get
			{
				return GetInt32("HEIGHT");
			}
			set
			{
				SetInt32("HEIGHT=", value);
			}
		}

		/// <summary>
		/// Determines whether pen pressure is used when capturing ink.
		/// </summary>
		public bool IgnorePressure
		{
			get
			{
				return GetBoolean("IGNOREPRESSURE");
			}
			set
			{
				SetBoolean("IGNOREPRESSURE=", value);
			}
		}

		/// <summary>
		/// Specifies the shape of the pen tip.
		/// </summary>
		public InkPenTip PenTip
		{
			get
			{
				string result = SF.Describe(m_pDW, m_Name + "PENTIP");
				// Only "0" maps to Ball. Any other answer, including an error answer, is read as
				// Rectangle.
				if (result == "0") 
					return InkPenTip.Ball;

				return InkPenTip.Rectangle;
			}
			set
			{
				// Every tip other than Ball is written as 1, so any further enum values would be
				// stored as Rectangle.
				if (value == InkPenTip.Ball)
					SF.Modify(m_pDW ,m_Name + "PENTIP=0");
				else
					SF.Modify(m_pDW ,m_Name + "PENTIP=1");
			}
		}

		/// <summary>
		/// Specifies the transparency level of the ink.
		/// </summary>
		/// <remarks>
		/// Values can be from 0-255, but values greater than 255 will be changed to 255.
		/// </remarks>
		public int Transparency
		{
			get
			{
				return GetInt32("TRANSPARENCY");
			}
			set
			{
				// Only values above 255 are clamped. Negative values are passed through unchanged.
				if (value > 255)
					value = 255;

				SetInt32("TRANSPARENCY=", value);
			}
		}

		/// <summary>
		/// Specifies the pen width, in pixels, for capturing ink.
		/// </summary>
		public int Width
		{
			get
			{
				return GetInt32("WIDTH");
			}
			set
			{
				SetInt32("WIDTH=", value);
			}
		}

		protected Color GetInkColor(string property)
		{
			string result = SF.Describe(m_pDW, m_Name + property);
			// int.Parse throws if Describe returns something non-numeric. The integer is converted
			// back to a Color by Shared.GetColorFromPB.
			int colorRef = int.Parse(result);
			return Shared.GetColorFromPB(colorRef);
		}

		protected void SetInkColor(string property, Color color)
		{
			int colorRef = Shared.GetPBColor(color);
			// The property argument already carries its trailing "=", so the color integer is
			// appended directly.
			SF.Modify(m_pDW, m_Name + property + colorRef.ToString());
		}
	}
}
