using System;
using System.Data;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>A DataStore filled from, and bound to, ADO.NET tables and views.</summary>
	public class DataTableTests
	{
		private static DataTable Departments()
		{
			DataTable table = new DataTable("dept");
			table.Columns.Add("dept_id", typeof(int));
			table.Columns.Add("dept_name", typeof(string));
			table.PrimaryKey = new DataColumn[] { table.Columns[0] };
			table.Rows.Add(1, "Sales");
			table.Rows.Add(2, "R&D");
			table.Rows.Add(3, "Admin");
			table.AcceptChanges();
			return table;
		}

		private static DataStore Dept()
		{
			DataStore ds = new DataStore();
			ds.Create(Fixtures.DeptSyntax);
			return ds;
		}

		[Fact]
		public void RetrieveFromAndUpdateATable()
		{
			DataTable table = Departments();
			DataStore ds = Dept();
			Assert.Equal(3, ds.Retrieve(table));
			Assert.Equal("R&D", ds.GetItemString(2, "dept_name"));

			ds.SetItemString(2, "dept_name", "Research");
			ds.SetItemDouble(3, "dept_id", 30);
			ds.DeleteRow(1);
			int row = ds.InsertRow(0);
			ds.SetItemDouble(row, "dept_id", 4);
			ds.SetItemString(row, "dept_name", "Legal");
			ds.UpdateData();
			Assert.Equal("Research", table.Rows.Find(2)["dept_name"]);
			Assert.Equal(30, table.Rows.Find(30)["dept_id"]);
			Assert.Null(table.Rows.Find(3));
			Assert.Equal("Legal", table.Rows.Find(4)["dept_name"]);
			Assert.Equal(DataRowState.Deleted, table.Select("", "", DataViewRowState.Deleted)[0].RowState);

			ds.SetItemString(1, "dept_name", "Research 2");
			ds.UpdateData();
			Assert.Equal("Research 2", table.Rows.Find(2)["dept_name"]);
			Assert.Equal(0, ds.DeletedCount);

			// Rows deleted in the table are not retrieved; a null item can be edited and updated.
			table.AcceptChanges();
			table.Rows.Find(2).Delete();
			table.Rows.Find(4)["dept_name"] = DBNull.Value;
			Assert.Equal(2, ds.Retrieve(table));
			ds.SetItemString(2, "dept_name", "Law");
			ds.UpdateData();
			Assert.Equal("Law", table.Rows.Find(4)["dept_name"]);

			// A Char column is read as a string.
			DataTable letters = new DataTable();
			letters.Columns.Add("dept_id", typeof(int));
			letters.Columns.Add("dept_name", typeof(char));
			letters.Rows.Add(1, 'S');
			Assert.Equal(1, ds.Retrieve(letters));
			Assert.Equal("S", ds.GetItemString(1, "dept_name"));
		}

		[Fact]
		public void BindToAViewBothWays()
		{
			DataTable table = Departments();
			DataStore ds = Dept();
			ds.BindAdoDataTable(table);
			Assert.Equal(3, ds.RowCount);

			table.Rows.Add(4, "Legal");
			Assert.Equal(4, ds.RowCount);
			Assert.Equal("Legal", ds.GetItemString(4, "dept_name"));
			table.Rows.Find(2)["dept_name"] = "Research";
			Assert.Equal("Research", ds.GetItemString(2, "dept_name"));
			table.Rows.Find(4).Delete();
			Assert.Equal(3, ds.RowCount);

			ds.SetItemString(1, "dept_name", "Sales 2");
			Assert.Equal("Sales 2", table.Rows.Find(1)["dept_name"]);
			ds.DeleteRow(3);
			Assert.Equal(2, ds.RowCount);
			Assert.Null(table.Rows.Find(3));

			Assert.Throws<InvalidOperationException>(() => ds.Filter());
			Assert.Throws<InvalidOperationException>(() => ds.Sort());
			Assert.Throws<InvalidOperationException>(() => ds.UpdateData());
			Assert.Throws<InvalidOperationException>(() => ds.SetSqlSelect("SELECT dept_id, dept_name FROM dept"));

			DataView view = new DataView(Departments(), "dept_id > 1", "dept_id DESC", DataViewRowState.CurrentRows);
			ds.BindDataView(view);
			Assert.Equal(2, ds.RowCount);
			Assert.Equal("Admin", ds.GetItemString(1, "dept_name"));

			// A row added to the table stands at its place in the sorted view; later edits and
			// deletes on either side reach the same rows.
			view.Table.Rows.Add(30, "Legal");
			Assert.Equal("Legal", ds.GetItemString(1, "dept_name"));
			view.Table.Rows.Find(30)["dept_name"] = "Law";
			Assert.Equal("Law", ds.GetItemString(1, "dept_name"));
			view.Table.Rows.Find(3).Delete();
			Assert.Equal(new[] { "Law", "R&D" }, new[] { ds.GetItemString(1, "dept_name"), ds.GetItemString(2, "dept_name") });
			ds.SetItemString(1, "dept_name", "Legal");
			Assert.Equal("Legal", view.Table.Rows.Find(30)["dept_name"]);

			// A row moved up by the view's sort moves to the same place in the DataStore.
			view.Sort = "dept_name";
			view.Table.Rows.Add(40, "Zed");
			view.Table.Rows.Find(40)["dept_name"] = "M";
			Assert.Equal(new[] { "Legal", "M", "R&D" }, new[] { ds.GetItemString(1, "dept_name"), ds.GetItemString(2, "dept_name"), ds.GetItemString(3, "dept_name") });

			// A cleared number reaches the table as null; a value that does not fit is refused
			// and later edits still reach the table.
			DataTable plain = Departments();
			plain.PrimaryKey = null;
			plain.Columns[0].AllowDBNull = true;
			ds.BindAdoDataTable(plain);
			ds.SetItemNull(1, "dept_id");
			Assert.Equal(DBNull.Value, plain.Rows[0]["dept_id"]);
			Assert.ThrowsAny<Exception>(() => ds.SetItemDouble(2, "dept_id", 1e10));
			ds.SetItemString(3, "dept_name", "Office");
			Assert.Equal("Office", plain.Rows[2]["dept_name"]);
		}
	}
}
