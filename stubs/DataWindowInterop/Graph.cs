// Stand-in for the engine's graph functions. Categories and series come from the graph object's
// category and series columns over the primary rows, values from its values column (written
// plain, summed, or as sum, count, avg, min or max(col ...)); series and data-point styles and
// pie explode are kept per graph, series and point. Nothing is drawn, so nothing is under the
// pointer and nothing is copied.
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;

	public partial class SemanticFunctions
	{
		/// <summary>The graph's data: category and series values in order of appearance, and values.</summary>
		private class GraphData
		{
			internal List<object> Categories = new List<object>();
			internal List<string> Series = new List<string>();
			internal Dictionary<string, double> Values = new Dictionary<string, double>();
		}

		private static int GraphColumn(DwObject o, string text)
		{
			if (text == null)
				return 0;
			Match m = Regex.Match(text, @"^\s*\w+\s*\(\s*(\w+)");
			return o.ColumnNumber(m.Success ? m.Groups[1].Value : text.Trim());
		}

		private static GraphData Data(IntPtr pDW, string graph, out DwObject o)
		{
			o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(graph);
			if (e == null || e.Keyword != "graph")
				return null;
			GraphData d = new GraphData();
			int cat = GraphColumn(o, e.Props["category"]);
			int ser = GraphColumn(o, e.Props["series"]);
			int val = GraphColumn(o, e.Props["values"]);
			Match f = Regex.Match(e.Props["values"] ?? "", @"^\s*(\w+)\s*\(");
			string function = f.Success ? f.Groups[1].Value.ToLowerInvariant() : "sum";
			Dictionary<string, List<double>> points = new Dictionary<string, List<double>>();
			foreach (DwRow r in o.Buffers.Rows[0])
			{
				object c = cat > 0 ? r.Values[cat - 1] : null;
				string s = ser > 0 ? Engine.Text(r.Values[ser - 1], o.Columns[ser - 1].Type) ?? "" : (e.Props["values"] ?? "");
				int ci = d.Categories.FindIndex(x => Equals(x, c));
				if (ci < 0)
				{
					d.Categories.Add(c);
					ci = d.Categories.Count - 1;
				}
				if (!d.Series.Contains(s))
					d.Series.Add(s);
				string key = s + "\n" + ci;
				List<double> list;
				if (!points.TryGetValue(key, out list))
					points[key] = list = new List<double>();
				object v = val > 0 ? r.Values[val - 1] : null;
				if (function == "count" && v != null)
					list.Add(1);
				else if (v != null && !(v is string) && !(v is DateTime))
					list.Add(Convert.ToDouble(v, CultureInfo.InvariantCulture));
			}
			// The function of the values expression (sum, count, avg, min, max) decides each value.
			foreach (KeyValuePair<string, List<double>> p in points)
			{
				List<double> list = p.Value;
				double value = list.Count == 0 ? 0 : function == "avg" ? list.Average() : function == "min" ? list.Min() : function == "max" ? list.Max() : list.Sum();
				d.Values[p.Key] = value;
			}
			return d;
		}

		public int CategoryCount(IntPtr pDW, string graph)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			return d == null ? -1 : d.Categories.Count;
		}

		public int SeriesCount(IntPtr pDW, string graph)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			return d == null ? -1 : d.Series.Count;
		}

		public string CategoryName(IntPtr pDW, string graph, int category)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			if (d == null || category < 1 || category > d.Categories.Count)
				return "";
			object c = d.Categories[category - 1];
			return c is DateTime ? Engine.Text(c, "datetime") : Convert.ToString(c, CultureInfo.InvariantCulture);
		}

		public string SeriesName(IntPtr pDW, string graph, int series)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			return d == null || series < 1 || series > d.Series.Count ? "" : d.Series[series - 1];
		}

		public int Clipboard(IntPtr pDW, string graph)
		{
			// This stub always returns -1 and puts nothing on the clipboard. The real Clipboard
			// copies the graph's image to the clipboard and returns 1 when it succeeds.
			return -1;
		}

		public int DataCount(IntPtr pDW, string graph, string series)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			return d == null || !d.Series.Contains(series ?? "") ? -1 : d.Categories.Count;
		}

		private int FindCategory(IntPtr pDW, string graph, Predicate<object> match)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			if (d == null)
				return -1;
			int i = d.Categories.FindIndex(match);
			return i < 0 ? -1 : i + 1;
		}

		public int FindCategory(IntPtr pDW, string graph, double category)
		{
			return FindCategory(pDW, graph, c => c is double && (double)c == category || c is decimal && (double)(decimal)c == category);
		}

		public int FindCategory(IntPtr pDW, string graph, string category)
		{
			return FindCategory(pDW, graph, c => string.Equals(c is DateTime ? Engine.Text(c, "datetime") : Convert.ToString(c, CultureInfo.InvariantCulture), category));
		}

		public int FindCategory(IntPtr pDW, string graph, DateTime category)
		{
			return FindCategory(pDW, graph, c => c is DateTime && (DateTime)c == category);
		}

		public int FindSeries(IntPtr pDW, string graph, string series)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			if (d == null)
				return -1;
			int i = d.Series.IndexOf(series ?? "");
			return i < 0 ? -1 : i + 1;
		}

		private static bool ValidPoint(GraphData d, int series, int dataPoint)
		{
			return d != null && series >= 1 && series <= d.Series.Count && dataPoint >= 1 && dataPoint <= d.Categories.Count;
		}

		public int GetDataNumber(IntPtr pDW, string graph, int series, int dataPoint, short axis, out double value)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			value = 0;
			if (!ValidPoint(d, series, dataPoint))
				return -1;
			if (axis == 0)
			{
				object c = d.Categories[dataPoint - 1];
				if (!(c is double || c is decimal))
					return -1;
				value = Convert.ToDouble(c, CultureInfo.InvariantCulture);
				return 1;
			}
			d.Values.TryGetValue(d.Series[series - 1] + "\n" + (dataPoint - 1), out value);
			return 1;
		}

		public int GetDataDateTime(IntPtr pDW, string graph, int series, int dataPoint, short axis, out DateTime value)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			value = DateTime.MinValue;
			if (!ValidPoint(d, series, dataPoint) || axis != 0 || !(d.Categories[dataPoint - 1] is DateTime))
				return -1;
			value = (DateTime)d.Categories[dataPoint - 1];
			return 1;
		}

		/// <summary>Reads or writes one kept style value; -1 for an unknown graph, series or point.</summary>
		private static int Style(IntPtr pDW, string graph, int series, int dataPoint, string what, int? set, out int value)
		{
			DwObject o;
			GraphData d = Data(pDW, graph, out o);
			value = 0;
			if (d == null || series < 1 || series > d.Series.Count || (dataPoint != 0 && !ValidPoint(d, series, dataPoint)))
				return -1;
			string key = graph + "/" + d.Series[series - 1] + "/" + dataPoint + "/" + what;
			if (set.HasValue)
				o.GraphStyles[key] = set.Value;
			else if (!o.GraphStyles.TryGetValue(key, out value) && dataPoint != 0)
				o.GraphStyles.TryGetValue(graph + "/" + d.Series[series - 1] + "/0/" + what, out value);
			return 1;
		}

		private int SeriesStyle(IntPtr pDW, string graph, string series, string what, int? set, out int value)
		{
			return Style(pDW, graph, FindSeries(pDW, graph, series), 0, what, set, out value);
		}

		public int GetDataPieExplode(IntPtr pDW, string graph, int series, int dataPoint, out int percentage)
		{
			return Style(pDW, graph, series, dataPoint, "explode", null, out percentage);
		}

		public int SetPieExplode(IntPtr pDW, string graph, int series, int dataPoint, int percentage)
		{
			int v;
			return percentage < 0 || percentage > 100 ? -1 : Style(pDW, graph, series, dataPoint, "explode", percentage, out v);
		}

		public int GetDataStyleColor(IntPtr pDW, string graph, int series, int dataPoint, short colorType, ref int color)
		{
			return Style(pDW, graph, series, dataPoint, "color" + colorType, null, out color);
		}

		public int GetDataStyleFill(IntPtr pDW, string graph, int series, int dataPoint, ref short fill)
		{
			int v;
			int rc = Style(pDW, graph, series, dataPoint, "fill", null, out v);
			fill = (short)v;
			return rc;
		}

		public int GetDataStyleLine(IntPtr pDW, string graph, int series, int dataPoint, out short style, out short width)
		{
			int s, w;
			int rc = Style(pDW, graph, series, dataPoint, "line", null, out s);
			Style(pDW, graph, series, dataPoint, "width", null, out w);
			style = (short)s;
			width = (short)w;
			return rc;
		}

		public int GetDataStyleSymbol(IntPtr pDW, string graph, int series, int dataPoint, ref int symbol)
		{
			return Style(pDW, graph, series, dataPoint, "symbol", null, out symbol);
		}

		public int SetDataStyleColor(IntPtr pDW, string graph, int series, int dataPoint, short colorType, int color)
		{
			int v;
			return Style(pDW, graph, series, dataPoint, "color" + colorType, color, out v);
		}

		public int SetDataStyleFill(IntPtr pDW, string graph, int series, int dataPoint, int fill)
		{
			int v;
			return Style(pDW, graph, series, dataPoint, "fill", fill, out v);
		}

		/// <summary>Sets a data point's line style and width.</summary>
		public int SetDataStyle(IntPtr pDW, string graph, int series, int dataPoint, short lineStyle, short lineWidth)
		{
			int v;
			int rc = Style(pDW, graph, series, dataPoint, "line", lineStyle, out v);
			return rc < 0 ? rc : Style(pDW, graph, series, dataPoint, "width", lineWidth, out v);
		}

		public int SetDataStyleSymbol(IntPtr pDW, string graph, int series, int dataPoint, short symbol)
		{
			int v;
			return Style(pDW, graph, series, dataPoint, "symbol", symbol, out v);
		}

		public int GetSeriesStyleColor(IntPtr pDW, string graph, string series, short colorType, ref int color)
		{
			return SeriesStyle(pDW, graph, series, "color" + colorType, null, out color);
		}

		public int GetSeriesStyleFill(IntPtr pDW, string graph, string series, ref int fill)
		{
			return SeriesStyle(pDW, graph, series, "fill", null, out fill);
		}

		public int GetSeriesStyleLine(IntPtr pDW, string graph, string series, out short style, out short width)
		{
			int s, w;
			int rc = SeriesStyle(pDW, graph, series, "line", null, out s);
			SeriesStyle(pDW, graph, series, "width", null, out w);
			style = (short)s;
			width = (short)w;
			return rc;
		}

		public int GetSeriesStyleSymbol(IntPtr pDW, string graph, string series, ref int symbol)
		{
			return SeriesStyle(pDW, graph, series, "symbol", null, out symbol);
		}

		public int GetSeriesStyleOverlay(IntPtr pDW, string graph, string series, out bool overlay)
		{
			int v;
			int rc = SeriesStyle(pDW, graph, series, "overlay", null, out v);
			overlay = v != 0;
			return rc;
		}

		public int SetSeriesStyleColor(IntPtr pDW, string graph, string series, short colorType, int color)
		{
			int v;
			return SeriesStyle(pDW, graph, series, "color" + colorType, color, out v);
		}

		public int SetSeriesStyleOverlay(IntPtr pDW, string graph, string series, bool overlay)
		{
			int v;
			return SeriesStyle(pDW, graph, series, "overlay", overlay ? 1 : 0, out v);
		}

		public int SetSeriesStyleFill(IntPtr pDW, string graph, string series, int fill)
		{
			int v;
			return SeriesStyle(pDW, graph, series, "fill", fill, out v);
		}

		public int SetSeriesStyleLine(IntPtr pDW, string graph, string series, short lineStyle, short lineWidth)
		{
			int v;
			int rc = SeriesStyle(pDW, graph, series, "line", lineStyle, out v);
			return rc < 0 ? rc : SeriesStyle(pDW, graph, series, "width", lineWidth, out v);
		}

		public int SetSeriesStyleSymbol(IntPtr pDW, string graph, string series, int symbol)
		{
			int v;
			return SeriesStyle(pDW, graph, series, "symbol", symbol, out v);
		}

		/// <summary>Nothing is drawn, so nothing is under the pointer: type -1.</summary>
		public void ObjectAtPointer(IntPtr pDW, string graph, ref int series, ref int dataPoint, ref int objectType)
		{
			series = 0;
			dataPoint = 0;
			objectType = -1;
		}
	}
}
