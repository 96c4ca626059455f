/*
 * Drives DataStore, the non-visual DataWindow, made from syntax or from Fixtures.Employees, and
 * checks results only through its public calls. It covers creation and failed re-creation, and
 * rows moving among the primary, filter and delete buffers and between DataStores. It also covers
 * typed and untyped item access, row and item statuses with row ids, filter, sort and find, group
 * changes, Describe and Modify, and the current row and column with validation. Row and column
 * numbers start at 1, and InsertRow(0) appends.
 */
using System;
using System.Data.SqlTypes;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>A DataStore made from syntax: rows, items, statuses, expressions and properties.</summary>
	public class DataStoreTests
	{
		[Fact]
		public void CreateFromSyntax()
		{
			DataStore ds = new DataStore();
			string created = null;
			ds.DataWindowCreated += (s, e) => created = "yes";
			// The handler has already run when Create returns, since created is checked right
			// after.
			ds.Create(Fixtures.EmployeeSyntax);
			Assert.Equal("yes", created);
			Assert.Equal(8, ds.ColumnCount);
			Assert.Equal(DataWindowStyle.Tabular, ds.Style);
			Assert.Contains("emp_name", ds.Syntax);
			Assert.NotNull(ds.PrimaryData);
			Assert.StartsWith("Sybase.DataWindow.DataStore", ((object)ds).ToString());

			// The syntax is cut off, so Create throws MethodFailureException whose message names
			// the line of the fault; the earlier definition stays, as the column count of 8 shows.
			MethodFailureException x = Assert.Throws<MethodFailureException>(() => ds.Create("table(column=(type=long name=a"));
			Assert.Contains("Line 1", x.Message);
			Assert.Equal(8, ds.ColumnCount);
		}

		[Fact]
		public void RowsMoveBetweenBuffersAndDataStores()
		{
			DataStore ds = Fixtures.Employees();
			// InsertRow(0) appends and returns the new number, giving 1 then 2; InsertRow(1) puts
			// a row in front, so row 1 is that row and row 3 is the one appended second.
			Assert.Equal(1, ds.InsertRow(0));
			Assert.Equal(2, ds.InsertRow(0));
			Assert.Equal(1, ds.InsertRow(1));
			ds.SetItemString(1, "emp_name", "first");
			ds.SetItemString(3, "emp_name", "last");
			Assert.Equal(3, ds.RowCount);
			// Only the two rows given a value count as modified; the untouched new row does not.
			Assert.Equal(2, ds.ModifiedCount);

			// Moving row 1 into the filter buffer of the same DataStore leaves 2 shown rows: row 1
			// is now the untouched row, row 2 the one holding last.
			ds.RowsMove(1, 1, DataBuffer.Primary, ds, 1, DataBuffer.Filter);
			Assert.Equal(2, ds.RowCount);
			Assert.Equal(1, ds.FilteredCount);

			DataStore other = Fixtures.Employees();
			ds.RowsCopy(1, 2, DataBuffer.Primary, other, 1, DataBuffer.Primary);
			Assert.Equal(2, other.RowCount);
			Assert.Equal("last", other.GetItemString(2, "emp_name"));
			// Row 1 of other came from the untouched row, whose status in ds was New, yet the copy
			// reads NewAndModified.
			Assert.Equal(RowStatus.NewAndModified, other.GetRowStatus(1, DataBuffer.Primary));
			other.RowsDiscard(1, 1, DataBuffer.Primary);
			Assert.Equal(1, other.RowCount);

			// A row that was never retrieved leaves no trace in the delete buffer.
			ds.DeleteRow(1);
			Assert.Equal(1, ds.RowCount);
			Assert.Equal(0, ds.DeletedCount);

			DataStore shared = Fixtures.Employees();
			// After ShareData both DataStores read and write the same rows: shared shows the one
			// row of ds, and a row inserted through shared appears in ds as row 2; ShareDataOff
			// leaves shared with none.
			ds.ShareData(shared);
			Assert.Equal(1, shared.RowCount);
			shared.InsertRow(0);
			Assert.Equal(2, ds.RowCount);
			shared.ShareDataOff();
			Assert.Equal(0, shared.RowCount);

			// Reset empties all three buffers, checked here as one sum.
			ds.Reset();
			Assert.Equal(0, ds.RowCount + ds.FilteredCount + ds.DeletedCount);
		}

		[Fact]
		public void TypedItemsByNameAndNumber()
		{
			DataStore ds = Fixtures.Employees();
			ds.InsertRow(0);
			// Items are set by name or by column number passed as short; the mix fixes emp_id as
			// 1, emp_name 2, salary 3, rating 4 and updated 6.
			ds.SetItemDouble(1, "emp_id", 7);
			ds.SetItemString(1, (short)2, "Ann");
			ds.SetItemDecimal(1, "salary", 1234.56m);
			ds.SetItemSqlDouble(1, (short)4, new SqlDouble(2.5));
			// SetItemDate keeps only the date, so 13:00 is gone when read back; SetItemTime keeps
			// the time, so only TimeOfDay is compared.
			ds.SetItemDate(1, "hired", new DateTime(2020, 5, 17, 13, 0, 0));
			ds.SetItemDateTime(1, "updated", new DateTime(2021, 1, 2, 3, 4, 5));
			ds.SetItemTime(1, "starts", new DateTime(2000, 1, 1, 8, 30, 0));

			Assert.Equal(7, ds.GetItemDouble(1, (short)1));
			Assert.Equal("Ann", ds.GetItemString(1, "emp_name"));
			Assert.Equal(1234.56m, ds.GetItemDecimal(1, (short)3));
			Assert.Equal(2.5, ds.GetItemSqlDouble(1, "rating", DataBuffer.Primary, false).Value);
			Assert.Equal(new DateTime(2020, 5, 17), ds.GetItemDate(1, "hired"));
			Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), ds.GetItemDateTime(1, (short)6));
			Assert.Equal(new TimeSpan(8, 30, 0), ds.GetItemTime(1, "starts").TimeOfDay);
			// With its last argument true this call reports null, although emp_name reads Ann when
			// asked without that argument.
			Assert.True(ds.IsItemNull(1, "emp_name", DataBuffer.Primary, true));

			// SetItemNull makes the current value null, seen both through IsItemNull by number and
			// as an SqlString whose IsNull is true.
			ds.SetItemNull(1, "emp_name");
			Assert.True(ds.IsItemNull(1, (short)2));
			Assert.True(ds.GetItemSqlString(1, "emp_name", DataBuffer.Primary, false).IsNull);

			// Each failure has its own exception: row 5 of one row gives
			// InvalidRowNumberException, an unknown name or column 99 gives
			// InvalidColumnException, and reading the numeric emp_id as a date gives
			// InvalidOperationException.
			Assert.Throws<InvalidRowNumberException>(() => ds.GetItemString(5, "emp_name"));
			Assert.Throws<InvalidColumnException>(() => ds.GetItemString(1, "nope"));
			Assert.Throws<InvalidColumnException>(() => ds.SetItemString(1, (short)99, "x"));
			Assert.Throws<InvalidOperationException>(() => ds.GetItemDate(1, "emp_id"));
		}

		[Fact]
		public void UntypedDataViews()
		{
			DataStore ds = Fixtures.Employees();
			// Text import takes tab-separated fields per line, filling columns from the first; two
			// lines give two rows.
			ds.ImportString("1\tAnn\n2\tBob", FileSaveAsType.Text);
			Assert.Equal("Bob", ds.PrimaryData[2, "emp_name"]);
			// The item comes back as a boxed int here, so it equals 1.
			Assert.Equal(1, ds.PrimaryData[1, (short)1]);
			Assert.Equal(2, ds.PrimaryData.Rows.Length);

			ds.PrimaryData[2, "emp_name"] = "Bea";
			Assert.Equal("Bea", ds.GetItemString(2, "emp_name"));
			// The four-argument indexer takes the block from row 1 column 1 to row 2 column 2 and
			// returns one object[] per row; element 1 holds the two values of row 2.
			Assert.Equal(new object[] { 2, "Bea" }, (object[])ds.PrimaryData[1, (short)1, 2, (short)2][1]);
			// Assigning to the row just past the end adds it, with one value for each of the 8
			// columns.
			ds.PrimaryData[3] = new object[] { 3, "Cy", null, null, null, null, null, null };
			Assert.Equal(3, ds.RowCount);

			// A row past the end of the filter view is added to the filter buffer.
			ds.FilteredData[1] = new object[] { 9, "Hidden", null, null, null, null, null, null };
			Assert.Equal(1, ds.FilteredCount);
			Assert.Equal(3, ds.RowCount);
			Assert.Equal("Hidden", ds.FilteredData[1, "emp_name"]);

			// Rows that came in by import read NewAndModified.
			DataWindowRow row = ds.PrimaryData.GetRow(1);
			Assert.Equal("Ann", row["emp_name"]);
			Assert.Equal(RowStatus.NewAndModified, row.Status);
		}

		[Fact]
		public void StatusesAndRowIds()
		{
			DataStore ds = Fixtures.Employees();
			// Fresh rows are New; setting an item makes that item Modified, and
			// FindNextModifiedRow from 0 finds row 2, passing over the untouched row 1.
			ds.InsertRow(0);
			ds.InsertRow(0);
			Assert.Equal(RowStatus.New, ds.GetRowStatus(1, DataBuffer.Primary));
			ds.SetItemString(2, "emp_name", "x");
			Assert.Equal(ItemStatus.Modified, ds.GetItemStatus(2, "emp_name", DataBuffer.Primary));
			Assert.Equal(2, ds.FindNextModifiedRow(0, DataBuffer.Primary));

			// ResetUpdateStatus clears the flags, so the search finds nothing and returns 0.
			ds.ResetUpdateStatus();
			Assert.Equal(RowStatus.NotModified, ds.GetRowStatus(2, DataBuffer.Primary));
			Assert.Equal(0, ds.FindNextModifiedRow(0, DataBuffer.Primary));

			// A new row cannot become NotModified directly; through Modified it can.
			ds.InsertRow(0);
			ds.SetRowStatus(3, DataBuffer.Primary, RowStatus.NotModified);
			Assert.Equal(RowStatus.New, ds.GetRowStatus(3, DataBuffer.Primary));
			ds.SetRowStatus(3, DataBuffer.Primary, RowStatus.Modified);
			ds.SetRowStatus(3, DataBuffer.Primary, RowStatus.NotModified);
			Assert.Equal(RowStatus.NotModified, ds.GetRowStatus(3, DataBuffer.Primary));

			// Marking one item Modified lifts its row to Modified; setting the row back to
			// NotModified clears the item status too.
			ds.SetItemStatus(1, "emp_name", DataBuffer.Primary, ItemStatus.Modified);
			Assert.Equal(RowStatus.Modified, ds.GetRowStatus(1, DataBuffer.Primary));
			ds.SetRowStatus(1, DataBuffer.Primary, RowStatus.NotModified);
			Assert.Equal(ItemStatus.NotModified, ds.GetItemStatus(1, (short)2, DataBuffer.Primary));

			// A row id stays with its row: moving row 1 to before row 3 shifts the row that was 2
			// up to 1, and its id now maps to 1; row 9 does not exist and throws.
			int id = ds.GetRowIdFromRow(2);
			ds.RowsMove(1, 1, DataBuffer.Primary, ds, 3, DataBuffer.Primary);
			Assert.Equal(1, ds.GetRowFromRowId(id));
			Assert.Throws<InvalidRowNumberException>(() => ds.GetRowIdFromRow(9));
		}

		[Fact]
		public void FilterSortAndFind()
		{
			DataStore ds = Fixtures.Employees();
			// Salaries 300, 100, 200 and 100 go to rows 1 to 4 in that order.
			ds.ImportString("3,Cy,300\n1,Ann,100\n2,Bob,200\n4,Dee,100", FileSaveAsType.Csv);
			// Only Cy (300) and Bob (200) pass, so 2 rows show and 2 go to the filter buffer; an
			// empty filter brings all 4 back.
			ds.SetFilter("salary > 150");
			ds.Filter();
			Assert.Equal(2, ds.RowCount);
			Assert.Equal(2, ds.FilteredCount);
			ds.SetFilter("");
			ds.Filter();
			Assert.Equal(4, ds.RowCount);

			// Ascending salary with descending name on ties: Ann and Dee both have 100, so Dee
			// comes first, giving Dee, Ann, Bob, Cy.
			ds.SetSort("salary A, emp_name D");
			ds.Sort();
			Assert.Equal("Dee", ds.GetItemString(1, "emp_name"));
			Assert.Equal("Cy", ds.GetItemString(4, "emp_name"));
			DataStore copy = new DataStore();
			// The sort is kept in Syntax, so a DataStore made from it reports the same sort
			// string.
			copy.Create(ds.Syntax);
			Assert.Equal("salary A, emp_name D", copy.Describe("DataWindow.Table.Sort"));

			// Bob is row 3 in the sorted order; a find with no match returns 0 rather than
			// throwing, and string literals may use either quote.
			Assert.Equal(3, ds.FindRow("emp_name = \"Bob\"", 1, ds.RowCount));
			Assert.Equal(0, ds.FindRow("emp_name = 'Zed'", 1, ds.RowCount));
			// Bad syntax in SetFilter and an unknown column in FindRow both throw
			// InvalidExpressionException.
			Assert.Throws<InvalidExpressionException>(() => ds.SetFilter("salary >"));
			Assert.Throws<InvalidExpressionException>(() => ds.FindRow("nope = 1", 1, 4));
		}

		[Fact]
		public void GroupChanges()
		{
			DataStore ds = new DataStore();
			// The header band is replaced by a level 1 group on dept_id; the imported lines carry
			// dept_id as the 8th field, with values 10, 10 and 20.
			ds.Create(Fixtures.EmployeeSyntax.Replace("header(height=80)", "group(level=1 header.height=70 by=(\"dept_id\"))"));
			ds.ImportString("1\tA\t\t\t\t\t\t10\n2\tB\t\t\t\t\t\t10\n3\tC\t\t\t\t\t\t20", FileSaveAsType.Text);
			// Row 1 starts the first group; searching from row 2, the next break is row 3, where
			// dept_id becomes 20.
			Assert.Equal(1, ds.FindGroupChange(1, 1));
			Assert.Equal(3, ds.FindGroupChange(2, 1));
			// CalculateGroups has no assert; it must simply complete on this data.
			ds.CalculateGroups();
		}

		[Fact]
		public void DescribeAndModify()
		{
			DataStore ds = Fixtures.Employees();
			// An unknown object throws ArgumentException, while a property never set, such as tag,
			// reads as a question mark.
			Assert.Equal("Name", ds.Describe("emp_name_t.text"));
			Assert.Throws<ArgumentException>(() => ds.Describe("nothing.text"));
			Assert.Equal("?", ds.Describe("emp_name_t.tag"));
			// A property path that does not exist on a known column also throws.
			Assert.Throws<ArgumentException>(() => ds.Describe("emp_id.Nonsense.Width"));
			Assert.Equal("char(40)", ds.Describe("emp_name.coltype"));

			// One Modify may hold several assignments separated by spaces; GetProperty then reads
			// x as the string 120.
			ds.Modify("emp_name_t.text=\"Full name\" emp_id.x=120");
			Assert.Equal("Full name", ds.Describe("emp_name_t.text"));
			Assert.Equal("120", ds.GetProperty("emp_id.x"));
			// Modify on an unknown object throws MethodFailureException, not the ArgumentException
			// that Describe gives.
			Assert.Throws<MethodFailureException>(() => ds.Modify("nothing.x=1"));

			// SetProperty changes the same value Describe reads; it and the earlier Modify are
			// both written into Syntax, so a copy created from Syntax keeps the tag.
			ds.SetProperty("emp_name_t.tag", "note");
			Assert.Equal("note", ds.Describe("emp_name_t.tag"));
			Assert.Contains("Full name", ds.Syntax);

			DataStore copy = new DataStore();
			copy.Create(ds.Syntax);
			Assert.Equal("note", copy.Describe("emp_name_t.tag"));
		}

		[Fact]
		public void CurrentRowColumnAndValidation()
		{
			DataStore ds = Fixtures.Employees();
			ds.InsertRow(0);
			ds.InsertRow(0);
			// SetRow must name an existing row: with 2 rows, 5 throws.
			ds.SetRow(2);
			Assert.Equal(2, ds.CurrentRow);
			Assert.Throws<InvalidRowNumberException>(() => ds.SetRow(5));

			// The current column is set by name and read back both as a name and as number 2;
			// column 20 does not exist.
			ds.SetColumn("emp_name");
			Assert.Equal("emp_name", ds.GetColumnName());
			Assert.Equal(2, ds.GetColumnNumber());
			Assert.Throws<InvalidColumnException>(() => ds.SetColumn((short)20));

			// The search starts from row 1, column 0 and writes the place it finds back into row
			// and col: column 1 (emp_id) of row 1 is still null. Once both rows have emp_id, row
			// comes back 0, meaning nothing was found.
			int row = 1;
			short col = 0;
			ds.FindNextRequiredColumn(ref row, ref col, DataBuffer.Primary, false);
			Assert.Equal(1, row);
			Assert.Equal(1, col);
			ds.SetItemDouble(1, "emp_id", 1);
			ds.SetItemDouble(2, "emp_id", 2);
			row = 1;
			col = 0;
			ds.FindNextRequiredColumn(ref row, ref col, DataBuffer.Primary, false);
			Assert.Equal(0, row);

			// A validation rule reads back by number or by name; a rule that does not parse
			// throws, and the old rule stays.
			ds.SetColumnValidation("salary", "salary > 0");
			Assert.Equal("salary > 0", ds.GetColumnValidation((short)3));
			Assert.Throws<InvalidExpressionException>(() => ds.SetColumnValidation("salary", "salary >>> "));
			Assert.Equal("salary > 0", ds.GetColumnValidation("salary"));
			Assert.Throws<InvalidColumnException>(() => ds.GetColumnValidation("nope"));
			// SetDetailHeight takes a row range: 1 to 2 fits the 2 rows, while 1 to 9 goes past
			// them and throws ArgumentOutOfRangeException.
			ds.SetDetailHeight(1, 2, 100);
			Assert.Throws<ArgumentOutOfRangeException>(() => ds.SetDetailHeight(1, 9, 100));
		}
	}
}
