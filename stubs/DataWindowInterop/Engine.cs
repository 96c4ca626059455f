// Stand-in for the native DataWindow engine: the in-memory state behind a handle.
// It keeps exactly what the library's calls set and read: the objects of the syntax with their
// properties, the table columns, the primary, filter and delete buffers, and the notification
// parameters. It draws nothing and has no expression language of its own (System.Data evaluates).
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// One row of a buffer: current and original values, statuses and a row id that stays with it.
	/// </summary>
	internal class DwRow
	{
		internal int Id;
		internal object[] Values;
		internal object[] Original;
		internal bool[] ItemModified;
		/// <summary>RowStatus: 0 NotModified, 1 Modified, 2 New, 3 NewAndModified.</summary>
		internal int Status;
		internal bool Retrieved;
		internal DwRow Clone(int id)
		{
			DwRow r = (DwRow)MemberwiseClone();
			r.Id = id;
			r.Values = (object[])Values.Clone();
			r.Original = (object[])Original.Clone();
			r.ItemModified = (bool[])ItemModified.Clone();
			return r;
		}
	}

	/// <summary>
	/// The buffers of one DataWindow; two handles share one instance after ShareData.
	/// </summary>
	internal class DwBuffers
	{
		internal List<DwRow>[] Rows = { new List<DwRow>(), new List<DwRow>(), new List<DwRow>() };
		internal int NextId = 1;
	}

	/// <summary>A table column of the syntax.</summary>
	internal class DwColumn
	{
		internal string Name;
		internal string Type;
		internal Props Props = new Props();
	}

	/// <summary>
	/// Ordered, case-insensitive property bag of one object; nested groups are flattened with dots.
	/// </summary>
	internal class Props
	{
		internal List<string> Keys = new List<string>();
		internal Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		internal string this[string key]
		{
			get { string v; return Values.TryGetValue(key, out v) ? v : null; }
			set
			{
				if (!Values.ContainsKey(key))
					Keys.Add(key);
				Values[key] = value;
			}
		}
		internal Props Clone()
		{
			Props p = new Props();
			foreach (string k in Keys)
				p[k] = Values[k];
			return p;
		}
	}

	/// <summary>An entry <c>keyword(...)</c> of the syntax.</summary>
	internal class DwEntry
	{
		internal string Keyword;
		internal Props Props = new Props();
		internal string Name { get { return Keyword == "datawindow" ? "DataWindow" : Props["name"]; } }
	}

	/// <summary>
	/// The state of one engine handle.
	/// </summary>
	internal class DwObject
	{
		internal IntPtr Handle;
		internal string Release = "";
		internal List<DwEntry> Entries = new List<DwEntry>();
		internal List<DwColumn> Columns = new List<DwColumn>();
		internal Props Table = new Props();
		internal List<string[]> Arguments = new List<string[]>();
		internal DwBuffers Buffers = new DwBuffers();
		/// <summary>The table's filter, kept in the syntax as <c>table(filter=...)</c>.</summary>
		internal string Filter { get { return Table["filter"] ?? ""; } set { Table["filter"] = value; } }
		/// <summary>The table's sort, kept in the syntax as <c>table(sort=...)</c>.</summary>
		internal string Sort { get { return Table["sort"] ?? ""; } set { Table["sort"] = value; } }
		internal int CurrentRow;
		internal short CurrentColumn;
		internal Delegate Callback;
		internal object[] Parms = new object[0];
		internal string[] Libraries = new string[0];
		internal Dictionary<string, IntPtr> Children = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);
		internal DwObject Parent;
		internal int ChildType;
		internal DbSession Session;
		internal string[] Trans;
		internal string PreviewSql;
		internal bool Updating;
		internal object[] LastArgs = new object[0];
		internal Dictionary<string, bool> Expanded = new Dictionary<string, bool>();
		internal Dictionary<string, int> GraphStyles = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		internal DwObject ShareSource;
		internal IntPtr Window;
		internal bool Printing;
		internal bool PrintCancelled;

		internal List<DwRow> Buffer(short buffer)
		{
			return buffer >= 0 && buffer <= 2 ? Buffers.Rows[buffer] : null;
		}

		internal DwRow GetRow(int row, short buffer)
		{
			List<DwRow> b = Buffer(buffer);
			if (b == null || row < 1 || row > b.Count)
				return null;
			return b[row - 1];
		}

		internal DwEntry Find(string name)
		{
			if (name == null)
				return null;
			if (name.StartsWith("#"))
			{
				int n;
				if (int.TryParse(name.Substring(1), out n) && n >= 1 && n <= Columns.Count)
					name = Columns[n - 1].Name;
			}
			foreach (DwEntry e in Entries)
				if (string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase))
					return e;
			return null;
		}

		internal DwEntry DataWindow
		{
			get
			{
				DwEntry e = Find("DataWindow");
				if (e == null)
				{
					e = new DwEntry { Keyword = "datawindow" };
					Entries.Insert(0, e);
				}
				return e;
			}
		}

		/// <summary>1-based column number of a name (or <c>#n</c>), 0 when unknown.</summary>
		internal int ColumnNumber(string name)
		{
			if (name == null)
				return 0;
			if (name.StartsWith("#"))
			{
				int n;
				return int.TryParse(name.Substring(1), out n) && n >= 1 && n <= Columns.Count ? n : 0;
			}
			for (int i = 0; i < Columns.Count; i++)
				if (string.Equals(Columns[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i + 1;
			return 0;
		}

		internal DwRow NewRow()
		{
			int n = Columns.Count;
			DwRow r = new DwRow { Id = Buffers.NextId++, Values = new object[n], Original = new object[n], ItemModified = new bool[n], Status = 2 };
			for (int i = 0; i < n; i++)
			{
				string initial = Columns[i].Props["initial"];
				if (initial == null)
				{
					DwEntry col = Find(Columns[i].Name);
					initial = col == null ? null : col.Props["initial"];
				}
				if (initial != null)
					r.Values[i] = Engine.Convert(initial, Columns[i].Type);
			}
			return r;
		}

		/// <summary>
		/// Sets an item's value and the statuses the change implies; raises the item value
		/// changed notification.
		/// </summary>
		internal void SetValue(DwRow r, int row, int col, short buffer, object value)
		{
			bool changed = !Equals(r.Values[col - 1], value);
			r.Values[col - 1] = value;
			r.ItemModified[col - 1] = true;
			if (r.Status == 0)
				r.Status = 1;
			else if (r.Status == 2)
				r.Status = 3;
			if (changed && buffer == 0)
				Engine.Raise(this, 258, row, col);
		}

		internal string SelectSql
		{
			get { return Table["retrieve"] ?? Table["select"] ?? ""; }
			set { Table["retrieve"] = value; }
		}
	}

	/// <summary>
	/// Process-wide table of handles and the syntax reader and writer.
	/// </summary>
	internal static class Engine
	{
		private static readonly Dictionary<long, DwObject> s_Objects = new Dictionary<long, DwObject>();
		private static long s_NextHandle = 0x10000;
		internal static readonly object Lock = new object();

		internal static IntPtr Add(DwObject o)
		{
			lock (Lock)
			{
				o.Handle = new IntPtr(s_NextHandle++);
				s_Objects[o.Handle.ToInt64()] = o;
				return o.Handle;
			}
		}

		internal static DwObject Get(IntPtr handle)
		{
			lock (Lock)
			{
				DwObject o;
				return s_Objects.TryGetValue(handle.ToInt64(), out o) ? o : null;
			}
		}

		internal static void Remove(IntPtr handle)
		{
			lock (Lock)
				s_Objects.Remove(handle.ToInt64());
		}

		/// <summary>
		/// Stores the notification's parameters (numbers boxed as Int32) and calls the owner back
		/// with the code; the owner's reply, or 0 without an owner.
		/// </summary>
		internal static int Raise(DwObject o, int code, params object[] parms)
		{
			o.Parms = parms;
			if (o.Callback == null)
				return 0;
			object reply = o.Callback.DynamicInvoke(code);
			return reply is int ? (int)reply : 0;
		}

		#region Syntax

		/// <summary>
		/// Reads DataWindow syntax into a new object; throws FormatException with a message.
		/// </summary>
		internal static DwObject Parse(string syntax)
		{
			if (syntax == null || syntax.Trim().Length == 0)
				throw new FormatException("The syntax is empty.");
			DwObject o = new DwObject();
			Reader rd = new Reader(syntax);
			while (true)
			{
				rd.SkipSpace();
				if (rd.End)
					break;
				string word = rd.Word();
				if (word.Length == 0)
					throw rd.Error("keyword expected");
				if (word.Equals("release", StringComparison.OrdinalIgnoreCase))
				{
					int semi = syntax.IndexOf(';', rd.Pos);
					if (semi < 0)
						throw rd.Error("';' expected after release");
					o.Release = syntax.Substring(rd.Pos, semi - rd.Pos).Trim();
					rd.Pos = semi + 1;
					continue;
				}
				rd.SkipSpace();
				rd.Expect('(');
				DwEntry e = new DwEntry { Keyword = word.ToLowerInvariant() };
				if (e.Keyword == "table")
					ReadTable(rd, o);
				else
					ReadProps(rd, e.Props, "");
				o.Entries.Add(e);
			}
			if (o.Find("DataWindow") == null)
				o.Entries.Insert(0, new DwEntry { Keyword = "datawindow" });
			for (int i = 0; i < o.Columns.Count; i++)
			{
				DwColumn c = o.Columns[i];
				if (c.Name == null)
				{
					string db = c.Props["dbname"];
					c.Name = db == null ? "compute_" + (i + 1) : db.Substring(db.LastIndexOf('.') + 1);
				}
			}
			return o;
		}

		private static void ReadTable(Reader rd, DwObject o)
		{
			while (true)
			{
				rd.SkipSpace();
				if (rd.TryChar(')'))
					return;
				string key = rd.Word().ToLowerInvariant();
				rd.SkipSpace();
				rd.Expect('=');
				rd.SkipSpace();
				if (key == "column")
				{
					rd.Expect('(');
					DwColumn c = new DwColumn();
					ReadProps(rd, c.Props, "");
					c.Name = c.Props["name"];
					c.Type = (c.Props["type"] ?? "char(255)").ToLowerInvariant();
					o.Columns.Add(c);
				}
				else if (key == "arguments")
				{
					rd.Expect('(');
					while (true)
					{
						rd.SkipSpace();
						if (rd.TryChar(')'))
							break;
						rd.Expect('(');
						rd.SkipSpace();
						string name = rd.Value();
						rd.SkipSpace();
						rd.TryChar(',');
						rd.SkipSpace();
						string type = rd.Value();
						rd.SkipSpace();
						rd.Expect(')');
						o.Arguments.Add(new string[] { name, type });
					}
				}
				else if (rd.Peek == '(')
				{
					rd.Expect('(');
					ReadProps(rd, o.Table, key + ".");
				}
				else
					o.Table[key] = rd.Value();
			}
		}

		private static void ReadProps(Reader rd, Props props, string prefix)
		{
			while (true)
			{
				rd.SkipSpace();
				if (rd.End)
					throw rd.Error("')' expected");
				if (rd.TryChar(')'))
					return;
				string key = rd.Word();
				if (key.Length == 0)
					throw rd.Error("property name expected");
				rd.SkipSpace();
				if (!rd.TryChar('='))
				{
					props[prefix + key] = "";
					continue;
				}
				rd.SkipSpace();
				if (rd.Peek == '(')
				{
					int start = rd.Pos;
					try
					{
						rd.Expect('(');
						ReadProps(rd, props, prefix + key + ".");
					}
					catch (FormatException)
					{
						// A group of bare values, such as by=("col1" "col2"), is kept as its text.
						rd.Pos = start;
						props[prefix + key] = rd.Value();
					}
				}
				else
					props[prefix + key] = rd.Value();
			}
		}

		/// <summary>Writes the current state back out as syntax that Parse reads.</summary>
		internal static string Write(DwObject o)
		{
			StringBuilder sb = new StringBuilder();
			if (o.Release.Length > 0)
				sb.Append("release ").Append(o.Release).Append(";\r\n");
			foreach (DwEntry e in o.Entries)
			{
				sb.Append(e.Keyword).Append('(');
				WriteProps(sb, e.Props);
				sb.Append(")\r\n");
				if (e.Keyword == "datawindow")
					WriteTable(sb, o);
			}
			return sb.ToString();
		}

		private static void WriteTable(StringBuilder sb, DwObject o)
		{
			sb.Append("table(");
			foreach (DwColumn c in o.Columns)
			{
				sb.Append("column=(");
				WriteProps(sb, c.Props);
				sb.Append(") ");
			}
			WriteProps(sb, o.Table);
			if (o.Arguments.Count > 0)
			{
				sb.Append(" arguments=(");
				foreach (string[] a in o.Arguments)
					sb.Append("(").Append(Quote(a[0])).Append(", ").Append(a[1]).Append(") ");
				sb.Append(")");
			}
			sb.Append(")\r\n");
		}

		private static void WriteProps(StringBuilder sb, Props props)
		{
			bool first = true;
			foreach (string k in props.Keys)
			{
				if (!first)
					sb.Append(' ');
				first = false;
				sb.Append(k).Append('=').Append(Quote(props.Values[k]));
			}
		}

		/// <summary>Quotes a value with <c>"</c> and the <c>~</c> escapes.</summary>
		internal static string Quote(string value)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char ch in value ?? "")
			{
				switch (ch)
				{
					case '"': sb.Append("~\""); break;
					case '~': sb.Append("~~"); break;
					case '\t': sb.Append("~t"); break;
					case '\n': sb.Append("~n"); break;
					case '\r': sb.Append("~r"); break;
					default: sb.Append(ch); break;
				}
			}
			return sb.Append('"').ToString();
		}

		/// <summary>
		/// A cursor over syntax text: words, values (bare, numbers, quoted with <c>"</c> or
		/// <c>'</c> and the <c>~</c> escapes).
		/// </summary>
		internal class Reader
		{
			private readonly string m_Text;
			internal int Pos;
			internal Reader(string text) { m_Text = text; }
			internal bool End { get { return Pos >= m_Text.Length; } }
			internal char Peek { get { return End ? '\0' : m_Text[Pos]; } }
			internal void SkipSpace()
			{
				while (!End && (char.IsWhiteSpace(m_Text[Pos]) || m_Text[Pos] == ','))
					Pos++;
			}
			internal bool TryChar(char ch)
			{
				if (Peek != ch)
					return false;
				Pos++;
				return true;
			}
			internal void Expect(char ch)
			{
				if (!TryChar(ch))
					throw Error("'" + ch + "' expected");
			}
			internal FormatException Error(string what)
			{
				int line = 1, col = 1;
				for (int i = 0; i < Pos && i < m_Text.Length; i++)
				{
					if (m_Text[i] == '\n') { line++; col = 1; }
					else col++;
				}
				return new FormatException("Line " + line + " Column " + col + ": " + what + ".");
			}
			internal string Word()
			{
				int start = Pos;
				while (!End && (char.IsLetterOrDigit(m_Text[Pos]) || m_Text[Pos] == '_' || m_Text[Pos] == '.' || m_Text[Pos] == '#' || m_Text[Pos] == '$'))
					Pos++;
				return m_Text.Substring(start, Pos - start);
			}
			internal string Value()
			{
				char q = Peek;
				if (q == '"' || q == '\'')
				{
					Pos++;
					StringBuilder sb = new StringBuilder();
					while (true)
					{
						if (End)
							throw Error("unterminated string");
						char ch = m_Text[Pos++];
						if (ch == q)
							break;
						if (ch == '~' && !End)
						{
							char n = m_Text[Pos++];
							switch (n)
							{
								case 't': sb.Append('\t'); break;
								case 'n': sb.Append('\n'); break;
								case 'r': sb.Append('\r'); break;
								default: sb.Append(n); break;
							}
						}
						else
							sb.Append(ch);
					}
					return sb.ToString();
				}
				int start = Pos;
				int depth = 0;
				while (!End)
				{
					char ch = m_Text[Pos];
					if (ch == '(')
						depth++;
					else if (ch == ')')
					{
						if (depth == 0)
							break;
						depth--;
					}
					else if (depth == 0 && (char.IsWhiteSpace(ch) || ch == ','))
						break;
					Pos++;
				}
				if (Pos == start)
					throw Error("value expected");
				return m_Text.Substring(start, Pos - start);
			}
		}

		#endregion

		#region Values

		/// <summary>The DWDataType of a column type text such as <c>char(20)</c> or <c>decimal(2)</c>.</summary>
		internal static DWDataType TypeOf(string type)
		{
			string t = (type ?? "").ToLowerInvariant();
			int p = t.IndexOf('(');
			if (p >= 0)
				t = t.Substring(0, p);
			switch (t.Trim())
			{
				case "long": case "int": case "integer": return DWDataType.Integer;
				case "ulong": return DWDataType.UnsignedInteger;
				case "decimal": return DWDataType.Decimal;
				case "number": case "double": return DWDataType.Double;
				case "real": return DWDataType.Real;
				case "date": return DWDataType.Date;
				case "datetime": case "timestamp": return DWDataType.DateTime;
				case "time": return DWDataType.Time;
				case "blob": return DWDataType.Blob;
				default: return DWDataType.String;
			}
		}

		/// <summary>The .NET type items of a column type are held as.</summary>
		internal static Type ClrType(string type)
		{
			switch (TypeOf(type))
			{
				case DWDataType.Integer: case DWDataType.UnsignedInteger: case DWDataType.Double: case DWDataType.Real: return typeof(double);
				case DWDataType.Decimal: return typeof(decimal);
				case DWDataType.Date: case DWDataType.DateTime: case DWDataType.Time: return typeof(DateTime);
				case DWDataType.Blob: return typeof(byte[]);
				default: return typeof(string);
			}
		}

		/// <summary>
		/// Converts a value (text or any .NET value) to what a column of the type holds; null for
		/// null; throws FormatException or InvalidCastException when it does not convert.
		/// </summary>
		internal static object Convert(object value, string type)
		{
			if (value == null || value is DBNull)
				return null;
			Type t = ClrType(type);
			if (t == typeof(string))
				return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : System.Convert.ToString(value, CultureInfo.InvariantCulture);
			if (t == typeof(byte[]))
				return value as byte[] ?? Encoding.UTF8.GetBytes(value.ToString());
			if (t == typeof(DateTime))
			{
				if (value is DateTime)
					return value;
				string s = value.ToString().Trim();
				DateTime d;
				if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
					return d;
				TimeSpan ts;
				if (TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out ts))
					return new DateTime(1900, 1, 1).Add(ts);
				throw new FormatException("'" + s + "' is no date or time.");
			}
			if (value is string)
			{
				string s = ((string)value).Trim();
				if (t == typeof(decimal))
					return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
				return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			if (value is DateTime)
				throw new InvalidCastException();
			return System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}

		/// <summary>Text of a held value, as the engine shows items.</summary>
		internal static string Text(object value, string type)
		{
			if (value == null)
				return null;
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				switch (TypeOf(type))
				{
					case DWDataType.Date: return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
					case DWDataType.Time: return d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
					default: return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				}
			}
			if (value is byte[])
				return Encoding.UTF8.GetString((byte[])value);
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
