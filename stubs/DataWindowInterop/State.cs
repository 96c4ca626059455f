// Stand-in for the engine: full state and changes (the stand-in's own byte format: the syntax,
// then the buffers with statuses and original values), import and save (Text, Csv and PSReport,
// which here is the full state), children, tree view, print (no printer: PAGE_ROWS rows a page)
// and data sharing.
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;

	/// <summary>Reads and writes the stand-in's full-state bytes.</summary>
	internal static class State
	{
		private const string MAGIC = "DWSTATE1";

		internal static byte[] Write(DwObject o, Predicate<DwRow>[] which)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8);
			w.Write(MAGIC);
			w.Write(Engine.Write(o));
			for (int b = 0; b < 3; b++)
			{
				List<DwRow> rows = o.Buffers.Rows[b].FindAll(which[b]);
				w.Write(rows.Count);
				foreach (DwRow r in rows)
				{
					w.Write(r.Id);
					w.Write(r.Status);
					w.Write(r.Retrieved);
					for (int c = 0; c < o.Columns.Count; c++)
					{
						WriteValue(w, r.Values[c]);
						WriteValue(w, r.Original[c]);
						w.Write(r.ItemModified[c]);
					}
				}
			}
			w.Flush();
			return ms.ToArray();
		}

		private static void WriteValue(BinaryWriter w, object v)
		{
			if (v == null) w.Write((byte)0);
			else if (v is string) { w.Write((byte)1); w.Write((string)v); }
			else if (v is double) { w.Write((byte)2); w.Write((double)v); }
			else if (v is decimal) { w.Write((byte)3); w.Write((decimal)v); }
			else if (v is DateTime) { w.Write((byte)4); w.Write(((DateTime)v).Ticks); }
			else { byte[] b = (byte[])v; w.Write((byte)5); w.Write(b.Length); w.Write(b); }
		}

		private static object ReadValue(BinaryReader r)
		{
			switch (r.ReadByte())
			{
				case 0: return null;
				case 1: return r.ReadString();
				case 2: return r.ReadDouble();
				case 3: return r.ReadDecimal();
				case 4: return new DateTime(r.ReadInt64());
				default: return r.ReadBytes(r.ReadInt32());
			}
		}

		/// <summary>A new object (not in the handle table) from full-state bytes.</summary>
		internal static DwObject Read(byte[] bytes)
		{
			BinaryReader rd = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);
			if (rd.ReadString() != MAGIC)
				throw new FormatException("Not a DataWindow state.");
			DwObject o = Engine.Parse(rd.ReadString());
			int n = o.Columns.Count;
			for (int b = 0; b < 3; b++)
			{
				int count = rd.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					DwRow r = new DwRow { Values = new object[n], Original = new object[n], ItemModified = new bool[n] };
					r.Id = rd.ReadInt32();
					r.Status = rd.ReadInt32();
					r.Retrieved = rd.ReadBoolean();
					for (int c = 0; c < n; c++)
					{
						r.Values[c] = ReadValue(rd);
						r.Original[c] = ReadValue(rd);
						r.ItemModified[c] = rd.ReadBoolean();
					}
					o.Buffers.NextId = Math.Max(o.Buffers.NextId, r.Id + 1);
					o.Buffers.Rows[b].Add(r);
				}
			}
			return o;
		}
	}

	public partial class SemanticFunctions
	{
		/// <summary>
		/// Pages in this stub are a fixed count of primary rows each, unlike the real engine, which
		/// breaks pages by the report's layout, bands and paper size.
		/// </summary>
		private const int PAGE_ROWS = 20;
		private static readonly Predicate<DwRow> s_All = r => true;
		private static readonly Predicate<DwRow> s_Changed = r => r.Status != 0;

		#region Full state and changes

		public byte[] GetFullState(IntPtr pDW, ref int rc)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
			{
				rc = -1;
				return null;
			}
			rc = o.Buffers.Rows[0].Count;
			return State.Write(o, new Predicate<DwRow>[] { s_All, s_All, s_All });
		}

		public int SetFullState(IntPtr pDW, byte[] fullState, ref IntPtr newDW, ref IntPtr pStorage)
		{
			try
			{
				DwObject state = State.Read(fullState);
				DwObject o = Engine.Parse(Engine.Write(state));
				newDW = Engine.Add(o);
				pStorage = Engine.Add(state);
				return 1;
			}
			catch (Exception)
			{
				newDW = IntPtr.Zero;
				return -1;
			}
		}

		public byte[] GetChanges(IntPtr pDW, ref int rc)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
			{
				rc = -1;
				return null;
			}
			int count = o.Buffers.Rows[0].FindAll(s_Changed).Count + o.Buffers.Rows[2].FindAll(s_Changed).Count + o.Buffers.Rows[1].FindAll(r => r.Retrieved).Count;
			rc = count;
			return count == 0 ? null : State.Write(o, new Predicate<DwRow>[] { s_Changed, r => r.Retrieved, s_Changed });
		}

		/// <summary>
		/// Applies changes: a changed row replaces the row with its id, or is appended; a deleted
		/// row leaves the primary and filter buffers for the delete buffer.
		/// </summary>
		public int SetChanges(IntPtr pDW, byte[] changes)
		{
			DwObject o = Engine.Get(pDW);
			DwObject c;
			try
			{
				c = State.Read(changes);
			}
			catch (Exception)
			{
				return -1;
			}
			if (o == null || c.Columns.Count != o.Columns.Count)
				return -1;
			foreach (short b in new short[] { 0, 2, 1 })
			{
				foreach (DwRow r in c.Buffers.Rows[b])
				{
					bool found = false;
					foreach (List<DwRow> list in new List<DwRow>[] { o.Buffers.Rows[0], o.Buffers.Rows[2] })
					{
						int i = list.FindIndex(x => x.Id == r.Id);
						if (i < 0)
							continue;
						found = true;
						if (b == 1)
							list.RemoveAt(i);
						else
							list[i] = r;
					}
					if (!found || b == 1)
						o.Buffers.Rows[b].Add(r);
					o.Buffers.NextId = Math.Max(o.Buffers.NextId, r.Id + 1);
				}
			}
			if (o.CurrentRow == 0 && o.Buffers.Rows[0].Count > 0)
				o.CurrentRow = 1;
			return 0;
		}

		#endregion

		#region Import and save

		private static Encoding EncodingOf(int encoding)
		{
			switch (encoding)
			{
				case 2: return Encoding.GetEncoding(28591);
				case 8: return Encoding.Unicode;
				case 9: return Encoding.BigEndianUnicode;
				default: return new UTF8Encoding(false);
			}
		}

		/// <summary>Splits Text (tab) or Csv (comma, with <c>"</c> quotes) lines into fields.</summary>
		private static List<string[]> Lines(string text, short importType)
		{
			List<string[]> lines = new List<string[]>();
			foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
			{
				if (line.Length == 0)
					continue;
				if (importType != 3)
				{
					lines.Add(line.Split('\t'));
					continue;
				}
				List<string> fields = new List<string>();
				StringBuilder sb = new StringBuilder();
				bool quoted = false;
				for (int i = 0; i < line.Length; i++)
				{
					char ch = line[i];
					if (quoted && ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
					{
						sb.Append('"');
						i++;
					}
					else if (ch == '"')
						quoted = !quoted;
					else if (ch == ',' && !quoted)
					{
						fields.Add(sb.ToString());
						sb.Length = 0;
					}
					else
						sb.Append(ch);
				}
				fields.Add(sb.ToString());
				lines.Add(fields.ToArray());
			}
			return lines;
		}

		private static int Import(IntPtr pDW, short importType, string text, int startRow, int endRow, short startCol, short endCol, short dwStartCol)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			if (importType == 0)
				importType = 2;
			if (importType != 2 && importType != 3)
				return -4;
			List<string[]> lines = Lines(text ?? "", importType);
			int first = Math.Max(startRow, 1);
			int last = endRow < 1 ? lines.Count : Math.Min(endRow, lines.Count);
			int firstCol = Math.Max((int)startCol, 1);
			int target = Math.Max((int)dwStartCol, 1);
			List<DwRow> rows = new List<DwRow>();
			for (int i = first; i <= last; i++)
			{
				string[] fields = lines[i - 1];
				int lastCol = endCol < 1 ? fields.Length : Math.Min(endCol, fields.Length);
				DwRow r = o.NewRow();
				for (int f = firstCol, c = target; f <= lastCol && c <= o.Columns.Count; f++, c++)
				{
					try
					{
						r.Values[c - 1] = fields[f - 1].Length == 0 ? null : Engine.Convert(fields[f - 1], o.Columns[c - 1].Type);
					}
					catch (Exception)
					{
						return -4;
					}
					r.ItemModified[c - 1] = true;
				}
				r.Status = 3;
				rows.Add(r);
			}
			o.Buffers.Rows[0].AddRange(rows);
			if (o.CurrentRow == 0 && o.Buffers.Rows[0].Count > 0)
				o.CurrentRow = 1;
			return rows.Count;
		}

		public int ImportString(IntPtr pDW, short importType, string text, int startRow, int endRow, short startCol, short endCol, short dwStartCol)
		{
			return Import(pDW, importType, text, startRow, endRow, startCol, endCol, dwStartCol);
		}

		public int ImportFile(IntPtr pDW, short importType, string fileName, int startRow, int endRow, short startCol, short endCol, short dwStartCol)
		{
			if (!File.Exists(fileName))
				return -1;
			if (importType == 0)
				importType = (short)(fileName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) ? 3 : 2);
			return Import(pDW, importType, File.ReadAllText(fileName), startRow, endRow, startCol, endCol, dwStartCol);
		}

		public int ImportClipboard(IntPtr pDW, short importType, int startRow, int endRow, short startCol, short endCol, short dwStartCol)
		{
			string text = System.Windows.Forms.Clipboard.GetText();
			return Import(pDW, importType, text, startRow, endRow, startCol, endCol, dwStartCol);
		}

		/// <summary>The primary rows as text lines of fields.</summary>
		private static string Format(DwObject o, string separator, string quote, string lineEnd, bool headers, bool retainNewLine)
		{
			StringBuilder sb = new StringBuilder();
			Func<string, string> field = s =>
			{
				s = s ?? "";
				if (!retainNewLine)
					s = s.Replace("\r", " ").Replace("\n", " ");
				if (quote.Length > 0 && (s.Contains(separator) || s.Contains(quote) || s.Contains("\n")))
					s = quote + s.Replace(quote, quote + quote) + quote;
				return s;
			};
			if (headers)
			{
				List<string> names = o.Columns.ConvertAll(c => field(c.Name));
				sb.Append(string.Join(separator, names.ToArray())).Append(lineEnd);
			}
			foreach (DwRow r in o.Buffers.Rows[0])
			{
				for (int c = 0; c < o.Columns.Count; c++)
				{
					if (c > 0)
						sb.Append(separator);
					sb.Append(field(Engine.Text(r.Values[c], o.Columns[c].Type)));
				}
				sb.Append(lineEnd);
			}
			return sb.ToString();
		}

		public int SaveAs(IntPtr pDW, string fileName, int saveAsType, int encoding, bool includeHeaders)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			try
			{
				switch (saveAsType)
				{
					case 2:
						File.WriteAllText(fileName, Format(o, "\t", "", "\r\n", includeHeaders, false), EncodingOf(encoding));
						return 1;
					case 3:
						File.WriteAllText(fileName, Format(o, ",", "\"", "\r\n", includeHeaders, true), EncodingOf(encoding));
						return 1;
					case 12:
						File.WriteAllBytes(fileName, State.Write(o, new Predicate<DwRow>[] { s_All, s_All, s_All }));
						return 1;
					default:
						return -1;
				}
			}
			catch (IOException)
			{
				return -8;
			}
			catch (UnauthorizedAccessException)
			{
				return -8;
			}
		}

		public int SaveAs(IntPtr pDW, string objectName, string fileName, int saveAsType, int encoding, bool includeHeaders)
		{
			return SaveAs(pDW, fileName, saveAsType, encoding, includeHeaders);
		}

		public int SaveAsFormattedText(IntPtr pDW, string fileName, string separator, string quote, string lineEnd, bool retainNewLine, int encoding)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			try
			{
				File.WriteAllText(fileName, Format(o, separator ?? "\t", quote ?? "", lineEnd ?? "\r\n", false, retainNewLine), EncodingOf(encoding));
				return 1;
			}
			catch (IOException)
			{
				return -8;
			}
		}

		#endregion

		#region Children and sharing

		/// <summary>
		/// The child of a DropDownDataWindow column (its <c>dddw.name</c>) or of a nested report
		/// (its <c>dataobject</c>), found in the parent's libraries, made once per parent.
		/// </summary>
		public void GetChild(IntPtr pDW, string childName, ref IntPtr child, ref IntPtr rc)
		{
			child = IntPtr.Zero;
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(childName);
			if (e == null)
				return;
			IntPtr existing;
			if (o.Children.TryGetValue(childName, out existing) && Engine.Get(existing) != null)
			{
				child = existing;
				return;
			}
			string name = e.Keyword == "report" ? e.Props["dataobject"] : e.Props["dddw.name"];
			string syntax = Services.FindSyntax(o.Libraries, name);
			if (syntax == null)
				return;
			DwObject c;
			try
			{
				c = Engine.Parse(syntax);
			}
			catch (FormatException)
			{
				return;
			}
			c.Libraries = o.Libraries;
			c.Parent = o;
			c.ChildType = e.Keyword == "report" ? 2 : 1;
			c.Session = o.Session;
			child = Engine.Add(c);
			o.Children[childName] = child;
		}

		public int ShareData(IntPtr pDW, IntPtr target)
		{
			DwObject o = Engine.Get(pDW);
			DwObject t = Engine.Get(target);
			if (o == null || t == null || o == t || o.Columns.Count != t.Columns.Count)
				return -5;
			t.Buffers = o.Buffers;
			t.ShareSource = o;
			t.CurrentRow = o.Buffers.Rows[0].Count > 0 ? 1 : 0;
			return 0;
		}

		public int ShareDataOff(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -5;
			if (o.ShareSource != null)
			{
				o.Buffers = new DwBuffers();
				o.ShareSource = null;
				o.CurrentRow = 0;
			}
			return 0;
		}

		#endregion

		#region Tree view

		private static int Levels(DwObject o)
		{
			return Math.Max(1, o.Entries.FindAll(e => e.Keyword == "group").Count);
		}

		private static bool IsTree(DwObject o)
		{
			int style = new Services().GetDataWindowStyle(o.Handle);
			return style == 10 || style == 11;
		}

		/// <summary>Changes one node's state with the notifications; false when a handler cancelled.</summary>
		private static bool SetExpanded(DwObject o, int row, int level, bool expand)
		{
			string key = o.GetRow(row, 0).Id + "/" + level;
			bool current;
			o.Expanded.TryGetValue(key, out current);
			if (current == expand)
				return true;
			if (Engine.Raise(o, expand ? 3073 : 3074, row, level) == 1)
				return false;
			o.Expanded[key] = expand;
			Engine.Raise(o, expand ? 3075 : 3076, row, level);
			return true;
		}

		private static int Tree(IntPtr pDW, int row, int level, bool expand, bool children)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || !IsTree(o))
				return -1;
			if (row < 1 || row > o.Buffers.Rows[0].Count || level < 1 || level > Levels(o))
				return -5;
			int last = children ? Levels(o) : level;
			for (int l = level; l <= last; l++)
				if (!SetExpanded(o, row, l, expand))
					return -9;
			return 0;
		}

		private static int TreeLevels(IntPtr pDW, int level, bool expand)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || !IsTree(o))
				return -1;
			if (level > Levels(o))
				return -5;
			int first = level < 1 ? 1 : level;
			int last = level < 1 ? Levels(o) : level;
			for (int r = 1; r <= o.Buffers.Rows[0].Count; r++)
				for (int l = first; l <= last; l++)
					if (!SetExpanded(o, r, l, expand))
						return -9;
			return 0;
		}

		public int Expand(IntPtr pDW, int row, int groupLevel) { return Tree(pDW, row, groupLevel, true, false); }
		public int Collapse(IntPtr pDW, int row, int groupLevel) { return Tree(pDW, row, groupLevel, false, false); }
		public int ExpandAllChildren(IntPtr pDW, int row, int groupLevel) { return Tree(pDW, row, groupLevel, true, true); }
		public int CollapseAllChildren(IntPtr pDW, int row, int groupLevel) { return Tree(pDW, row, groupLevel, false, true); }
		public int ExpandAll(IntPtr pDW) { return TreeLevels(pDW, 0, true); }
		public int CollapseAll(IntPtr pDW) { return TreeLevels(pDW, 0, false); }
		public int ExpandLevel(IntPtr pDW, int level) { return level < 1 ? -5 : TreeLevels(pDW, level, true); }
		public int CollapseLevel(IntPtr pDW, int level) { return level < 1 ? -5 : TreeLevels(pDW, level, false); }

		public int IsExpanded(IntPtr pDW, int row, int groupLevel, ref bool expanded)
		{
			DwObject o = Engine.Get(pDW);
			DwRow r = o == null ? null : o.GetRow(row, 0);
			if (r == null)
				return -5;
			bool value;
			expanded = o.Expanded.TryGetValue(r.Id + "/" + groupLevel, out value) && value;
			return 0;
		}

		#endregion

		#region Print

		/// <summary>
		/// No printer: the print start, one page notification per PAGE_ROWS rows for each page that
		/// the page range and its even/odd choice hold (a reply of 1 skips the page) and the end,
		/// with the pages printed.
		/// </summary>
		public int Print(IntPtr pDW, bool showCancelDialog, bool showPrintDialog)
		{
			// This stub ignores both dialog flags, unlike the real engine, where they can show a
			// print dialog before printing and a dialog that lets the user cancel the job.
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			int pages = Math.Max(1, (o.Buffers.Rows[0].Count + PAGE_ROWS - 1) / PAGE_ROWS);
			int copies;
			int.TryParse(o.DataWindow.Props["print.copies"], out copies);
			copies = Math.Max(1, copies);
			o.Printing = true;
			o.PrintCancelled = false;
			Engine.Raise(o, 2323, pages);
			int printed = 0;
			string range = o.DataWindow.Props["print.page.range"] ?? "";
			int include;
			int.TryParse(o.DataWindow.Props["print.page.rangeinclude"], out include);
			for (int copy = 1; copy <= copies && !o.PrintCancelled; copy++)
				for (int page = 1; page <= pages && !o.PrintCancelled; page++)
					if (InRange(range, page) && (include == 0 || page % 2 == (include == 1 ? 0 : 1))
						&& Engine.Raise(o, 2324, page, copy) != 1 && !o.PrintCancelled)
						printed++;
			o.Printing = false;
			Engine.Raise(o, 2325, printed);
			return 0;
		}

		/// <summary>
		/// Whether a page is in a page range such as <c>1-3,5</c>; an empty range holds every page.
		/// </summary>
		private static bool InRange(string range, int page)
		{
			if (range.Trim().Length == 0)
				return true;
			foreach (string part in range.Split(','))
			{
				string[] ends = part.Split('-');
				int from, to;
				if (!int.TryParse(ends[0].Trim(), out from))
					continue;
				if (ends.Length == 1)
					to = from;
				else if (!int.TryParse(ends[1].Trim(), out to))
					continue;
				if (page >= from && page <= to)
					return true;
			}
			return false;
		}

		public int PrintCancel(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			if (!o.Printing)
				return 0;
			o.PrintCancelled = true;
			return 1;
		}

		#endregion
	}
}
