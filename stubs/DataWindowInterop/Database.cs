// Stand-in for the engine's database interface. DBMS "ADO.NET" uses the connection registered
// with Sharing under the ShareID of DBParm; DBMS "ODBC" opens an OdbcConnection on the
// ConnectString='...' of DBParm. Retrieve and update run the object's SQL with every value a
// parameter, and raise the retrieve, update, SQL preview and database error notifications.
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Odbc;
	using System.Text;
	using System.Text.RegularExpressions;
	using Sybase.PowerBuilder.Db;

	/// <summary>A connected session: what a DBCommandBlk handle stands for.</summary>
	internal class DbSession
	{
		internal IDbConnection Connection;
		internal IDbTransaction Transaction;
		internal bool Owned;
		internal bool Odbc;
	}

	/// <summary>
	/// Connects and disconnects sessions, and writes DataWindow syntax for a SELECT.
	/// </summary>
	public static class TransactionFunctions
	{
		private static readonly Dictionary<long, DbSession> s_Sessions = new Dictionary<long, DbSession>();
		private static long s_NextSession = 0x70000;

		internal static DbSession Session(IntPtr handle)
		{
			lock (s_Sessions)
			{
				DbSession s;
				return s_Sessions.TryGetValue(handle.ToInt64(), out s) ? s : null;
			}
		}

		/// <summary>The value of <c>key=value</c> or <c>key='value'</c> in a DBParm text.</summary>
		internal static string Parm(string dbParm, string key)
		{
			Match m = Regex.Match(dbParm ?? "", @"(^|,)\s*" + Regex.Escape(key) + @"\s*=\s*('(?<v>[^']*)'|(?<v>[^,]*))", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups["v"].Value.Trim() : null;
		}

		public static IntPtr Connect(ConnectArgs args)
		{
			DbSession session = new DbSession();
			string dbms = (args.DBMS ?? "").Trim().ToUpperInvariant();
			try
			{
				if (dbms == "ADO.NET")
				{
					int id;
					int.TryParse(Parm(args.DBParm, "ShareID"), out id);
					session.Connection = Sharing.GetSharingObject(id) as IDbConnection;
					if (session.Connection == null)
						throw new InvalidOperationException("No shared connection has the ShareID " + id + ".");
				}
				else if (dbms == "ODBC")
				{
					string cs = Parm(args.DBParm, "ConnectString");
					if (string.IsNullOrEmpty(cs))
						throw new InvalidOperationException("DBParm has no ConnectString.");
					// This stub opens the data source through System.Data.Odbc, while the real
					// engine connects through its own ODBC interface.
					OdbcConnection c = new OdbcConnection(cs);
					c.Open();
					session.Connection = c;
					session.Owned = true;
					session.Odbc = true;
				}
				else
					throw new NotSupportedException("The DBMS " + args.DBMS + " has no interface here.");
			}
			catch (Exception e)
			{
				args.SQLCode = -1;
				args.SQLErrText = e.Message;
				return IntPtr.Zero;
			}
			args.SQLCode = 0;
			args.SQLErrText = "";
			lock (s_Sessions)
			{
				IntPtr handle = new IntPtr(s_NextSession++);
				s_Sessions[handle.ToInt64()] = session;
				return handle;
			}
		}

		public static void Disconnect(IntPtr dbCommandBlk, ConnectArgs args)
		{
			DbSession s;
			lock (s_Sessions)
			{
				s = Session(dbCommandBlk);
				s_Sessions.Remove(dbCommandBlk.ToInt64());
			}
			if (s != null && s.Owned)
				s.Connection.Close();
		}

		public static void UpdateAdoTransaction(IntPtr dbCommandBlk, int shareId)
		{
			DbSession s = Session(dbCommandBlk);
			if (s != null)
				s.Transaction = Sharing.GetSharingObject(shareId) as IDbTransaction;
		}

		/// <summary>
		/// Syntax for a SELECT: a column per result column, typed from its values' type, and the
		/// style <c>style(type=tabular|grid|form|graph|group|label)</c>.
		/// </summary>
		public static string DataWindowSyntaxFromSql(IntPtr dbCommandBlk, string sqlSyntax, string styleString, ref string message)
		{
			DbSession s = Session(dbCommandBlk);
			if (s == null)
			{
				message = "The transaction is not connected.";
				return null;
			}
			Match m = Regex.Match(styleString ?? "", @"type\s*=\s*(\w+)", RegexOptions.IgnoreCase);
			int processing = Array.IndexOf(new string[] { "tabular", "grid", "form", "graph", "group", "label" }, m.Success ? m.Groups[1].Value.ToLowerInvariant() : "tabular") + 1;
			try
			{
				StringBuilder table = new StringBuilder("table(");
				StringBuilder objects = new StringBuilder();
				using (IDbCommand cmd = s.Connection.CreateCommand())
				{
					cmd.CommandText = sqlSyntax;
					cmd.Transaction = s.Transaction;
					using (IDataReader rd = cmd.ExecuteReader())
					{
						for (int i = 0; i < rd.FieldCount; i++)
						{
							string name = rd.GetName(i);
							table.Append("column=(type=").Append(TypeName(rd.GetFieldType(i))).Append(" name=").Append(name).Append(" dbname=").Append(Engine.Quote(name)).Append(") ");
							objects.Append("column(band=detail id=").Append(i + 1).Append(" name=").Append(name).Append(")\r\n");
						}
					}
				}
				table.Append("retrieve=").Append(Engine.Quote(sqlSyntax)).Append(")\r\n");
				// The syntax written here holds only the table and one detail-band column entry
				// per result column. It has no header band, text labels or positions, which the
				// real syntax generation also writes.
				return "release 10;\r\ndatawindow(processing=" + Math.Max(processing, 1) + ")\r\n" + table + objects;
			}
			catch (Exception e)
			{
				message = e.Message;
				return null;
			}
		}

		private static string TypeName(Type t)
		{
			if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte))
				return "long";
			if (t == typeof(double) || t == typeof(float))
				return "number";
			if (t == typeof(decimal))
				return "decimal(4)";
			if (t == typeof(DateTime))
				return "datetime";
			if (t == typeof(byte[]))
				return "blob";
			return "char(255)";
		}
	}

	public partial class SemanticFunctions
	{
		private static DbSession SessionOf(DwObject o)
		{
			for (; o != null; o = o.Parent)
				if (o.Session != null)
					return o.Session;
			return null;
		}

		public int SetTransObject(IntPtr pDW, IntPtr dbCommandBlk)
		{
			DwObject o = Engine.Get(pDW);
			DbSession s = TransactionFunctions.Session(dbCommandBlk);
			if (o == null || s == null)
				return -1;
			o.Session = s;
			return 0;
		}

		public int ResetTransObject(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			o.Session = null;
			o.Trans = null;
			return 0;
		}

		public int SetTrans(IntPtr pDW, string database, string dbms, string dbPass, string logId, string logPass, string serverName, string userId, string dbParm)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return -1;
			o.Trans = new string[] { database, dbms, dbPass, logId, logPass, serverName, userId, dbParm };
			return 0;
		}

		public void GetTrans(IntPtr pDW, out string name, out string dbPass, out string logPass, out string logId, out string serverName, out string database, out string userId, out string dbParm)
		{
			DwObject o = Engine.Get(pDW);
			string[] t = o == null ? null : o.Trans;
			name = t != null || SessionOf(o) != null ? "SQLCA" : "";
			database = t == null ? "" : t[0];
			dbPass = t == null ? "" : t[2];
			logId = t == null ? "" : t[3];
			logPass = t == null ? "" : t[4];
			serverName = t == null ? "" : t[5];
			userId = t == null ? "" : t[6];
			dbParm = t == null ? "" : t[7];
		}

		public string GetSqlSelect(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null ? "" : o.SelectSql;
		}

		public int SetSQLSelect(IntPtr pDW, string sql)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || string.IsNullOrEmpty(sql) || !sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
				return -1;
			o.SelectSql = sql;
			return 1;
		}

		public int SetSQLPreview(IntPtr pDW, string sql)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || !o.Updating)
				return -5;
			o.PreviewSql = sql;
			return 0;
		}

		public int DBCancel(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return SessionOf(o) == null ? -3 : 0;
		}

		/// <summary>
		/// Raises the SQL preview (the handler may change the statement through SetSQLPreview):
		/// 0 execute, 1 cancel, 2 skip.
		/// </summary>
		private static int Preview(DwObject o, int method, int verb, ref string sql, int buffer, int row)
		{
			o.PreviewSql = sql;
			o.Updating = true;
			int reply;
			try
			{
				reply = Engine.Raise(o, 2319, method, verb, sql, buffer, row);
			}
			finally
			{
				o.Updating = false;
			}
			sql = o.PreviewSql;
			return reply;
		}

		/// <summary>
		/// A command for <paramref name="sql"/>: <c>:name</c> placeholders become positional
		/// parameters taking the retrieval arguments, then <paramref name="extra"/> fills the
		/// <c>?</c> already in the text.
		/// </summary>
		private static IDbCommand Command(DbSession s, DwObject o, string sql, object[] args, List<object> extra)
		{
			IDbCommand cmd = s.Connection.CreateCommand();
			cmd.Transaction = s.Transaction;
			List<object> values = new List<object>();
			StringBuilder text = new StringBuilder();
			int extraIndex = 0;
			char quote = '\0';
			for (int i = 0; i < sql.Length; i++)
			{
				char ch = sql[i];
				if (quote != '\0')
				{
					if (ch == quote)
						quote = '\0';
				}
				else if (ch == '\'' || ch == '"')
					quote = ch;
				else if (ch == '?' && extra != null && extraIndex < extra.Count)
					values.Add(extra[extraIndex++]);
				else if (ch == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
				{
					int end = i + 1;
					while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_'))
						end++;
					string name = sql.Substring(i + 1, end - i - 1);
					int index = o.Arguments.FindIndex(a => a[0].Equals(name, StringComparison.OrdinalIgnoreCase));
					values.Add(index >= 0 && args != null && index < args.Length ? args[index] : null);
					text.Append('?');
					i = end - 1;
					continue;
				}
				text.Append(ch);
			}
			cmd.CommandText = text.ToString();
			foreach (object v in values)
			{
				IDbDataParameter p = cmd.CreateParameter();
				object value = v ?? DBNull.Value;
				if (s.Odbc && value is decimal)
					value = (double)(decimal)value;
				if (value is DateTime && s.Odbc)
					value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
				p.Value = value;
				cmd.Parameters.Add(p);
			}
			return cmd;
		}

		private static int DbError(DwObject o, Exception e, string sql, int buffer, int row)
		{
			OdbcException odbc = e as OdbcException;
			int code = odbc != null && odbc.Errors.Count > 0 ? odbc.Errors[0].NativeError : -1;
			Engine.Raise(o, 1536, code, e.Message, sql, buffer, row);
			return -1;
		}

		/// <summary>Fills a row from the current record, columns by position.</summary>
		private static void Fill(DwObject o, DwRow r, IDataRecord rec)
		{
			for (int c = 0; c < o.Columns.Count && c < rec.FieldCount; c++)
			{
				object v = rec.IsDBNull(c) ? null : rec.GetValue(c);
				r.Values[c] = Engine.Convert(v, o.Columns[c].Type);
				r.Original[c] = r.Values[c];
				r.ItemModified[c] = false;
			}
			r.Status = 0;
			r.Retrieved = true;
		}

		public int Retrieve(IntPtr pDW, bool flag, object[] args)
		{
			DwObject o = Engine.Get(pDW);
			DbSession s = SessionOf(o);
			if (o == null)
				return -1;
			if (s == null)
				return DbError(o, new InvalidOperationException("No transaction is set."), o.SelectSql, 0, 0);
			int start = Engine.Raise(o, 768);
			if (start == 1)
				return -9;
			string sql = o.SelectSql;
			int preview = Preview(o, 1, 1, ref sql, 0, 0);
			if (preview == 1)
				return -9;
			o.LastArgs = args ?? new object[0];
			List<DwRow> rows = o.Buffers.Rows[0];
			if (start != 2)
			{
				foreach (List<DwRow> b in o.Buffers.Rows)
					b.Clear();
				o.CurrentRow = 0;
			}
			int count = 0;
			if (preview != 2)
			{
				try
				{
					using (IDbCommand cmd = Command(s, o, sql, args, null))
					using (IDataReader rd = cmd.ExecuteReader())
					{
						while (rd.Read())
						{
							DwRow r = o.NewRow();
							Fill(o, r, rd);
							rows.Add(r);
							count++;
							if (flag && Engine.Raise(o, 770, rows.Count) == 1)
								break;
						}
					}
				}
				catch (Exception e)
				{
					return DbError(o, e, sql, 0, 0);
				}
			}
			if (o.CurrentRow == 0 && rows.Count > 0)
				o.CurrentRow = 1;
			if (o.Filter.Length > 0)
				Filter(pDW);
			if (o.Sort.Length > 0)
				Sort(pDW);
			Engine.Raise(o, 769, count);
			return count;
		}

		/// <summary>The database name of a column: its dbname after the last dot.</summary>
		private static string DbName(DwColumn c)
		{
			string db = c.Props["dbname"] ?? c.Name;
			return db.Substring(db.LastIndexOf('.') + 1);
		}

		private static bool Yes(string value)
		{
			return value != null && value.Equals("yes", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary><c> WHERE k = ? AND ...</c> on the key columns (all columns without keys), original values.</summary>
		private static string Where(DwObject o, DwRow r, List<object> values)
		{
			List<int> keys = new List<int>();
			for (int c = 0; c < o.Columns.Count; c++)
				if (Yes(o.Columns[c].Props["key"]))
					keys.Add(c);
			if (keys.Count == 0)
				for (int c = 0; c < o.Columns.Count; c++)
					keys.Add(c);
			List<string> parts = new List<string>();
			foreach (int c in keys)
			{
				if (r.Original[c] == null)
					parts.Add(DbName(o.Columns[c]) + " IS NULL");
				else
				{
					parts.Add(DbName(o.Columns[c]) + " = ?");
					values.Add(r.Original[c]);
				}
			}
			return " WHERE " + string.Join(" AND ", parts.ToArray());
		}

		private static bool Updatable(DwObject o, int c)
		{
			bool any = o.Columns.Exists(x => x.Props["update"] != null);
			return !any || Yes(o.Columns[c].Props["update"]);
		}

		public int Update(IntPtr pDW, bool acceptText, bool resetFlags)
		{
			DwObject o = Engine.Get(pDW);
			DbSession s = SessionOf(o);
			if (o == null)
				return -1;
			string table = o.Table["update"];
			if (s == null || string.IsNullOrEmpty(table))
				return DbError(o, new InvalidOperationException(s == null ? "No transaction is set." : "The DataWindow is not updatable."), "", 0, 0);
			if (Engine.Raise(o, 1024) == 1)
				return -9;
			int inserted = 0, updated = 0, deleted = 0;
			List<object[]> work = new List<object[]>();
			for (int i = 0; i < o.Buffers.Rows[1].Count; i++)
				if (o.Buffers.Rows[1][i].Retrieved)
					work.Add(new object[] { (short)1, i + 1 });
			foreach (short b in new short[] { 0, 2 })
				for (int i = 0; i < o.Buffers.Rows[b].Count; i++)
					if (o.Buffers.Rows[b][i].Status == 1 || o.Buffers.Rows[b][i].Status == 3)
						work.Add(new object[] { b, i + 1 });
			foreach (object[] item in work)
			{
				short buffer = (short)item[0];
				int row = (int)item[1];
				DwRow r = o.Buffers.Rows[buffer][row - 1];
				List<object> values = new List<object>();
				string sql;
				int verb;
				if (buffer == 1)
				{
					verb = 3;
					sql = "DELETE FROM " + table + Where(o, r, values);
				}
				else if (r.Status == 3)
				{
					verb = 2;
					List<string> names = new List<string>();
					for (int c = 0; c < o.Columns.Count; c++)
						if (Updatable(o, c))
						{
							names.Add(DbName(o.Columns[c]));
							values.Add(r.Values[c]);
						}
					sql = "INSERT INTO " + table + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?").ToArray()) + ")";
				}
				else
				{
					verb = 4;
					List<string> sets = new List<string>();
					for (int c = 0; c < o.Columns.Count; c++)
						if (Updatable(o, c) && r.ItemModified[c])
						{
							sets.Add(DbName(o.Columns[c]) + " = ?");
							values.Add(r.Values[c]);
						}
					if (sets.Count == 0)
						continue;
					sql = "UPDATE " + table + " SET " + string.Join(", ", sets.ToArray()) + Where(o, r, values);
				}
				int reply = Preview(o, 3, verb, ref sql, buffer, row);
				if (reply == 1)
					return -9;
				if (reply == 2)
					continue;
				try
				{
					using (IDbCommand cmd = Command(s, o, sql, null, values))
						cmd.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					return DbError(o, e, sql, buffer, row);
				}
				if (verb == 2)
					inserted++;
				else if (verb == 4)
					updated++;
				else
					deleted++;
			}
			if (resetFlags)
				ResetUpdate(pDW);
			Engine.Raise(o, 1025, inserted, updated, deleted);
			return 0;
		}

		/// <summary>Reads a row again from the database by its original key values.</summary>
		public int ReselectRow(IntPtr pDW, int row)
		{
			DwObject o = Engine.Get(pDW);
			DbSession s = SessionOf(o);
			DwRow r = o == null ? null : o.GetRow(row, 0);
			if (r == null)
				return -1;
			if (s == null)
				return DbError(o, new InvalidOperationException("No transaction is set."), o.SelectSql, 0, row);
			List<object> values = new List<object>();
			string sql = "SELECT * FROM (" + o.SelectSql + ") dw_reselect" + Where(o, r, values);
			if (Preview(o, 2, 1, ref sql, 0, row) != 0)
				return -9;
			try
			{
				using (IDbCommand cmd = Command(s, o, sql, o.LastArgs, values))
				using (IDataReader rd = cmd.ExecuteReader())
				{
					if (!rd.Read())
						return -1;
					Fill(o, r, rd);
				}
			}
			catch (Exception e)
			{
				return DbError(o, e, sql, 0, row);
			}
			return 1;
		}
	}
}
