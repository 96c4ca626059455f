/*
 * Holds graph style values and describes what sits under the pointer in a graph. GraphSeriesStyle
 * keeps colors, fill, line and symbol settings as plain fields. GraphicObjectGraph fills these
 * fields when it reads a style and reads them back when it applies one. GraphDataStyle adds a data
 * point number, and its IsOverlay and PieExplosionPercentage go to the owning graph on each
 * access, after a weak-reference liveness check. GraphObjectAtPointer carries the hit object's
 * type, data point and series name.
 */
using System;
using System.Drawing;
using System.Text;

namespace Sybase.DataWindow
{
	public class GraphSeriesStyle
	{
		#region Member Variables

		protected String m_SeriesName;
		protected FillStyle m_FillStyle;
		protected LineStyle m_LineStyle;
		protected short m_LineWidth;
		protected SymbolStyle m_SymbolStyle;
		protected Color m_ForegroundColor;
		protected Color m_BackgroundColor;
		protected Color m_ShadeColor;
		protected Color m_LineColor;
		protected bool m_IsOverlay;
		/// <summary>
		/// Owning graph used by the live reads and writes in GraphDataStyle; the same graph is also
		/// held weakly in m_refParentGOB for the liveness check.
		/// </summary>
		protected GraphicObjectGraph m_GOB;
		protected WeakReference m_refParentGOB;

		#endregion

		#region Constructors

		internal GraphSeriesStyle(String SeriesName, GraphicObjectGraph GOB)
		{
			m_SeriesName = SeriesName;
			m_GOB = GOB;

			m_refParentGOB = new WeakReference(GOB);
		}
		#endregion

		#region Properties
		
		internal String SeriesName
		{
			get
			{
				return(m_SeriesName);
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Throws InvalidOperationException once the weak reference reports the graph collected;
		/// with no weak reference it passes silently. Each live access in GraphDataStyle calls this
		/// first.
		/// </summary>
		protected internal void VerifyGraphicObject()
		{
		    if (null != m_refParentGOB && !m_refParentGOB.IsAlive)
			{
				throw new System.InvalidOperationException("The parent GraphicObjectGraph has become invalid.");
			}
		}

		#endregion

		#region Property Accessors

		public FillStyle FillStyle
		{
			get
			{
				return m_FillStyle;
			}
			set
			{
				m_FillStyle = value;
			}
		}

		public LineStyle LineStyle
		{
			get
			{
				return m_LineStyle;
			}
			set
			{
				m_LineStyle = value;
			}
		}

		public short LineWidth
		{
			get
			{
				return m_LineWidth;
			}
			set
			{
				m_LineWidth = value;
			}
		}

		public Color ForegroundColor
		{
			get
			{
				return m_ForegroundColor;
			}
			set
			{
				m_ForegroundColor = value;
			}
		}

		public Color BackgroundColor
		{
			get
			{
				return m_BackgroundColor;
			}
			set
			{
				m_BackgroundColor = value;
			}
		}

		public Color ShadeColor
		{
			get
			{
				return m_ShadeColor;
			}
			set
			{
				m_ShadeColor = value;
			}
		}

		public Color LineColor
		{
			get
			{
				return m_LineColor;
			}
			set
			{
				m_LineColor = value;
			}
		}

		public SymbolStyle SymbolStyle
		{
			get
			{
				return m_SymbolStyle;
			}
			set
			{
				m_SymbolStyle = value;
			}
		}

		/// <summary>
		/// Virtual so GraphDataStyle can replace the getter with a live query; the setter here only
		/// stores the field.
		/// </summary>
		public virtual bool IsOverlay
		{
			get
			{
				return m_IsOverlay;
			}
			set
			{
				m_IsOverlay = value;
			}
		}

		#endregion
	}

	public class GraphDataStyle : GraphSeriesStyle
	{
		#region Member Variables

		protected int m_DataPoint;
		protected short m_PieExplosionPercentage;

		#endregion

		#region Constructors

		internal GraphDataStyle(String DataName, GraphicObjectGraph GOB, int DataPoint):base(DataName,GOB)
		{
			m_DataPoint = DataPoint;
		}

		#endregion

		#region Properties

		internal int DataPoint
		{
			get
			{
				return m_DataPoint;
			}
		}

		#endregion

		/// <summary>
		/// Only the getter is overridden: it asks the graph by series name each time, while the
		/// setter inherited from GraphSeriesStyle still just stores m_IsOverlay.
		/// </summary>
		public override bool IsOverlay
		{
			get
			{
				VerifyGraphicObject();
				return m_GOB.GetSeriesStyleOverlay(m_SeriesName);
			}
		}
		
		/// <summary>
		/// Not cached: each get and set goes to the graph with this style's series name and data
		/// point, so the value follows the graph rather than this object.
		/// </summary>
		public int PieExplosionPercentage
		{
			get
			{
				VerifyGraphicObject();
				return m_GOB.GetPieExplodePercentage(m_SeriesName,this.m_DataPoint);
			}
			set
			{
				VerifyGraphicObject();
				m_GOB.SetPieExplodePercentage(m_SeriesName, m_DataPoint, value);
			}
		}
	}

	public struct GraphObjectAtPointer
	{
		#region Member Variables

		public GraphObjectType ObjectType;
		public int DataPoint;
		public String SeriesName;

		#endregion

		#region Constructors

		internal GraphObjectAtPointer(GraphObjectType O, int DP, String SN)
		{
			ObjectType = O;
			DataPoint = DP;
			SeriesName = SN;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
            // Starts from the struct's type name and appends
            // {ObjectType=...,DataPoint=3,SeriesName=Sales}; a null SeriesName leaves nothing
            // after its equals sign.
            var returnString = new StringBuilder(base.ToString());
            _ = returnString.Append("{");
			_ = returnString.Append("ObjectType=" + this.ObjectType.ToString() + ",");
            _ = returnString.Append("DataPoint=" + this.DataPoint.ToString() + ",");
            _ = returnString.Append("SeriesName=" + this.SeriesName);
            _ = returnString.Append("}");
			return returnString.ToString();
		}

		#endregion
	}
}
