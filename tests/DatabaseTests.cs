/*
 * Drives DataStores against a fresh SQLite employee file in two ways: through a native Transaction
 * connected over ODBC, and through an AdoTransaction wrapping an ADO.NET connection that is
 * already open. Each test builds its own database with Fixtures.EmployeeDatabase. Results are
 * checked by querying the file directly with Fixtures.Query, so the assertions see what reached
 * the file rather than the DataStore's buffer. Retrieve, update, reselect, statement rewriting,
 * event handlers, error paths, syntax generated from SQL and the design-time connection test are
 * covered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sybase.Data.AseClient;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>Retrieve and update through Transaction and AdoTransaction on a SQLite file.</summary>
	public class DatabaseTests
	{
		[Fact]
		public void NativeTransactionRetrievesAndUpdates()
		{
			string file = Fixtures.EmployeeDatabase();
			Transaction t = Fixtures.Connected(file);
			DataStore ds = Fixtures.Employees();
			ds.SetTransaction(t);
			List<string> events = new List<string>();
			// These handlers record the event order. The expected list puts one SqlPreview of verb
			// Select between BeginRetrieve and the first RowRetrieved.
			ds.BeginRetrieve += (s, e) => events.Add("begin");
			ds.RowRetrieved += (s, e) => events.Add("row" + e.RowNumber);
			ds.EndRetrieve += (s, e) => events.Add("end" + e.RowCount);
			ds.SqlPreview += (s, e) => events.Add(e.SqlVerb.ToString());

			// The retrieve argument feeds :dept in WHERE dept_id >= :dept, so 0 takes all three
			// rows. On the next line, 20 takes only Cy and returns 1, hence the + 1 to compare
			// with 2.
			Assert.Equal(3, ds.Retrieve(0));
			Assert.Equal(2, ds.Retrieve(20) + 1);
			Assert.Equal("Cy", ds.GetItemString(1, "emp_name"));
			Assert.Equal(new[] { "begin", "Select", "row1", "row2", "row3", "end3", "begin", "Select", "row1", "end1" }, events.ToArray());
			Assert.Equal(3000m, ds.GetItemDecimal(1, "salary"));
			Assert.Equal(new DateTime(2022, 5, 6), ds.GetItemDate(1, "hired"));

			// With dept 10 all three rows come back ordered by emp_id, so row 1 is Ann and row 2
			// is Bob. The edits below make one update, one delete and one insert, matching the
			// EndUpdate counts.
			ds.Retrieve(10);
			ds.SetItemString(1, "emp_name", "Anne");
			ds.DeleteRow(2);
			int row = ds.InsertRow(0);
			ds.SetItemDouble(row, "emp_id", 4);
			ds.SetItemString(row, "emp_name", "Dee");
			ds.SetItemDecimal(row, "salary", 4000.25m);
			ds.SetItemDouble(row, "dept_id", 10);
			EndUpdateEventArgs end = null;
			ds.EndUpdate += (s, e) => end = e;
			ds.UpdateData();
			Assert.Equal(1, end.RowsInserted);
			Assert.Equal(1, end.RowsUpdated);
			Assert.Equal(1, end.RowsDeleted);
			Assert.Equal("Anne", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 1));
			// SQLite returns COUNT(*) as a 64-bit integer, so the expected zero is written as a
			// long.
			Assert.Equal(0L, Fixtures.Query(file, "SELECT COUNT(*) FROM employee WHERE emp_id = ?", 2));
			Assert.Equal(4000.25, Convert.ToDouble(Fixtures.Query(file, "SELECT salary FROM employee WHERE emp_id = ?", 4)));
			Assert.Equal(RowStatus.NotModified, ds.GetRowStatus(1, DataBuffer.Primary));

			Fixtures.Query(file, "UPDATE employee SET emp_name = ? WHERE emp_id = ?", "Ann B", 1);
			// The name is changed behind the DataStore's back. ReselectRow reads row 1 again from
			// the database and replaces the buffered value.
			ds.ReselectRow(1);
			Assert.Equal("Ann B", ds.GetItemString(1, "emp_name"));

			// The new SELECT has no WHERE clause, so the argument given to Retrieve no longer
			// filters. All three rows come back, highest emp_id (Dee) first.
			ds.SetSqlSelect("SELECT emp_id, emp_name, salary, rating, hired, updated, starts, dept_id FROM employee ORDER BY emp_id DESC");
			Assert.Contains("DESC", ds.GetSqlSelect());
			Assert.Equal(3, ds.Retrieve(0));
			Assert.Equal("Dee", ds.GetItemString(1, "emp_name"));
			// With sort criteria set, the retrieved rows are expected in ascending name order, so
			// Ann B and not Dee becomes row 1.
			ds.SetSort("emp_name A");
			ds.Retrieve(0);
			Assert.Equal("Ann B", ds.GetItemString(1, "emp_name"));
			ds.DbCancel();
			t.Disconnect();
		}

		[Fact]
		public void HandlersCancelAndSkip()
		{
			string file = Fixtures.EmployeeDatabase();
			DataStore ds = Fixtures.Employees();
			ds.SetTransaction(Fixtures.Connected(file));
			ds.BeginRetrieve += (s, e) => e.Action = BeginRetrieveAction.Cancel;
			Assert.Equal(0, ds.Retrieve(0));

			ds = Fixtures.Employees();
			ds.SetTransaction(Fixtures.Connected(file));
			ds.Retrieve(0);
			ds.SetItemString(1, "emp_name", "skipped");
			ds.SetItemString(2, "emp_name", "written");
			// Skip drops only the UPDATE for row 1, while row 2's UPDATE still runs. The file
			// therefore keeps Ann for emp_id 1 and gets written for emp_id 2.
			ds.SqlPreview += (s, e) => { if (e.SqlVerb == SqlVerb.Update && e.RowNumber == 1) e.Action = SqlPreviewAction.Skip; };
			ds.UpdateData();
			Assert.Equal("Ann", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 1));
			Assert.Equal("written", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 2));

			// A handler may rewrite the statement being previewed; outside a preview it is refused.
			DataStore rewrite = Fixtures.Employees();
			rewrite.SetTransaction(Fixtures.Connected(file));
			rewrite.Retrieve(0);
			rewrite.SetItemString(3, "emp_name", "typed");
			// Calling SetSqlUpdate inside the SqlPreview handler replaces the statement about to
			// run. Here it wraps the bound name in upper(), so the file gets TYPED.
			rewrite.SqlPreview += (s, e) => { if (e.SqlVerb == SqlVerb.Update) rewrite.SetSqlUpdate(e.SqlSyntax.Replace("emp_name = ?", "emp_name = upper(?)")); };
			rewrite.UpdateData();
			Assert.Equal("TYPED", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 3));
			Assert.Throws<InvalidOperationException>(() => rewrite.SetSqlUpdate("UPDATE employee SET emp_name = 'x'"));

			// Appending rows keeps what an earlier retrieve brought.
			rewrite.BeginRetrieve += (s, e) => e.Action = BeginRetrieveAction.AppendRows;
			// AppendRows keeps the three rows already held. Retrieve reports the three it fetched,
			// while RowCount becomes six.
			Assert.Equal(3, rewrite.Retrieve(0));
			Assert.Equal(6, rewrite.RowCount);

			// ds is the DataStore that still carries the Skip handler. Cancelling BeginUpdate
			// writes nothing, so row 2 keeps written.
			ds.BeginUpdate += (s, e) => e.Cancel = true;
			ds.SetItemString(2, "emp_name", "never");
			ds.UpdateData();
			Assert.Equal("written", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 2));
		}

		[Fact]
		public void ErrorsThrowTheLibrarysExceptions()
		{
			string file = Fixtures.EmployeeDatabase();
			DataStore ds = Fixtures.Employees();
			Assert.Throws<InvalidOperationException>(() => ds.Retrieve(0));

			ds.SetTransaction(Fixtures.Connected(file));
			ds.Retrieve(0);
			int row = ds.InsertRow(0);
			ds.SetItemDouble(row, "emp_id", 1);
			// emp_id 1 already exists, so the INSERT breaks the primary key. The exception carries
			// the database's error text and the statement that failed.
			DbErrorException x = Assert.Throws<DbErrorException>(() => ds.UpdateData());
			Assert.Contains("UNIQUE", x.SqlErrorText, StringComparison.OrdinalIgnoreCase);
			Assert.StartsWith("INSERT INTO employee", x.SqlSyntax);

			Transaction bad = new Transaction();
			bad.Dbms = DbmsType.Informix9;
			Assert.Throws<TransactionException>(() => bad.Connect());
			Assert.False(bad.IsConnected);
		}

		[Fact]
		public void AdoTransactionWithAseConnection()
		{
			string file = Fixtures.EmployeeDatabase();
			AseConnection connection = new AseConnection("Data Source=" + file);
			connection.Open();
			AdoTransaction ado = new AdoTransaction(connection);
			ado.BindConnection();
			DataStore ds = Fixtures.Employees();
			ds.SetTransaction(ado);
			Assert.Equal(3, ds.Retrieve(10));

			// Setting ado.Transaction makes UpdateData run inside tx. The rollback undoes that
			// write, and the later commit keeps the next one.
			IDbTransaction tx = connection.BeginTransaction();
			ado.Transaction = tx;
			ds.SetItemString(1, "emp_name", "rolled back");
			ds.UpdateData();
			tx.Rollback();
			Assert.Equal("Ann", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 1));

			tx = connection.BeginTransaction();
			ado.Transaction = tx;
			ds.SetItemString(1, "emp_name", "committed");
			ds.UpdateData();
			tx.Commit();
			Assert.Equal("committed", Fixtures.Query(file, "SELECT emp_name FROM employee WHERE emp_id = ?", 1));

			ado.UnbindConnection();
			Assert.Throws<InvalidOperationException>(() => ds.Retrieve(10));

			// BindConnection throws for this SqliteConnection even though it is open, where it
			// accepted the AseConnection above.
			AdoTransaction wrong = new AdoTransaction(new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file));
			wrong.Connection.Open();
			Assert.Throws<InvalidOperationException>(() => wrong.BindConnection());
		}

		[Fact]
		public void SyntaxFromSql()
		{
			string file = Fixtures.EmployeeDatabase();
			Transaction t = new Transaction();
			t.Dbms = DbmsType.Odbc;
			t.DbParameter = "ConnectString='Driver=SQLite3;Database=" + file + "'";
			// Generating syntax needs a connected Transaction; before Connect it throws.
			Assert.Throws<InvalidOperationException>(() => DataWindowSyntaxGenerator.DataWindowSyntaxFromSql(t, "SELECT emp_id FROM employee"));
			t.Connect();
			string syntax = DataWindowSyntaxGenerator.DataWindowSyntaxFromSql(t, "SELECT emp_id, emp_name FROM employee ORDER BY emp_id", DataWindowStyle.Grid);
			DataStore ds = new DataStore();
			ds.Create(syntax);
			Assert.Equal(DataWindowStyle.Grid, ds.Style);
			ds.SetTransaction(t);
			Assert.Equal(3, ds.Retrieve());
			Assert.Equal("Bob", ds.GetItemString(2, "emp_name"));
		}

		[Fact]
		public void DesignerTestsTheConnection()
		{
			string file = Fixtures.EmployeeDatabase();
			Transaction t = new Transaction();
			t.DbParameter = "ConnectString='Driver=SQLite3;Database=" + file + "'";
			TransactionDesigner designer = new TransactionDesigner();
			designer.Initialize(t);
			using (ModalCloser closer = new ModalCloser())
			{
				// The first invoke runs with Dbms left at its default and the second with
				// Informix9. ModalCloser closes each message box and records its text in order.
				designer.Verbs[0].Invoke();
				t.Dbms = DbmsType.Informix9;
				designer.Verbs[0].Invoke();
				Assert.Contains("Connection Successful", closer.Texts[0]);
				Assert.Contains("no interface", closer.Texts[1]);
			}
			Assert.False(t.IsConnected);
		}
	}
}
