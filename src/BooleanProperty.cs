using System;
using System.Text;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Provides an interface for manipulating boolean properties of DataWindow objects.
	/// </summary>
	public class BooleanProperty : ExpressionBasedProperty
	{
		bool m_YN = false;
		bool m_TF = false;
		bool m_10 = false;
		bool m_CurrentValue = false;

		/// <summary>
		/// The spelling of the first value read (YES/NO, 1/0 or TRUE/FALSE) fixes the format for
		/// the life of this object. Later reads and writes use only that format. If none matches,
		/// all three flags stay false.
		/// </summary>
		internal BooleanProperty(IDataWindowBase IDW, SemanticFunctions SF, string objectName, string property) : base (IDW, SF, objectName, property )
		{
			// Word forms are compared without regard to case, but "1" and "0" must match exactly.
			if(base.Value.ToUpper() == "YES" || base.Value.ToUpper() == "NO")
				m_YN = true;
			else if(base.Value == "1" || base.Value == "0")
				m_10 = true;
			else if(base.Value.ToUpper() == "TRUE" || base.Value.ToUpper() == "FALSE")
				m_TF = true;
		}

		/// <summary>
		/// Returns the current value of the property
		/// </summary>
		public bool Value
		{
			get
			{
				// Any value other than the positive word of the detected format reads as false.
				// With no detected format the cached value is returned, and it stays false.
				if(m_YN)
				{
					if(base.Value.ToUpper() == "YES")
						m_CurrentValue = true;
					else 
						m_CurrentValue = false;
				}
				else if(m_10)
				{
					if(base.Value == "1")
						m_CurrentValue = true;
					else
						m_CurrentValue = false;
				}
				else if(m_TF)
				{
					if(base.Value.ToUpper() == "TRUE")
						m_CurrentValue = true;
					else
						m_CurrentValue = false;
				}
				return m_CurrentValue;
			}
			set
			{
				// Builds a Modify command such as "emp_id.Visible=YES" from the object name,
				// property name and the detected format's spelling.
				StringBuilder s = new StringBuilder( m_Name );
				s.Append( "." );
				s.Append( m_Property );
				s.Append( "=" );

				// When no format was detected, none of the branches below runs, so nothing is
				// sent.
				if(value)
				{
					if(m_YN)
					{
						s.Append("YES");
						SF.Modify(m_pDW, s.ToString());
					}
					else if(m_TF)
					{
						s.Append("TRUE");
						SF.Modify(m_pDW, s.ToString());
					}
					else if(m_10)
					{
						s.Append("1");
						SF.Modify(m_pDW, s.ToString());
					}
				}
				else
				{
					if (m_YN)
					{
						s.Append("NO");
						SF.Modify(m_pDW, s.ToString());
					}
					else if (m_TF)
					{
						s.Append("FALSE");
						SF.Modify(m_pDW, s.ToString());
					}
					else if (m_10)
					{
						s.Append("0");
						SF.Modify(m_pDW, s.ToString());
					}
				}
				// The cached text takes the spelling sent, so the getter reads the new value.
				if (m_YN || m_TF || m_10)
					m_Value = s.ToString().Substring(s.ToString().IndexOf('=') + 1);
			}
		}

		/// <summary>
		/// Gets the value of the property in a specified row
		/// </summary>
		/// <param name="rowNumber">Provide the value of the property in this row</param>
		/// <returns>boolean value of the property</returns>
		public bool ValueInRow( int rowNumber )
		{
			// Unlike the getter, only the exact two spellings of the detected format are
			// recognised here.
			string val = base.ValueInRow( rowNumber );
			if(m_YN)
			{
				if(val.ToUpper() == "YES")
					return true;
				else if(val.ToUpper() == "NO")
					return false;
			}
			else if(m_TF)
			{
				if(val.ToUpper() == "TRUE")
					return true;
				else if(val.ToUpper() == "FALSE")
					return false;
			}
			else if (m_10)
			{
				if(val == "1")
					return true;
				else if (val == "0")
					return false;
			}
			// Unrecognised values, and any value when no format was detected, read as false.
			return false;
		}
	}
}
