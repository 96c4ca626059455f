/*
 * Supplies what the tests share: DataWindow syntax for an employee object and a department object,
 * a throwaway SQLite employee database, and helpers that run parameterised SQL against it. It also
 * gives a native Transaction connected to that database through ODBC, and a library folder of
 * saved objects. Each database and each library is created in its own new temp folder, so tests
 * never see one another's files.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Sybase.DataWindow;

// Windows Forms dialogs are shared by the whole process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Sybase.DataWindow.Tests
{
	/// <summary>Syntax and folders the tests share.</summary>
	internal static class Fixtures
	{
		/// <summary>An employee object with columns of several types.</summary>
		internal const string EmployeeSyntax = @"release 10;
datawindow(units=0 processing=1 color=16777215)
header(height=80)
detail(height=72)
table(column=(type=long key=yes update=yes name=emp_id dbname=""employee.emp_id"")
 column=(type=char(40) update=yes name=emp_name dbname=""employee.emp_name"")
 column=(type=decimal(2) update=yes name=salary dbname=""employee.salary"")
 column=(type=number update=yes name=rating dbname=""employee.rating"")
 column=(type=date update=yes name=hired dbname=""employee.hired"")
 column=(type=datetime update=yes name=updated dbname=""employee.updated"")
 column=(type=time update=yes name=starts dbname=""employee.starts"")
 column=(type=long update=yes name=dept_id dbname=""employee.dept_id"")
 retrieve=""SELECT emp_id, emp_name, salary, rating, hired, updated, starts, dept_id FROM employee WHERE dept_id >= :dept ORDER BY emp_id""
 update=""employee"" arguments=((""dept"", number)))
text(band=header alignment=""2"" text=""Name"" x=""10"" y=""4"" height=""64"" width=""300"" color=""0"" name=emp_name_t)
column(band=detail id=1 alignment=""1"" x=""10"" y=""4"" height=""64"" width=""200"" name=emp_id edit.limit=0 edit.required=yes)
column(band=detail id=2 x=""220"" y=""4"" height=""64"" width=""400"" name=emp_name edit.limit=40)
";

		/// <summary>
		/// Returns a DataStore built from EmployeeSyntax with no transaction set; callers attach
		/// one before retrieving.
		/// </summary>
		internal static DataStore Employees()
		{
			DataStore ds = new DataStore();
			ds.Create(EmployeeSyntax);
			return ds;
		}

		/// <summary>
		/// A new SQLite database file with the employee table and three rows (two in
		/// department 10, one in 20).
		/// </summary>
		internal static string EmployeeDatabase()
		{
			// Each call gets a new folder, so the CREATE TABLE below never meets an existing
			// table.
			string file = Path.Combine(TempFolder(), "emp.db");
			using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
			{
				c.Open();
				// The column types mirror EmployeeSyntax; the dates and times in the rows below
				// are passed as text.
				Execute(c, "CREATE TABLE employee (emp_id INTEGER PRIMARY KEY, emp_name VARCHAR(40), salary NUMERIC, rating REAL, hired DATE, updated TIMESTAMP, starts TIME, dept_id INTEGER)");
				object[][] rows = {
					new object[] { 1, "Ann", 1000.5m, 1.5, "2020-01-02", "2020-01-02 10:00:00", "08:00:00", 10 },
					new object[] { 2, "Bob", 2000m, 2.5, "2021-03-04", "2021-03-04 11:00:00", "09:00:00", 10 },
					new object[] { 3, "Cy", 3000m, 3.5, "2022-05-06", "2022-05-06 12:00:00", "10:00:00", 20 } };
				foreach (object[] row in rows)
					Execute(c, "INSERT INTO employee VALUES (?, ?, ?, ?, ?, ?, ?, ?)", row);
			}
			return file;
		}

		/// <summary>
		/// Adds one unnamed parameter per value, in order, to fill the ? placeholders. It returns
		/// the first column of the first row, as ExecuteScalar does, or null when the statement
		/// yields no rows.
		/// </summary>
		internal static object Execute(System.Data.IDbConnection c, string sql, params object[] values)
		{
			using (System.Data.IDbCommand cmd = c.CreateCommand())
			{
				cmd.CommandText = sql;
				foreach (object v in values)
				{
					System.Data.IDbDataParameter p = cmd.CreateParameter();
					p.Value = v;
					cmd.Parameters.Add(p);
				}
				return cmd.ExecuteScalar();
			}
		}

		internal static object Query(string file, string sql, params object[] values)
		{
			// A fresh connection is opened for each call, so every check reads what has reached
			// the file.
			using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
			{
				c.Open();
				return Execute(c, sql, values);
			}
		}

		internal static Transaction Connected(string file)
		{
			Transaction t = new Transaction();
			t.Dbms = DbmsType.Odbc;
			// The connect string names the SQLite3 ODBC driver and the database file. Connect is
			// called here so callers get a live Transaction.
			t.DbParameter = "ConnectString='Driver=SQLite3;Database=" + file + "'";
			t.Connect();
			return t;
		}

		internal const string DeptSyntax = @"release 10;
datawindow(processing=1)
table(column=(type=long key=yes name=dept_id dbname=""dept.dept_id"")
 column=(type=char(30) name=dept_name dbname=""dept.dept_name"")
 retrieve=""SELECT dept_id, dept_name FROM dept"")
column(band=detail id=1 name=dept_id)
column(band=detail id=2 name=dept_name)
";

		/// <summary>
		/// A library folder <c>app.pbl</c> holding d_emp, d_dept and d_master (a drop-down
		/// DataWindow column on d_dept and a nested report of d_emp).
		/// </summary>
		internal static string Library()
		{
			string library = Path.Combine(TempFolder(), "app.pbl");
			Directory.CreateDirectory(library);
			File.WriteAllText(Path.Combine(library, "d_emp.srd"), EmployeeSyntax);
			File.WriteAllText(Path.Combine(library, "d_dept.srd"), DeptSyntax);
			// d_master is the department syntax with two changes: dept_id gets a drop-down
			// DataWindow edit style on d_dept, and a nested report of d_emp is added to the detail
			// band.
			File.WriteAllText(Path.Combine(library, "d_master.srd"), DeptSyntax.Replace("column(band=detail id=1 name=dept_id)",
				"column(band=detail id=1 name=dept_id dddw.name=d_dept dddw.displaycolumn=dept_name dddw.datacolumn=dept_id)\r\nreport(band=detail dataobject=\"d_emp\" name=staff)"));
			return library;
		}

		internal static string TempFolder()
		{
			// The "N" format writes the GUID as 32 hex digits without hyphens, giving each call a
			// new folder name.
			string dir = Path.Combine(Path.GetTempPath(), "dwtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
