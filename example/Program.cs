/*
 * Builds a throwaway SQLite employee database, then runs the DataWindow API against it. A
 * Transaction connects over ODBC, and a DataStore loaded from app.pbl retrieves rows, is edited
 * and written back through UpdateData, then is retrieved and printed again so the two listings
 * show the change. The transaction is disconnected before the form opens, so the DataWindowControl
 * only loads and shows the same object by name, and its style is printed once the form is shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Sybase.DataWindow;

namespace Example
{
	/// <summary>
	/// Retrieves employees into a DataStore through a Transaction, changes and adds one, updates,
	/// retrieves again, then shows the same DataWindow object in a DataWindowControl.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the thread that runs Application.Run.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// A fresh folder for each run, so CREATE TABLE never meets a table left by an earlier
			// run.
			string folder = Path.Combine(Path.GetTempPath(), "dwexample_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string database = Path.Combine(folder, "example.db");
			CreateDatabase(database);
			string libraryList = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.pbl");

			Transaction transaction = new Transaction();
			transaction.Dbms = DbmsType.Odbc;
			// Quoting the value keeps it whole: TransactionFunctions.Parm reads a quoted value up
			// to the closing quote, while an unquoted value ends at the first comma, which a temp
			// path may contain.
			transaction.DbParameter = "ConnectString='Driver=SQLite3;Database=" + database + "'";
			transaction.Connect();

			DataStore employees = new DataStore(libraryList, "d_employee");
			employees.SetTransaction(transaction);
			employees.Retrieve(10);
			Print("Before the update", employees);

			// Rows are numbered from 1; if row 1 is Ann, her salary of 1000.50 becomes 1100.50.
			employees.SetItemDecimal(1, "salary", employees.GetItemDecimal(1, "salary") + 100m);
			// InsertRow(0) appends and returns the new row's number, which the next four calls
			// use.
			int row = employees.InsertRow(0);
			employees.SetItemDouble(row, "emp_id", 4);
			employees.SetItemString(row, "emp_name", "Dee");
			employees.SetItemDecimal(row, "salary", 2500m);
			employees.SetItemDouble(row, "dept_id", 10);
			employees.UpdateData();

			employees.Retrieve(10);
			Print("After the update", employees);
			transaction.Disconnect();

			Form form = new Form();
			form.Text = "DataWindow example";
			DataWindowControl control = new DataWindowControl();
			control.Dock = DockStyle.Fill;
			control.LibraryList = libraryList;
			control.DataWindowObject = "d_employee";
			form.Controls.Add(control);
			form.Shown += (s, e) => Console.WriteLine("Form shown: " + control.DataWindowObject + ", style " + control.Style);
			Application.Run(form);
		}

		/// <summary>Makes the employee table with three rows.</summary>
		static void CreateDatabase(string file)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				using (SqliteCommand create = connection.CreateCommand())
				{
					create.CommandText = "CREATE TABLE employee (emp_id INTEGER PRIMARY KEY, emp_name VARCHAR(40), salary NUMERIC, dept_id INTEGER)";
					create.ExecuteNonQuery();
				}
				object[][] rows = {
					new object[] { 1, "Ann", 1000.5, 10 },
					new object[] { 2, "Bob", 2000, 10 },
					new object[] { 3, "Cy", 3000, 20 } };
				foreach (object[] values in rows)
				{
					using (SqliteCommand insert = connection.CreateCommand())
					{
						insert.CommandText = "INSERT INTO employee (emp_id, emp_name, salary, dept_id) VALUES (@id, @name, @salary, @dept)";
						insert.Parameters.AddWithValue("@id", values[0]);
						insert.Parameters.AddWithValue("@name", values[1]);
						insert.Parameters.AddWithValue("@salary", values[2]);
						insert.Parameters.AddWithValue("@dept", values[3]);
						insert.ExecuteNonQuery();
					}
				}
			}
		}

		static void Print(string title, DataStore employees)
		{
			Console.WriteLine(title + ":");
			for (int row = 1; row <= employees.RowCount; row++)
				Console.WriteLine("  {0}  {1,-6} {2,10:0.00}", employees.GetItemDouble(row, "emp_id"), employees.GetItemString(row, "emp_name"), employees.GetItemDecimal(row, "salary"));
		}
	}
}
