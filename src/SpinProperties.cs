using System;
using System.Text;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Represents edit spin properties
	/// </summary>
	public class SpinProperties
	{
		private string m_Name;
		private IntPtr m_pDW;
		private DataWindowInterop.SemanticFunctions SF;
		private Int16 m_Increment;
		private string m_Minimum;
		private string m_Maximum;

		/// <summary>
		/// The constructor reads the stored spin range right away, so Minimum and Maximum have
		/// cached values before either setter pairs them into one SPINRANGE string.
		/// </summary>
		internal SpinProperties(IntPtr pDW, string given_Name, DataWindowInterop.SemanticFunctions given_SF)
		{
			m_Name = given_Name;
			m_pDW = pDW;
			SF = given_SF;
			GetMinMax();
			m_Increment = 0;
		}

		
		public Int16 Increment
		{
			get
			{
				string increment = SF.Describe(m_pDW, m_Name + "SPININCR");
				// Int16.Parse throws if Describe returns a non-numeric answer, such as "?".
				return Int16.Parse(increment);
			}
			set
			{
				// The cached increment is what ToString reports. It stays 0 until this setter
				// runs, whatever the grid holds.
				m_Increment = value;
				SF.Modify(m_pDW, m_Name + "SPININCR=" + m_Increment.ToString());
			}
		}

		public string Minimum
		{
			get
			{
				// "?" is the Describe answer this class treats as no range set. It maps to an
				// empty string.
				string range = SF.Describe(m_pDW, m_Name + "SPINRANGE");
				
				if (range == "?") 
					return string.Empty;

				string[] ranges = range.Split('~');
				m_Minimum = ranges[0];
				return m_Minimum;
			}
			set
			{
				m_Minimum = value;
				// The range is written only when the other bound is already known. Otherwise
				// setting Minimum just caches the value until Maximum is set.
				if (m_Maximum != string.Empty)
				{
					StringBuilder x = new StringBuilder(m_Name);
					x.Append("SPINRANGE=");
					x.Append("\"");
					x.Append(m_Minimum);
					// In the quoted value each "~~" stands for one tilde, so "1~~~~10" is stored as
					// "1~~10": three fields, with the minimum first and the maximum last.
					x.Append("~~~~");	// X~Y~Z~A~B
					x.Append(m_Maximum);
					x.Append("\"");
					SF.Modify(m_pDW, x.ToString());
				}
				
			}
		}

		// Get and set property Name SPINRANGE: VALUE
		public string Maximum
		{
			get
			{
				string range = SF.Describe(m_pDW, m_Name + "SPINRANGE");
				if (range == "?") 
					return string.Empty;

				string[] ranges = range.Split('~');
				// The getter takes field 2 as the maximum, matching the three-field layout written
				// by the setters.
				m_Maximum = ranges[2];
				return m_Maximum;
			}
			set
			{
				m_Maximum = value;
				// The same pairing rule applies as for Minimum: nothing is sent until the minimum
				// is non-empty.
				if (m_Minimum != string.Empty)
				{
					StringBuilder x = new StringBuilder(m_Name);
					x.Append("SPINRANGE=");
					x.Append("\"");
					x.Append(m_Minimum);
					x.Append("~~~~");	// X~Y~Z~A~B
					x.Append(m_Maximum);
					x.Append("\"");
					SF.Modify(m_pDW, x.ToString());
				}
			}
		}

		private void GetMinMax()
		{
		string range = SF.Describe(m_pDW, m_Name + "SPINRANGE");
			if (range == "?")
			{
				m_Minimum = string.Empty;
				m_Maximum = string.Empty;
			}
			else
			{
				string[] ranges = range.Split('~');
				m_Minimum = ranges[0];
				m_Maximum = ranges[2];
			}
		}

		/// <summary>
		/// The output reports cached values, not a fresh Describe call.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(base.ToString());
			sb.Append(" : ");
			sb.Append("Increment = " +  m_Increment.ToString());
			sb.Append(",");
			sb.Append("Minimum = " + m_Minimum);
			sb.Append(",");
			sb.Append("Maximum = " + m_Maximum);

			return sb.ToString();
		}
	}
}
