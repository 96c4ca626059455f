/*
 * Wraps one named graph inside a DataWindow and turns its native calls into typed results and
 * exceptions. Most members first verify the parent DataWindow, then call SF, or SVC for completion
 * status, with the DataWindow pointer and the graph name. Many calls take a series number, so the
 * name is first resolved with FindSeries. A result above -1 counts as success, and anything else
 * becomes an exception. Style reads build GraphSeriesStyle or GraphDataStyle one attribute at a
 * time, and style writes push each attribute back in a fixed order, stopping at the first failure.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using DataWindowInterop;

namespace Sybase.DataWindow
{
	public class GraphicObjectGraph : GraphicObject 
	{		
		internal GraphicObjectGraph()
		{
		}

		internal GraphicObjectGraph(IDataWindowBase IDW, SemanticFunctions SF, Services given_SVC, string Name) : base (IDW, SF, Name)
		{
			this.SVC = given_SVC;
		}

		/// <summary>
		/// Used only by Created; every other graph call here goes through SF.
		/// </summary>
		private Services SVC;

		#region Properties

		public bool Created
		{
			get
			{
				VerifyParentDataWindow();
				int result = 0;
				bool created = false;

				// PBDWERROR becomes an exception, so a returned false means the call succeeded and
				// reported the graph as not completed.
				result = SVC.IsGraphCompleted(m_pDW, m_Name, ref created);

				if (result == Constant.PBDWERROR)
					throw new InvalidOperationException("Graph " + m_Name + " is invalid.");
				else
					return created;
			}
		}


		public GraphType Type
		{
			get
			{
				VerifyParentDataWindow();
				// Describe returns the graph type as integer text; null, empty or "!" is treated
				// as failure, and text that is not an integer makes int.Parse throw
				// FormatException.
				String typestring = SF.Describe(m_pDW, m_Name + ".GRAPHTYPE");

				if ((typestring != null) && (typestring != string.Empty) && (typestring != "!"))
				{
					int t = int.Parse(typestring);
					return (GraphType)t;
				}
				else
				{
					throw new InvalidOperationException("Graph type unrecognizable");
				}
			}
		}

		public int CategoryCount
		{
			get
			{
				VerifyParentDataWindow();
				return SF.CategoryCount(m_pDW, m_Name);
			}
		}

		public int SeriesCount
		{
			get
			{
				VerifyParentDataWindow();
				return SF.SeriesCount(m_pDW, m_Name);
			}
		}

		public GraphObjectAtPointer GraphObjectUnderMouse
		{
			get
			{
				return(GetObjectAtPointer());
			}
		}
		#endregion

		#region Public Methods

		public string GetCategoryName(int CategoryNumber)
		{
			VerifyParentDataWindow();

			// Accepts 0 through CategoryCount inclusive; CategoryCount is queried again on each
			// call, so a graph with 5 categories allows 0 to 5.
			if ((CategoryNumber < 0) || (CategoryNumber > CategoryCount))
				throw new ArgumentOutOfRangeException("CategoryName");

			return SF.CategoryName(m_pDW, m_Name, CategoryNumber);
		}

		public void Copy()
		{
			int result = -1;
			VerifyParentDataWindow();

			// A negative result becomes MethodFailureException.
			result = SF.Clipboard(m_pDW, m_Name);

			if (result <= -1)
				throw new MethodFailureException("Copy", result);
		}

		public int GetSeriesDataCount(string SeriesName)
		{
			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			int seriesDataCount = SF.DataCount(m_pDW, m_Name, SeriesName);
			// A count below 1 throws, so a series with no data points is reported the same way as
			// an unknown series.
			if (seriesDataCount < 1)
				throw new ArgumentException();
			return seriesDataCount;
		}

	
		public int GetCategoryNumber(double CategoryValue)
		{
			int result = -1;
			VerifyParentDataWindow();

			// Unlike the series lookups, a result of 0 is returned as a valid category number;
			// only negative results throw.
			result = SF.FindCategory(m_pDW, m_Name, CategoryValue);

			if (result > -1)
				return result;
			else
				throw new ArgumentException("GetCategory specified an invalid category value.","CategoryValue");
		}

		public int GetCategoryNumber(string CategoryValue)
		{
			int result = -1;

			if (CategoryValue == null)
				throw new ArgumentNullException("CategoryValue");

			VerifyParentDataWindow();

			// Same contract as the double overload, with null rejected before the parent check.
			result = SF.FindCategory(m_pDW, m_Name, CategoryValue);

			if (result > -1)
				return result;
			else
				throw new ArgumentException("GetCategory specified an invalid category value.","CategoryValue");	
		}

		public int GetCategoryNumber(DateTime CategoryValue)
		{
			int result = -1;
			VerifyParentDataWindow();

			result = SF.FindCategory(m_pDW, m_Name, CategoryValue);

			if (result > -1)
				return result;
			else
				throw new ArgumentException("GetCategory specified an invalid category value.","CategoryValue");	
		}

		public int GetSeriesNumber(string SeriesName)
		{
			int result = -1;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();

			// Any result above -1, including 0, is returned; negative results throw. Callers that
			// need a usable series reject values below 1 themselves.
			result = SF.FindSeries(m_pDW, m_Name, SeriesName);

			if (result > -1)
				return result;
			else				
				throw new MethodFailureException("GetSeriesNumber", result);
		}

		public DateTime GetDataDateTime(string SeriesName,int DataPoint,Axis Axis)
		{
			DateTime d = DateTime.MinValue;
			int result = -1;
			int series = 0;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			// A result of 0 or less is rejected as an invalid name; the data call takes the series
			// number, not the name.
			series = SF.FindSeries(m_pDW, m_Name, SeriesName);
			if (series < 1)
				throw new ArgumentException("Invalid SeriesName specified.");

			// Axis is passed as its short value; the date comes back through d and is returned
			// only when result is above -1.
			result = SF.GetDataDateTime(m_pDW, m_Name, series, DataPoint, (short)Axis, out d);

			if (result > -1)
				return d;
			else			
				throw new MethodFailureException("GetDataDateTime", result);
		}

		public double GetDataDouble(string SeriesName,int DataPoint,Axis Axis)
		{
			double d = 0;
			int result = -1;
			int series = 0;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			series = SF.FindSeries(m_pDW, m_Name, SeriesName);
			if (series < 1)
				throw new ArgumentException("Invalid SeriesName specified.");

			// Same steps as GetDataDateTime, with the point read as a number.
			result = SF.GetDataNumber(m_pDW, m_Name, series, DataPoint, (short)Axis, out d);

			if (result > -1)
				return d;
			else			
				throw new MethodFailureException("GetDataDouble", result);
		}

		/// <summary>
		/// Backs GraphDataStyle.PieExplosionPercentage: resolves the series number, then reads the
		/// explode percentage of one data point.
		/// </summary>
		internal int GetPieExplodePercentage(string SeriesName, int DataPoint)
		{
			int p = 0;
			int result = -1;
			int series = 0;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			series = SF.FindSeries(m_pDW, m_Name, SeriesName);

			if (series < 1)
				throw new ArgumentException("Invalid SeriesName specified.");

			result = SF.GetDataPieExplode(m_pDW, m_Name, series, DataPoint, out p);

			if (result > -1)
				return p;
			else			
				throw new MethodFailureException("GetPieExplodePercentage", result);
		}

		public GraphDataStyle GetDataStyle(string SeriesName, int DataPoint)
		{
			int result = -1;	
			int color = 0;
			int symbol = 0;
			int series = 0;
			short fillstyle = 0;
			short linestyle = 0;
			short linewidth = 0;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			series = SF.FindSeries(m_pDW, m_Name, SeriesName);
			if (series < 1)
				throw new ArgumentException("GetDataStyle specified an invalid series name.");

			// Index 0 to 3 selects foreground, background, shade and line color in turn; color is
			// reused through ref and converted each time by Shared.GetColorFromPB.
			result = SF.GetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)0,ref color);
			// Created after the first read but returned only if all seven reads succeed, so a
			// caller never receives a partly filled style.
			GraphDataStyle gds = new GraphDataStyle (SeriesName, this,DataPoint);
			if (result > -1)
				gds.ForegroundColor = Shared.GetColorFromPB(color);
			else
				throw new MethodFailureException("GetDataStyle - Foreground color",result);

			result = SF.GetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)1,ref color);
			if (result > -1)
				gds.BackgroundColor = Shared.GetColorFromPB(color);
			else
				throw new MethodFailureException("GetDataStyle - Background color",result);

			result = SF.GetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)2,ref color);
			if (result > -1)
				gds.ShadeColor = Shared.GetColorFromPB(color);
			else
				throw new MethodFailureException("GetDataStyle - Shade color",result);

			result = SF.GetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)3,ref color);
			if (result > -1)
				gds.LineColor = Shared.GetColorFromPB(color);
			else
				throw new MethodFailureException("GetDataStyle - Line color",result);
                				
			result = SF.GetDataStyleFill(m_pDW, m_Name,series,DataPoint,ref fillstyle);
			if (result > -1)
				gds.FillStyle = (FillStyle)fillstyle;
			else
				throw new MethodFailureException("GetDataStyle - Fill style",result);

			// One call returns both line style and width.
			result = SF.GetDataStyleLine(m_pDW, m_Name,series,DataPoint, out linestyle, out linewidth);
			if (result > -1)
			{
				gds.LineStyle = (LineStyle)linestyle;
				gds.LineWidth = linewidth;
			}
			else
				throw new MethodFailureException("GetDataStyle - Line style and width",result);

			result = SF.GetDataStyleSymbol(m_pDW, m_Name,series,DataPoint,ref symbol);
			if (result > -1)
				gds.SymbolStyle = (SymbolStyle)symbol;
			else
				throw new MethodFailureException("GetDataStyle - Symbol style",result);

			return gds;
		}


		public GraphSeriesStyle GetSeriesStyle(string SeriesName)
		{
			int result = -1;	
			int color = 0;
			int symbol = 0;
			int series = 0;
			int fillstyle = 0;
			short linestyle = 0;
			short linewidth = 0;
			bool overlay = false;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			VerifyParentDataWindow();
			// GetSeriesNumber already throws on negative results, so this check only adds
			// rejection of 0. The style calls below take the name, not the number.
			series = GetSeriesNumber(SeriesName);
			if (series < 1)
				throw new ArgumentException("SeriesName was invalid",SeriesName);

			result = SF.GetSeriesStyleColor(m_pDW, m_Name, SeriesName, (short) 0, ref color);
			// Uses the same color indices 0 to 3 as GetDataStyle and adds an overlay read at the
			// end; fillstyle is an int here rather than a short.
			GraphSeriesStyle gss = new GraphSeriesStyle (SeriesName, this);
			if (result > -1)
                gss.ForegroundColor = Shared.GetColorFromPB (color);
			else
				throw new MethodFailureException("GetSeriesStyle - Foreground color",result);

			result = SF.GetSeriesStyleColor(m_pDW, m_Name, SeriesName, (short) 1, ref color);
			if (result > -1)
                gss.BackgroundColor = Shared.GetColorFromPB (color);
			else
				throw new MethodFailureException("GetSeriesStyle - Background color",result);

			result = SF.GetSeriesStyleColor(m_pDW, m_Name, SeriesName, (short) 2, ref color);
			if (result > -1)
                gss.ShadeColor = Shared.GetColorFromPB (color);
			else
				throw new MethodFailureException("GetSeriesStyle - Shade color",result);

			result = SF.GetSeriesStyleColor(m_pDW, m_Name, SeriesName, (short) 3, ref color);
			if (result > -1)
                gss.LineColor = Shared.GetColorFromPB (color);
			else
				throw new MethodFailureException("GetSeriesStyle - Line color",result);
                				
			result = SF.GetSeriesStyleFill(m_pDW, m_Name, SeriesName, ref fillstyle);
			if (result > -1)
				gss.FillStyle = (FillStyle)fillstyle;
			else
				throw new MethodFailureException("GetSeriesStyle - Fill style",result);

			result = SF.GetSeriesStyleLine(m_pDW, m_Name, SeriesName, out linestyle, out linewidth);
			if (result > -1)
			{
				gss.LineStyle = (LineStyle)linestyle;
				gss.LineWidth = linewidth;
			}
			else
				throw new MethodFailureException("GetSeriesStyle - Line style and width",result);

			result = SF.GetSeriesStyleSymbol(m_pDW, m_Name, SeriesName,ref symbol);
			if (result > -1)
				gss.SymbolStyle = (SymbolStyle)symbol;
			else
				throw new MethodFailureException("GetSeriesStyle - Symbol style",result);

			// Overlay is stored in the field, which GraphSeriesStyle.IsOverlay then returns as is.
			result = SF.GetSeriesStyleOverlay(m_pDW, m_Name, SeriesName, out overlay);
			if (result > -1)
				gss.IsOverlay = overlay;
			else
				throw new MethodFailureException("GetSeriesStyle - IsOverlay",result);

			return gss;
		}

		/// <summary>
		/// Live overlay read behind GraphDataStyle.IsOverlay; it does not verify the parent
		/// DataWindow or look at the result code, and returns whatever overlay value the call
		/// leaves.
		/// </summary>
		internal bool GetSeriesStyleOverlay(string SeriesName)
		{
			bool overlay = false;
			SF.GetSeriesStyleOverlay(m_pDW, m_Name, SeriesName, out overlay);
			return overlay;			
		}
		#endregion
		#region Private Methods

		private GraphObjectAtPointer GetObjectAtPointer()
		{
			int seriesnum = 0; 
			int datapoint = 0; 
			int type = 0;

			VerifyParentDataWindow();
			// All three values come back through ref; the series number is then turned into a name
			// with SeriesName.
			SF.ObjectAtPointer(m_pDW, m_Name, ref seriesnum, ref datapoint, ref type);

			// -1 is folded into 0 so the cast to GraphObjectType yields its zero-valued member
			// rather than -1.
			if (type == -1)
				type = 0;

			String seriesname = SF.SeriesName(m_pDW, m_Name, seriesnum);

			GraphObjectAtPointer g = new GraphObjectAtPointer((GraphObjectType)type, datapoint, seriesname);
			return g;
		}

		private void SaveAs(String FileName,FileSaveAsType SaveAsType,FileSaveAsEncoding Encoding,bool IncludeHeaders)
		{
			int result = -1;

			// Enum arguments are passed as their integer values; a negative result throws.
			result = SF.SaveAs(m_pDW, m_Name,FileName,(int)SaveAsType,(int)Encoding,IncludeHeaders);

			if (result > -1)
				return;
			else			
				throw new MethodFailureException("SaveAs", result);
		}



		public string GetSeriesName(int SeriesNumber)
		{
			// Reading SeriesCount already verifies the parent DataWindow, so the range check can
			// come first; valid numbers run from 0 to SeriesCount inclusive.
			if ((SeriesNumber < 0) || (SeriesNumber > SeriesCount))
				throw new ArgumentOutOfRangeException("SeriesNumber",SeriesNumber.ToString(),"Invalid SeriesNumber.");

			VerifyParentDataWindow();

			return SF.SeriesName(m_pDW, m_Name, SeriesNumber);
		}

		internal void SetPieExplodePercentage(string SeriesName, int DataPoint, int Percentage)
		{
			int result = -1;
			int series = 0;

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			// No parent DataWindow check here; the GraphDataStyle setter that calls this runs
			// VerifyGraphicObject first.
			series = SF.FindSeries(m_pDW, m_Name, SeriesName);
			if (series < 1)
				throw new ArgumentException("Invalid SeriesName specified.");

			result = SF.SetPieExplode(m_pDW, m_Name, series, DataPoint, Percentage);

			if (result > -1)
				return;
			else			
				throw new MethodFailureException("SetPieExplodePercentage", result);
		}



		public void SetDataStyle(GraphDataStyle DataStyle)
		{
			// Writes to the data point stored in the style itself.
			SetDataStyle(DataStyle,DataStyle.DataPoint);
		}

		public void SetDataStyle(GraphDataStyle DataStyle, int DataPoint)
		{
			int result = -1;	
			int color = 0;
			int series  = 0;

			VerifyParentDataWindow();
			// The series comes from the style's name while the point comes from the DataPoint
			// argument, so one style can be applied to another point of the same series. The found
			// series number is used without a range check.
			series = SF.FindSeries(m_pDW, m_Name, DataStyle.SeriesName);

			color = Shared.GetPBColor(DataStyle.ForegroundColor);			
			// Writes go in the order colors 0 to 3, fill, line, symbol; a failure throws at once,
			// and the attributes written before it stay changed in the graph.
			result = SF.SetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)0,color);			
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Foreground color",result);

			color = Shared.GetPBColor(DataStyle.BackgroundColor);			
			result = SF.SetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)1,color);
            if (result < 0)
				throw new MethodFailureException("SetDataStyle - Background color",result);
			
			color = Shared.GetPBColor(DataStyle.ShadeColor);
			result = SF.SetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)2,color);	
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Shade color",result);

			color = Shared.GetPBColor(DataStyle.LineColor);
			result = SF.SetDataStyleColor(m_pDW, m_Name,series,DataPoint,(short)3,color);	
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Line color",result);
                				
			result = SF.SetDataStyleFill(m_pDW, m_Name, series, DataPoint, (int)DataStyle.FillStyle);
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Fill style",result);

			result = SF.SetDataStyle(m_pDW, m_Name, series, DataPoint, (short)DataStyle.LineStyle, DataStyle.LineWidth);
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Line style and width",result);

			result = SF.SetDataStyleSymbol(m_pDW, m_Name, series, DataPoint, (short)DataStyle.SymbolStyle);
			if (result < 0)
				throw new MethodFailureException("SetDataStyle - Symbol style",result);
		}

		public void SetSeriesStyle(GraphSeriesStyle SeriesStyle)
		{
			// Writes back to the series the style was read from.
			SetSeriesStyle(SeriesStyle,SeriesStyle.SeriesName);
		}

		public void SetSeriesStyle(GraphSeriesStyle SeriesStyle, string SeriesName)
		{
			int result = -1;	
			int color = 0;	
			VerifyParentDataWindow();

			if (SeriesName == null)
				throw new ArgumentNullException("SeriesName");

			// The style goes to the SeriesName argument, so a style read from series A can be
			// copied onto series B.
			int series = GetSeriesNumber(SeriesName);
			if (series < 1)
				throw new ArgumentException("SeriesName was invalid",SeriesName);
			
			color = Shared.GetPBColor(SeriesStyle.ForegroundColor);
			result = SF.SetSeriesStyleColor(m_pDW, m_Name, SeriesName,(short)0,color);			
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Foreground color",result);
			
			color = Shared.GetPBColor(SeriesStyle.BackgroundColor);
			result = SF.SetSeriesStyleColor(m_pDW, m_Name, SeriesName,(short)1,color);
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Background color",result);
            			
			color = Shared.GetPBColor(SeriesStyle.ShadeColor);
			result = SF.SetSeriesStyleColor(m_pDW, m_Name, SeriesName,(short)2,color);	
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Shade color",result);

			color = Shared.GetPBColor(SeriesStyle.LineColor);
			result = SF.SetSeriesStyleColor(m_pDW, m_Name, SeriesName,(short)3,color);	
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Line color",result);

			// Overlay is written right after the colors and before fill, line and symbol; as in
			// SetDataStyle, a failure stops the sequence with earlier writes already applied.
			result = SF.SetSeriesStyleOverlay(m_pDW, m_Name, SeriesName,SeriesStyle.IsOverlay);	
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - IsOverlay",result);
                				
			result = SF.SetSeriesStyleFill(m_pDW, m_Name, SeriesName, (int)SeriesStyle.FillStyle);
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Fill style",result);

			result = SF.SetSeriesStyleLine(m_pDW, m_Name, SeriesName,(short)SeriesStyle.LineStyle,SeriesStyle.LineWidth);
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Line style and width",result);

			result = SF.SetSeriesStyleSymbol(m_pDW, m_Name, SeriesName,(int)SeriesStyle.SymbolStyle);
			if (result < 0)
				throw new MethodFailureException("SetSeriesStyle - Symbol style",result);
		}

		#endregion

		#region Overrides

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override string ToString()
		{
            // The base type name followed by the graph name in braces.
            var returnString = new StringBuilder(base.ToString());
            _ = returnString.Append("{");
			_ = returnString.Append("Name=" + m_Name);
			_ = returnString.Append("}");
			return returnString.ToString();
		}
		#endregion
	}
}
