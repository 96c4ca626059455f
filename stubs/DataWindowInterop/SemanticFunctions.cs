// Stand-in for the native engine's semantic functions: objects, properties, rows and items.
// Every member works on the in-memory state of Engine; return codes are those the library tests
// (0 ok, -1 bad row, -2 bad column, -4 bad type, -5 bad argument, -6 null, -7 bad expression).
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// The engine's functions on a DataWindow handle. Instances hold no state of their own.
	/// </summary>
	public partial class SemanticFunctions
	{
		public SemanticFunctions()
		{
		}

		#region Object, syntax and properties

		public IntPtr Create(string syntax, ref string error)
		{
			try
			{
				return Engine.Add(Engine.Parse(syntax));
			}
			catch (FormatException e)
			{
				error = e.Message;
				return IntPtr.Zero;
			}
		}

		private static readonly string[] s_NumberKeys = { "x", "y", "width", "height", "alignment", "border", "color", "background.color", "limit", "lines", "percentwidth", "columns", "spinincr", "transparency", "pentip", "backcolor", "collectionmode", "editmode", "erasermode", "eraserwidth", "marginx", "marginy", "picturesizemode", "indent", "defaultexpandtolevel", "stateiconalignmode", "protect", "tabsequence" };
		private static readonly string[] s_YesNoKeys = { "autohscroll", "autovscroll", "nilisnull", "required", "vscrollbar", "hscrollbar", "hsplitscroll", "autoselect", "displayonly", "focusrectangle", "password", "allowedit", "showlist", "useasborder", "sorted", "autoretrieve", "autoskip", "readonly", "useformat", "3d", "lefttext", "scale", "antialiased", "fittocurve", "ignorepressure", "autoerase", "dynamicrendering", "highcontrastink", "inkenabled", "showconnectlines", "showleafnodeconnectlines", "showtreenodeicon" };
		private static readonly string[] s_PrintYesNo = { "buttons", "canusedefaultprinter", "cliptext", "collate", "preview", "preview.buttons", "preview.outline", "preview.rulers", "prompt" };
		private static readonly string[] s_Groups = { "edit", "ddlb", "dddw", "editmask", "checkbox", "radiobuttons", "inkedit", "ink", "inkpic", "background", "font", "tree", "leaf", "print", "preview", "page", "paper", "margin", "custompage", "columns", "table", "header", "detail", "summary", "footer", "selected" };
		private static readonly string[] s_OtherKeys = { "text", "tag", "format", "filename", "dataobject", "expression", "initial", "style", "coltype", "name", "type", "values", "validation", "dbname", "id", "band", "on", "off", "other", "datacolumn", "displaycolumn", "mask", "case", "spinrange", "visible", "graphtype", "processing", "units", "syntax", "select", "update", "retrieve", "count", "nested", "filter", "sort", "category", "series", "rows", "mode", "face", "weight", "italic", "underline", "pointer", "key", "expandedtreenodeiconname", "collapsedtreenodeiconname", "treenodeiconname", "documentname", "printername", "range", "rangeinclude", "copies", "duplex", "orientation", "size", "source", "zoom", "quality", "length", "bottom", "left", "right", "top", "outline", "rulers" };

		public string Describe(IntPtr pDW, string expression)
		{
			DwObject o = Engine.Get(pDW);
			if (expression == null)
				return "!";
			string expr = expression.Trim();
			if (o == null)
				return expr.Equals("DATAWINDOW.COLUMN.COUNT", StringComparison.OrdinalIgnoreCase) ? "0" : "!";
			if (expr.StartsWith("evaluate(", StringComparison.OrdinalIgnoreCase))
				return Evaluate(o, expr);
			int dot = expr.IndexOf('.');
			if (dot < 0)
				return "!";
			string name = expr.Substring(0, dot);
			string prop = expr.Substring(dot + 1).ToLowerInvariant();
			DwEntry e = o.Find(name);
			int colNo = o.ColumnNumber(name);
			if (e == null && colNo == 0)
				return "!";
			string computed = Computed(o, e, colNo, prop);
			if (computed != null)
				return computed;
			string v = e == null ? null : e.Props[prop];
			if (v == null && colNo > 0)
				v = o.Columns[colNo - 1].Props[prop];
			if (v != null)
				return v;
			return Known(prop) ? Default(e == null ? "column" : e.Keyword, prop) : "!";
		}

		/// <summary>
		/// Whether a property path that the object does not hold is one the engine knows: group
		/// words such as <c>edit</c> or <c>print</c>, then a property word.
		/// </summary>
		private static bool Known(string prop)
		{
			string[] words = prop.Split('.');
			for (int i = 0; i < words.Length - 1; i++)
				if (Array.IndexOf(s_Groups, words[i]) < 0)
					return false;
			string last = words[words.Length - 1];
			return Array.IndexOf(s_OtherKeys, last) >= 0 || Array.IndexOf(s_NumberKeys, last) >= 0 || Array.IndexOf(s_YesNoKeys, last) >= 0 || Array.IndexOf(s_PrintYesNo, last) >= 0;
		}

		private static string Computed(DwObject o, DwEntry e, int colNo, string prop)
		{
			bool dw = e != null && e.Keyword == "datawindow";
			if (dw)
			{
				switch (prop)
				{
					case "column.count": return o.Columns.Count.ToString();
					case "syntax": return Engine.Write(o);
					case "table.select": return o.SelectSql;
					case "table.filter": return o.Filter.Length == 0 ? "?" : o.Filter;
					case "table.sort": return o.Sort.Length == 0 ? "?" : o.Sort;
					case "table.update": return o.Table["update"] ?? "?";
					case "nested": return o.Entries.Exists(x => x.Keyword == "report") ? "yes" : "no";
					case "type": return "datawindow";
					case "processing": return e.Props["processing"] ?? "0";
				}
				if (prop.StartsWith("table."))
					return o.Table[prop.Substring(6)] ?? "?";
				return null;
			}
			if (prop == "type")
				return e == null ? "column" : e.Keyword;
			if (prop == "name")
				return e != null ? e.Name : o.Columns[colNo - 1].Name;
			if (colNo > 0)
			{
				DwColumn c = o.Columns[colNo - 1];
				switch (prop)
				{
					case "coltype": return c.Type;
					case "id": return colNo.ToString();
					case "dbname": return c.Props["dbname"] ?? c.Name;
					case "values": return c.Props["values"] ?? (e == null ? null : e.Props["values"]) ?? "";
					case "validation": return c.Props["validation"] ?? "?";
					case "edit.style":
						if (e != null && e.Props["edit.style"] != null)
							return e.Props["edit.style"];
						foreach (string style in new string[] { "dddw", "ddlb", "checkbox", "radiobuttons", "editmask", "inkedit" })
							if (e != null && e.Props.Keys.Exists(k => k.StartsWith(style + ".", StringComparison.OrdinalIgnoreCase)))
								return style;
						return "edit";
				}
			}
			return null;
		}

		private static string Default(string keyword, string prop)
		{
			int dot = prop.LastIndexOf('.');
			string last = prop.Substring(dot + 1);
			if (prop.StartsWith("print."))
			{
				string p = prop.Substring(6);
				if (Array.IndexOf(s_PrintYesNo, p) >= 0)
					return "no";
				if (p == "documentname" || p == "filename" || p == "page.range" || p == "printername")
					return "";
				return "0";
			}
			if (prop == "spinrange" || prop.EndsWith(".spinrange"))
				return "?";
			if (last == "visible")
				return "1";
			if (prop == "graphtype")
				return keyword == "graph" ? "7" : "!";
			if (Array.IndexOf(s_NumberKeys, last) >= 0)
				return "0";
			if (Array.IndexOf(s_YesNoKeys, last) >= 0)
				return "no";
			return "?";
		}

		/// <summary>EVALUATE('expr', row): the expression over that row, through System.Data.</summary>
		private static string Evaluate(DwObject o, string expr)
		{
			Engine.Reader rd = new Engine.Reader(expr.Substring(expr.IndexOf('(') + 1));
			rd.SkipSpace();
			string e = rd.Value();
			rd.SkipSpace();
			int row;
			if (!int.TryParse(rd.Value(), out row))
				return "!";
			try
			{
				object[] values = Expressions.Values(o, 0, e);
				if (row < 1 || row > values.Length)
					return "!";
				return System.Convert.ToString(values[row - 1], CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return "!";
			}
		}

		public string Modify(IntPtr pDW, string modification)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return "No DataWindow object.";
			Engine.Reader rd = new Engine.Reader(modification ?? "");
			try
			{
				while (true)
				{
					rd.SkipSpace();
					if (rd.End)
						return "";
					int start = rd.Pos;
					string path = rd.Word();
					if (path.Length == 0)
						throw rd.Error("name expected");
					rd.SkipSpace();
					rd.Expect('=');
					rd.SkipSpace();
					string value = rd.Value();
					int dot = path.IndexOf('.');
					if (dot < 0)
						throw rd.Error("property expected");
					string name = path.Substring(0, dot);
					string prop = path.Substring(dot + 1).ToLowerInvariant();
					DwEntry e = o.Find(name);
					int colNo = o.ColumnNumber(name);
					if (e == null && colNo == 0)
						return "Line 1 Column " + (start + 1) + ": unknown object " + name + ".";
					if (e != null && e.Keyword == "datawindow")
					{
						if (prop == "table.select")
						{
							o.SelectSql = value;
							continue;
						}
						if (prop.StartsWith("table."))
						{
							o.Table[prop.Substring(6)] = value;
							continue;
						}
					}
					if (colNo > 0 && (prop == "validation" || prop == "values"))
					{
						o.Columns[colNo - 1].Props[prop] = value;
						continue;
					}
					if (e == null)
					{
						e = new DwEntry { Keyword = "column" };
						e.Props["name"] = o.Columns[colNo - 1].Name;
						e.Props["id"] = colNo.ToString();
						o.Entries.Add(e);
					}
					e.Props[prop] = value;
				}
			}
			catch (FormatException x)
			{
				return x.Message;
			}
		}

		public void SetPosition(IntPtr pDW, string objectName, string band, bool bringToFront)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(objectName);
			if (e == null)
				return;
			if (!string.IsNullOrEmpty(band))
				e.Props["band"] = band.ToLowerInvariant();
			o.Entries.Remove(e);
			if (bringToFront)
				o.Entries.Add(e);
			else
				o.Entries.Insert(1, e);
		}

		#endregion

		#region Rows and counts

		public int RowCount(IntPtr pDW) { return Count(pDW, 0); }
		public int FilteredCount(IntPtr pDW) { return Count(pDW, 2); }
		public int DeletedCount(IntPtr pDW) { return Count(pDW, 1); }

		private static int Count(IntPtr pDW, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			return o == null ? 0 : o.Buffer(buffer).Count;
		}

		public int ModifiedCount(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return 0;
			return o.Buffers.Rows[0].FindAll(r => r.Status == 1 || r.Status == 3).Count
				+ o.Buffers.Rows[2].FindAll(r => r.Status == 1 || r.Status == 3).Count;
		}

		public int GetRow(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null ? 0 : o.CurrentRow;
		}

		public int SetRow(IntPtr pDW, int row)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || row < 1 || row > o.Buffers.Rows[0].Count)
				return -1;
			o.CurrentRow = row;
			return 0;
		}

		public int InsertRow(IntPtr pDW, int beforeRow, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			List<DwRow> b = o == null ? null : o.Buffer(buffer);
			if (b == null || beforeRow < 0 || beforeRow > b.Count)
				return -1;
			int at = beforeRow == 0 ? b.Count : beforeRow - 1;
			b.Insert(at, o.NewRow());
			if (buffer == 0 && o.CurrentRow == 0)
				o.CurrentRow = 1;
			return at + 1;
		}

		public int DeleteRow(IntPtr pDW, int row, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			List<DwRow> b = o.Buffer(buffer);
			if (row == 0)
				row = o.CurrentRow;
			if (b == null || row < 1 || row > b.Count)
				return -1;
			DwRow r = b[row - 1];
			b.RemoveAt(row - 1);
			if (buffer != 1 && r.Status != 2 && r.Status != 3)
				o.Buffers.Rows[1].Add(r);
			if (buffer == 0 && o.CurrentRow > b.Count)
				o.CurrentRow = b.Count;
			return 1;
		}

		public int RowsCopy(IntPtr pDW, int startRow, int endRow, short fromBuffer, IntPtr target, int beforeRow, short toBuffer)
		{
			return Transfer(pDW, startRow, endRow, fromBuffer, target, beforeRow, toBuffer, false);
		}

		public int RowsMove(IntPtr pDW, int startRow, int endRow, short fromBuffer, IntPtr target, int beforeRow, short toBuffer)
		{
			return Transfer(pDW, startRow, endRow, fromBuffer, target, beforeRow, toBuffer, true);
		}

		private static int Transfer(IntPtr pDW, int startRow, int endRow, short fromBuffer, IntPtr target, int beforeRow, short toBuffer, bool move)
		{
			DwObject o = Engine.Get(pDW);
			DwObject t = Engine.Get(target);
			if (o == null || t == null)
				return -5;
			List<DwRow> from = o.Buffer(fromBuffer);
			List<DwRow> to = t.Buffer(toBuffer);
			if (from == null || to == null || startRow < 1 || endRow < startRow || startRow > from.Count || t.Columns.Count != o.Columns.Count)
				return -5;
			endRow = Math.Min(endRow, from.Count);
			List<DwRow> rows = from.GetRange(startRow - 1, endRow - startRow + 1);
			if (move)
				from.RemoveRange(startRow - 1, rows.Count);
			// Within one buffer, a row number past the moved rows counts them as still in place.
			if (move && from == to && beforeRow > endRow)
				beforeRow -= rows.Count;
			int at = beforeRow < 1 || beforeRow > to.Count ? to.Count : beforeRow - 1;
			bool same = t.Buffers == o.Buffers;
			for (int i = 0; i < rows.Count; i++)
			{
				DwRow r = rows[i];
				if (!move || !same)
				{
					r = r.Clone(t.Buffers.NextId++);
					if (toBuffer != 1)
					{
						r.Status = 3;
						for (int c = 0; c < r.ItemModified.Length; c++)
							r.ItemModified[c] = true;
					}
				}
				to.Insert(at + i, r);
			}
			if (toBuffer == 0 && t.CurrentRow == 0 && to.Count > 0)
				t.CurrentRow = 1;
			if (fromBuffer == 0 && o.CurrentRow > from.Count)
				o.CurrentRow = from.Count;
			return 0;
		}

		public int RowsDiscard(IntPtr pDW, int startRow, int endRow, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			List<DwRow> b = o == null ? null : o.Buffer(buffer);
			if (b == null || startRow < 1 || endRow < startRow || startRow > b.Count)
				return -5;
			b.RemoveRange(startRow - 1, Math.Min(endRow, b.Count) - startRow + 1);
			if (buffer == 0 && o.CurrentRow > b.Count)
				o.CurrentRow = b.Count;
			return 0;
		}

		public int Reset(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			foreach (List<DwRow> b in o.Buffers.Rows)
				b.Clear();
			o.CurrentRow = 0;
			return 1;
		}

		public int ResetUpdate(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			o.Buffers.Rows[1].Clear();
			foreach (List<DwRow> b in o.Buffers.Rows)
				foreach (DwRow r in b)
					MarkNotModified(r);
			return 0;
		}

		private static void MarkNotModified(DwRow r)
		{
			r.Status = 0;
			r.Retrieved = true;
			r.Original = (object[])r.Values.Clone();
			Array.Clear(r.ItemModified, 0, r.ItemModified.Length);
		}

		public bool IsSelected(IntPtr pDW, int row)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.DataWindow;
			return e != null && ("," + e.Props["selected.rows"] + ",").Contains("," + row + ",");
		}

		public int GetNextModifiedRow(IntPtr pDW, int startRow, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			List<DwRow> b = o == null ? null : o.Buffer(buffer);
			if (b == null)
				return -1;
			for (int i = Math.Max(startRow, 0); i < b.Count; i++)
				if (b[i].Status == 1 || b[i].Status == 3 || (buffer == 1 && b[i].Retrieved))
					return i + 1;
			return 0;
		}

		public int GetRowIdFromRow(IntPtr pDW, int row, short buffer, ref IntPtr rc)
		{
			DwObject o = Engine.Get(pDW);
			DwRow r = o == null ? null : o.GetRow(row, buffer);
			return r == null ? -1 : r.Id;
		}

		public int GetRowFromRowID(IntPtr pDW, int rowId, short buffer, ref IntPtr rc)
		{
			DwObject o = Engine.Get(pDW);
			List<DwRow> b = o == null ? null : o.Buffer(buffer);
			if (b == null)
				return -1;
			return b.FindIndex(r => r.Id == rowId) + 1;
		}

		/// <summary>
		/// An empty body in this stub: every argument is ignored and nothing about the view
		/// changes. In the engine, Scroll changes which rows are shown.
		/// </summary>
		public void Scroll(IntPtr pDW, int scrollAction, int row)
		{
		}

		/// <summary>
		/// This stub only checks the handle, the row range against the primary buffer and a
		/// non-negative height, then returns 0. It stores no height, so nothing later reflects the
		/// call. In the engine, SetDetailHeight sets the detail band height of each row in the
		/// range.
		/// </summary>
		public int SetDetailHeight(IntPtr pDW, int startRow, int endRow, int height)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || startRow < 1 || endRow < startRow || endRow > o.Buffers.Rows[0].Count || height < 0)
				return -1;
			return 0;
		}

		#endregion

		#region Columns

		public short GetColumnNumber(IntPtr pDW, string columnName)
		{
			short column = Col(pDW, columnName);
			return column == 0 ? (short)-1 : column;
		}

		public short GetColumn(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null ? (short)0 : o.CurrentColumn;
		}

		public string GetColumnName(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null || o.CurrentColumn < 1 ? "" : o.Columns[o.CurrentColumn - 1].Name;
		}

		public int SetColumn(IntPtr pDW, short column)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || column < 1 || column > o.Columns.Count)
				return -2;
			DwEntry e = o.Find(o.Columns[column - 1].Name);
			if (e != null && e.Props["tabsequence"] == "0")
				return -4;
			o.CurrentColumn = column;
			return 0;
		}

		public int SetColumn(IntPtr pDW, string columnName)
		{
			return SetColumn(pDW, Col(pDW, columnName));
		}

		public DWDataType GetColumnType(IntPtr pDW, short column)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry compute = o == null ? null : ComputeAt(o, column);
			if (compute != null)
			{
				object[] values = ComputedValues(o, compute, 0);
				return values == null ? DWDataType.Unknown : Engine.TypeOf(ComputedType(Array.Find(values, v => v != null)));
			}
			if (o == null || column < 1 || column > o.Columns.Count)
				return DWDataType.Unknown;
			return Engine.TypeOf(o.Columns[column - 1].Type);
		}

		/// <summary>GobString <c>type\tname[\tcolumn]</c> of an object.</summary>
		private static string GobString(DwObject o, DwEntry e, int colNo)
		{
			string keyword = e == null ? "column" : e.Keyword;
			if (colNo == 0 && e != null)
			{
				int id;
				colNo = int.TryParse(e.Props["id"], out id) ? id : o.ColumnNumber(e.Name);
			}
			int type;
			switch (keyword)
			{
				case "column":
					type = colNo > 0 && Engine.TypeOf(o.Columns[colNo - 1].Type) == DWDataType.Blob ? 10 : 2;
					break;
				case "bitmap": type = 3; break;
				case "graph": type = 4; break;
				case "line": type = 5; break;
				case "ellipse": type = 6; break;
				case "rectangle": type = 7; break;
				case "roundrectangle": type = 8; break;
				case "report": type = 9; break;
				case "tableblob": type = 10; break;
				case "text": type = 11; break;
				case "button": type = 12; break;
				case "compute": type = 13; break;
				case "inkpicture": type = 14; break;
				case "datawindow": return "";
				default: type = 0; break;
			}
			string name = e == null ? o.Columns[colNo - 1].Name : e.Name;
			return type + "\t" + name + (colNo > 0 || type == 2 || type == 10 || type == 13 || type == 14 ? "\t" + colNo : "");
		}

		public string GetColumnObjectByNumber(IntPtr pDW, short column, ref IntPtr rc)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || column < 1 || column > o.Columns.Count)
			{
				rc = new IntPtr(-2);
				return null;
			}
			rc = IntPtr.Zero;
			DwEntry e = o.Entries.Find(x => (x.Keyword == "column" || x.Keyword == "inkpicture") && x.Props["id"] == column.ToString());
			return GobString(o, e ?? o.Find(o.Columns[column - 1].Name), column);
		}

		public string GetObjectByName(IntPtr pDW, string name, ref IntPtr rc)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(name);
			int colNo = o == null ? 0 : o.ColumnNumber(name);
			if (e == null && colNo == 0)
			{
				rc = new IntPtr(-5);
				return null;
			}
			rc = IntPtr.Zero;
			return GobString(o, e, e == null || e.Keyword == "column" ? colNo : 0);
		}

		public string GetColumnValidation(IntPtr pDW, short column, ref IntPtr rc)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || column < 1 || column > o.Columns.Count)
			{
				rc = new IntPtr(-2);
				return null;
			}
			rc = IntPtr.Zero;
			return o.Columns[column - 1].Props["validation"] ?? "";
		}

		public string GetColumnValidation(IntPtr pDW, string column, ref IntPtr rc)
		{
			return GetColumnValidation(pDW, Col(pDW, column), ref rc);
		}

		public int SetColumnValidation(IntPtr pDW, short column, string rule)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || column < 1 || column > o.Columns.Count)
				return -2;
			if (!string.IsNullOrEmpty(rule) && !Expressions.IsValid(o, rule))
				return -7;
			o.Columns[column - 1].Props["validation"] = rule ?? "";
			return 0;
		}

		public int SetColumnValidation(IntPtr pDW, string column, string rule)
		{
			return SetColumnValidation(pDW, Col(pDW, column), rule);
		}

		public void GetColumnTabOrder(IntPtr pDW, string columnName, ref short tabOrder)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(columnName);
			short t;
			tabOrder = e != null && short.TryParse(e.Props["tabsequence"], out t) ? t : (short)0;
		}

		public int SetTabOrder(IntPtr pDW, string columnName, short tabOrder)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(columnName);
			if (e == null || tabOrder < 0)
				return -1;
			short old;
			short.TryParse(e.Props["tabsequence"], out old);
			e.Props["tabsequence"] = tabOrder.ToString();
			return old;
		}

		/// <summary>The code table of a column: <c>display\tdata/</c> entries of its values.</summary>
		private static List<string> CodeTable(DwObject o, string columnName, out int colNo)
		{
			colNo = o == null ? 0 : o.ColumnNumber(columnName);
			if (colNo == 0)
				return null;
			string values = o.Columns[colNo - 1].Props["values"];
			if (values == null)
			{
				DwEntry e = o.Find(columnName);
				values = e == null ? null : e.Props["values"];
			}
			if (values == null)
				return null;
			List<string> list = new List<string>(values.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			return list;
		}

		public string GetColumnCodeTableValue(IntPtr pDW, string columnName, int index, ref IntPtr rc)
		{
			int colNo;
			List<string> table = CodeTable(Engine.Get(pDW), columnName, out colNo);
			if (table == null)
			{
				rc = new IntPtr(-4);
				return null;
			}
			if (index < 1 || index > table.Count)
			{
				rc = new IntPtr(-15);
				return null;
			}
			rc = IntPtr.Zero;
			string entry = table[index - 1];
			return entry.Contains("\t") ? entry : entry + "\t" + entry;
		}

		public int SetColumnCodeTableValue(IntPtr pDW, string columnName, string value, int index)
		{
			DwObject o = Engine.Get(pDW);
			int colNo;
			List<string> table = CodeTable(o, columnName, out colNo);
			if (table == null)
				return -4;
			if (index < 1 || index > table.Count + 1)
				return -15;
			if (index > table.Count)
				table.Add(value);
			else
				table[index - 1] = value;
			o.Columns[colNo - 1].Props["values"] = string.Join("/", table.ToArray()) + "/";
			return 0;
		}

		public int ResetColumnCodeTable(IntPtr pDW, string columnName)
		{
			DwObject o = Engine.Get(pDW);
			int colNo;
			if (CodeTable(o, columnName, out colNo) == null)
				return -4;
			o.Columns[colNo - 1].Props["values"] = "";
			return 0;
		}

		#endregion

		#region Items

		/// <summary>
		/// Finds the item; rc -1 bad row, -2 bad column; the held value otherwise. A computed
		/// field's item is its expression's value for the row.
		/// </summary>
		private static object Item(IntPtr pDW, int row, int column, short buffer, bool original, out int rc, out string type)
		{
			DwObject o = Engine.Get(pDW);
			type = null;
			DwEntry compute = o == null ? null : ComputeAt(o, column);
			if (o == null || column < 1 || (column > o.Columns.Count && compute == null))
			{
				rc = -2;
				return null;
			}
			DwRow r = o.GetRow(row, buffer);
			if (r == null)
			{
				rc = -1;
				return null;
			}
			object v;
			if (compute != null)
			{
				object[] values = ComputedValues(o, compute, buffer);
				if (values == null)
				{
					rc = -2;
					return null;
				}
				v = values[row - 1];
				type = ComputedType(v);
			}
			else
			{
				type = o.Columns[column - 1].Type;
				v = original ? r.Original[column - 1] : r.Values[column - 1];
			}
			rc = v == null ? -6 : 0;
			return v;
		}

		/// <summary>The computed field that a number after the table's columns stands for, or null.</summary>
		private static DwEntry ComputeAt(DwObject o, int column)
		{
			int k = column - o.Columns.Count;
			if (k < 1)
				return null;
			List<DwEntry> computes = Computes(o);
			return k <= computes.Count ? computes[k - 1] : null;
		}

		/// <summary>The computed fields in the order of the syntax.</summary>
		private static List<DwEntry> Computes(DwObject o)
		{
			return o.Entries.FindAll(x => x.Keyword == "compute");
		}

		/// <summary>A computed field's values over a buffer, or null when its expression does not evaluate.</summary>
		private static object[] ComputedValues(DwObject o, DwEntry compute, short buffer)
		{
			try
			{
				return Expressions.Values(o, buffer, compute.Props["expression"]);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>The column type that a computed value is read as.</summary>
		private static string ComputedType(object v)
		{
			return v is DateTime ? "datetime" : v is decimal ? "decimal" : v == null || v is string || v is bool ? "char(255)" : "number";
		}

		/// <summary>A table column's number, else a computed field's number after the table's columns.</summary>
		private static short Col(IntPtr pDW, string column)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return 0;
			int n = o.ColumnNumber(column);
			if (n == 0)
			{
				int k = Computes(o).FindIndex(x => string.Equals(x.Name, column, StringComparison.OrdinalIgnoreCase));
				n = k < 0 ? 0 : o.Columns.Count + k + 1;
			}
			return (short)n;
		}

		private static T Get<T>(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original, Func<object, string, T> convert)
		{
			int code;
			string type;
			object v = Item(pDW, row, column, buffer, original, out code, out type);
			if (code == 0)
			{
				try
				{
					T result = convert(v, type);
					rc = IntPtr.Zero;
					return result;
				}
				catch (Exception)
				{
					code = -4;
				}
			}
			rc = new IntPtr(code);
			return default(T);
		}

		private static DateTime ToDate(object v, string type)
		{
			if (!(v is DateTime))
				throw new InvalidCastException();
			return (DateTime)v;
		}

		public string GetItemString(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			return Get(pDW, row, column, ref rc, buffer, original, (v, t) => Engine.Text(v, t));
		}

		public string GetItemString(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemString(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public double GetItemDouble(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			return Get(pDW, row, column, ref rc, buffer, original, (v, t) => System.Convert.ToDouble(v is string ? Engine.Convert(v, "number") : v, CultureInfo.InvariantCulture));
		}

		public double GetItemDouble(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemDouble(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public decimal GetItemDecimal(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			return Get(pDW, row, column, ref rc, buffer, original, (v, t) => System.Convert.ToDecimal(v is string ? Engine.Convert(v, "decimal") : v, CultureInfo.InvariantCulture));
		}

		public decimal GetItemDecimal(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemDecimal(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public DateTime GetItemDate(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			return Get(pDW, row, column, ref rc, buffer, original, ToDate).Date;
		}

		public DateTime GetItemDate(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemDate(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public DateTime GetItemDateTime(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			return Get(pDW, row, column, ref rc, buffer, original, ToDate);
		}

		public DateTime GetItemDateTime(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemDateTime(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public DateTime GetItemTime(IntPtr pDW, int row, short column, ref IntPtr rc, short buffer, bool original)
		{
			DateTime d = Get(pDW, row, column, ref rc, buffer, original, ToDate);
			return new DateTime(1900, 1, 1).Add(d.TimeOfDay);
		}

		public DateTime GetItemTime(IntPtr pDW, int row, string column, ref IntPtr rc, short buffer, bool original)
		{
			return GetItemTime(pDW, row, Col(pDW, column), ref rc, buffer, original);
		}

		public int IsItemNull(IntPtr pDW, int row, short column, short buffer, bool original, ref bool isNull)
		{
			int rc;
			string type;
			object v = Item(pDW, row, column, buffer, original, out rc, out type);
			if (rc != 0 && rc != -6)
				return rc;
			isNull = v == null;
			return 0;
		}

		public int IsItemNull(IntPtr pDW, int row, string column, short buffer, bool original, ref bool isNull)
		{
			return IsItemNull(pDW, row, Col(pDW, column), buffer, original, ref isNull);
		}

		public short GetItemStatus(IntPtr pDW, int row, short column, short buffer)
		{
			DwObject o = Engine.Get(pDW);
			DwRow r = o == null ? null : o.GetRow(row, buffer);
			if (r == null)
				return -1;
			if (column == 0)
				return (short)r.Status;
			if (column < 0 || column > o.Columns.Count)
				return -2;
			return (short)(r.ItemModified[column - 1] ? 1 : 0);
		}

		public short GetItemStatus(IntPtr pDW, int row, string column, short buffer)
		{
			short c = Col(pDW, column);
			return c == 0 ? (short)-2 : GetItemStatus(pDW, row, c, buffer);
		}

		public int SetItemStatus(IntPtr pDW, int row, short column, short buffer, int status)
		{
			DwObject o = Engine.Get(pDW);
			DwRow r = o == null ? null : o.GetRow(row, buffer);
			if (r == null)
				return -1;
			if (column < 0 || column > o.Columns.Count)
				return -2;
			if (column == 0)
			{
				if (status < 0 || status > 3)
					return -5;
				int from = r.Status;
				if (from == status || (from == 2 && status == 0) || (from == 3 && status == 2))
					return 0;
				if (status == 0)
				{
					if (from == 3)
					{
						r.Status = 2;
						Array.Clear(r.ItemModified, 0, r.ItemModified.Length);
					}
					else
						MarkNotModified(r);
				}
				else if (from == 1 && status == 2)
					r.Status = 3;
				else
				{
					r.Status = status;
					if (status == 2)
						Array.Clear(r.ItemModified, 0, r.ItemModified.Length);
				}
				return 0;
			}
			r.ItemModified[column - 1] = status != 0;
			if (status != 0)
			{
				if (r.Status == 0)
					r.Status = 1;
				else if (r.Status == 2)
					r.Status = 3;
			}
			else
			{
				r.Original[column - 1] = r.Values[column - 1];
				if (Array.IndexOf(r.ItemModified, true) < 0)
					r.Status = r.Status == 3 ? 2 : r.Status == 1 ? 0 : r.Status;
			}
			return 0;
		}

		private static int Set(IntPtr pDW, int row, short column, short buffer, object value, bool isNull)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || column < 1 || column > o.Columns.Count)
				return -2;
			DwRow r = o.GetRow(row, buffer);
			if (r == null)
				return -1;
			object v;
			try
			{
				v = isNull ? null : Engine.Convert(value, o.Columns[column - 1].Type);
			}
			catch (Exception)
			{
				return -4;
			}
			o.SetValue(r, row, column, buffer, v);
			return 0;
		}

		public int SetItemString(IntPtr pDW, int row, short column, short buffer, SqlString value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : value.Value, value.IsNull);
		}

		public int SetItemDouble(IntPtr pDW, int row, short column, short buffer, SqlDouble value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : (object)value.Value, value.IsNull);
		}

		public int SetItemDecimal(IntPtr pDW, int row, short column, short buffer, SqlDecimal value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : (object)value.Value, value.IsNull);
		}

		public int SetItemDate(IntPtr pDW, int row, short column, short buffer, SqlDateTime value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : (object)value.Value.Date, value.IsNull);
		}

		public int SetItemDateTime(IntPtr pDW, int row, short column, short buffer, SqlDateTime value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : (object)value.Value, value.IsNull);
		}

		public int SetItemTime(IntPtr pDW, int row, short column, short buffer, SqlDateTime value)
		{
			return Set(pDW, row, column, buffer, value.IsNull ? null : (object)new DateTime(1900, 1, 1).Add(value.Value.TimeOfDay), value.IsNull);
		}

		public int SetItemNull(IntPtr pDW, int row, short column, short buffer)
		{
			return Set(pDW, row, column, buffer, null, true);
		}

		#endregion

		#region Filter, sort, find, groups

		public int SetFilter(IntPtr pDW, string filter)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			if (!string.IsNullOrEmpty(filter) && !Expressions.IsValid(o, filter))
				return -1;
			o.Filter = filter ?? "";
			return 0;
		}

		public int Filter(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			List<DwRow> all = new List<DwRow>(o.Buffers.Rows[0]);
			all.AddRange(o.Buffers.Rows[2]);
			bool[] keep;
			try
			{
				keep = Expressions.Matches(o, all, o.Filter);
			}
			catch (Exception)
			{
				return -1;
			}
			o.Buffers.Rows[0].Clear();
			o.Buffers.Rows[2].Clear();
			for (int i = 0; i < all.Count; i++)
				o.Buffers.Rows[keep[i] ? 0 : 2].Add(all[i]);
			o.CurrentRow = o.Buffers.Rows[0].Count == 0 ? 0 : Math.Max(1, Math.Min(o.CurrentRow, o.Buffers.Rows[0].Count));
			return 1;
		}

		public int SetSort(IntPtr pDW, string sort)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			try
			{
				Expressions.SortSpec(o, sort);
			}
			catch (Exception)
			{
				return -1;
			}
			o.Sort = sort ?? "";
			return 1;
		}

		public int Sort(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			if (o.Sort.Trim().Length == 0)
				return 1;
			try
			{
				List<DwRow> rows = o.Buffers.Rows[0];
				DataView view = new DataView(Expressions.Table(o, 0));
				view.Sort = Expressions.SortSpec(o, o.Sort);
				List<DwRow> sorted = new List<DwRow>();
				foreach (DataRowView v in view)
					sorted.Add(rows[(int)v["__index"]]);
				rows.Clear();
				rows.AddRange(sorted);
			}
			catch (Exception)
			{
				return -1;
			}
			return 1;
		}

		public int Find(IntPtr pDW, string expression, int startRow, int endRow)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			List<DwRow> rows = o.Buffers.Rows[0];
			bool[] match;
			try
			{
				match = Expressions.Matches(o, rows, expression);
			}
			catch (Exception)
			{
				return -5;
			}
			int step = endRow >= startRow ? 1 : -1;
			for (int i = startRow; step > 0 ? i <= endRow : i >= endRow; i += step)
			{
				if (i < 1 || i > rows.Count)
				{
					if (step > 0 && i > rows.Count)
						break;
					continue;
				}
				if (match[i - 1])
					return i;
			}
			return 0;
		}

		public int FindGroupChange(IntPtr pDW, int row, short level)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			DwEntry g = o.Entries.Find(e => e.Keyword == "group" && e.Props["level"] == level.ToString());
			List<DwRow> rows = o.Buffers.Rows[0];
			if (g == null || row < 1)
				return -1;
			List<int> cols = new List<int>();
			foreach (string k in g.Props.Keys)
				if (k.StartsWith("by", StringComparison.OrdinalIgnoreCase))
					foreach (string c in g.Props.Values[k].Split(new char[] { ',', ' ', '"', '\'', '(', ')' }, StringSplitOptions.RemoveEmptyEntries))
						if (o.ColumnNumber(c) > 0)
							cols.Add(o.ColumnNumber(c) - 1);
			for (int i = row; i <= rows.Count; i++)
			{
				if (i == 1)
					return 1;
				foreach (int c in cols)
					if (!Equals(rows[i - 1].Values[c], rows[i - 2].Values[c]))
						return i;
			}
			return 0;
		}

		public int FindNextRequiredColumn(IntPtr pDW, ref int row, ref short column, short buffer, bool updateOnly)
		{
			DwObject o = Engine.Get(pDW);
			List<DwRow> rows = o == null ? null : o.Buffer(buffer);
			if (rows == null)
				return -1;
			for (int i = Math.Max(row, 1); i <= rows.Count; i++)
			{
				DwRow r = rows[i - 1];
				if (updateOnly && r.Status == 0)
					continue;
				for (int c = i == row ? column + 1 : 1; c <= o.Columns.Count; c++)
				{
					DwEntry e = o.Find(o.Columns[c - 1].Name);
					bool required = e != null && e.Props.Keys.Exists(k => k.EndsWith(".required", StringComparison.OrdinalIgnoreCase) && e.Props.Values[k].Equals("yes", StringComparison.OrdinalIgnoreCase));
					if (required && r.Values[c - 1] == null)
					{
						row = i;
						column = (short)c;
						return 0;
					}
				}
			}
			row = 0;
			return 0;
		}

		/// <summary>
		/// In this stub the call only tells a known handle (0) from an unknown one (-1). No group
		/// breaks are worked out again. In the engine, CalculateGroups recalculates the breaks in
		/// the groups.
		/// </summary>
		public int CalculateGroups(IntPtr pDW)
		{
			return Engine.Get(pDW) == null ? -1 : 0;
		}

		#endregion

		public int SetHtmlAction(IntPtr pDW, string action, string context)
		{
			return Engine.Get(pDW) == null ? -1 : 0;
		}

		/// <summary>
		/// This stub checks the row in the primary buffer and then the column number, returning -1
		/// or -2 as those fail. The verb is ignored and nothing is activated. In the engine,
		/// OLEActivate activates the OLE object held in that column of the row.
		/// </summary>
		public int OleActivate(IntPtr pDW, int row, short column, short verb)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || o.GetRow(row, 0) == null)
				return -1;
			return column < 1 || column > o.Columns.Count ? -2 : 0;
		}

		public int OleActivate(IntPtr pDW, int row, string column, short verb)
		{
			return OleActivate(pDW, row, Col(pDW, column), verb);
		}
	}

	/// <summary>
	/// Hands expressions on to System.Data: a DataTable of a buffer's rows, typed by column.
	/// </summary>
	internal static class Expressions
	{
		internal static DataTable Table(DwObject o, List<DwRow> rows)
		{
			DataTable t = new DataTable();
			t.Locale = CultureInfo.InvariantCulture;
			foreach (DwColumn c in o.Columns)
				t.Columns.Add(c.Name, Engine.ClrType(c.Type) == typeof(byte[]) ? typeof(string) : Engine.ClrType(c.Type));
			t.Columns.Add("__index", typeof(int));
			for (int i = 0; i < rows.Count; i++)
			{
				object[] values = new object[o.Columns.Count + 1];
				for (int c = 0; c < o.Columns.Count; c++)
					values[c] = rows[i].Values[c] is byte[] ? Engine.Text(rows[i].Values[c], "blob") : rows[i].Values[c] ?? DBNull.Value;
				values[o.Columns.Count] = i;
				t.Rows.Add(values);
			}
			return t;
		}

		internal static DataTable Table(DwObject o, short buffer)
		{
			return Table(o, o.Buffer(buffer));
		}

		/// <summary>An expression's value for each row of a buffer; null for a null value.</summary>
		internal static object[] Values(DwObject o, short buffer, string expression)
		{
			DataTable t = Table(o, buffer);
			t.Columns.Add("__value", typeof(object), Translate(expression ?? ""));
			object[] values = new object[t.Rows.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = t.Rows[i]["__value"] is DBNull ? null : t.Rows[i]["__value"];
			return values;
		}

		/// <summary>
		/// The engine's expression written for System.Data: strings in double quotes become single
		/// quoted.
		/// </summary>
		internal static string Translate(string expression)
		{
			StringBuilder sb = new StringBuilder();
			char quote = '\0';
			foreach (char ch in expression)
			{
				if (quote == '\0' && (ch == '"' || ch == '\''))
				{
					quote = ch;
					sb.Append('\'');
				}
				else if (quote != '\0' && ch == quote)
				{
					quote = '\0';
					sb.Append('\'');
				}
				else if (quote == '"' && ch == '\'')
					sb.Append("''");
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		internal static bool IsValid(DwObject o, string expression)
		{
			try
			{
				Table(o, new List<DwRow>()).Select(Translate(expression));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Whether each row satisfies the expression; an empty expression matches all.</summary>
		internal static bool[] Matches(DwObject o, List<DwRow> rows, string expression)
		{
			bool[] result = new bool[rows.Count];
			if (string.IsNullOrEmpty(expression) || expression.Trim().Length == 0)
			{
				for (int i = 0; i < result.Length; i++)
					result[i] = true;
				return result;
			}
			DataTable t = Table(o, rows);
			foreach (DataRow r in t.Select(Translate(expression)))
				result[(int)r["__index"]] = true;
			return result;
		}

		/// <summary>A sort spec <c>col A, col2 D</c> as DataView.Sort; throws for unknown columns.</summary>
		internal static string SortSpec(DwObject o, string sort)
		{
			List<string> parts = new List<string>();
			foreach (string part in (sort ?? "").Split(','))
			{
				string[] words = part.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				int col = o.ColumnNumber(words[0]);
				if (col == 0 || words.Length > 2)
					throw new ArgumentException(part);
				string dir = words.Length > 1 && words[1].StartsWith("d", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC";
				parts.Add("[" + o.Columns[col - 1].Name + "]" + dir);
			}
			parts.Add("__index ASC");
			return string.Join(", ", parts.ToArray());
		}
	}
}
