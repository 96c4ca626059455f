/*
 * Exercises a DataStore's storage features through xUnit facts. Each fact builds its own stores
 * from Fixtures helpers and checks the results with asserts. The facts cover loading objects from
 * a library list or a saved .psr report, importing text and saving it in several formats, moving
 * full state and pending changes between stores, child DataWindows, tree view expand and collapse
 * events, and print page events. Some facts write files beside the fixture library or into a temp
 * folder, and one uses the system clipboard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>Libraries and .psr files, import and save, changes and full state, children, tree view, print.</summary>
	public class StorageTests
	{
		[Fact]
		public void LoadFromLibrariesAndPsrFiles()
		{
			string library = Fixtures.Library();
			// The first library list entry does not exist, yet the eight expected columns show the
			// object still loads from the later entry.
			DataStore ds = new DataStore("missing.pbl;" + library, "d_emp");
			Assert.Equal(8, ds.ColumnCount);

			ds = new DataStore();
			// Inside BeginInit and EndInit, setting the object before the library list does not
			// fail and loads nothing (zero columns); the load happens at EndInit.
			ds.BeginInit();
			ds.DataWindowObject = "d_dept";
			ds.LibraryList = library;
			Assert.Equal(0, ds.ColumnCount);
			ds.EndInit();
			Assert.Equal(2, ds.ColumnCount);
			Assert.Throws<DataWindowLoadFailedException>(() => ds.DataWindowObject = "d_none");

			ds = new DataStore(library, "d_dept");
			// Tabs separate columns and newlines separate rows, so the two lines become rows 1 and
			// 2.
			ds.ImportString("1\tSales\n2\tR&D", FileSaveAsType.Text);
			string psr = Path.Combine(Path.GetDirectoryName(library), "d_saved.psr");
			ds.SaveAs(psr, FileSaveAsType.PSReport);
			DataStore loaded = new DataStore();
			// The .psr path is assigned with no library list and still brings back the saved rows
			// along with the object.
			loaded.DataWindowObject = psr;
			Assert.Equal(2, loaded.RowCount);
			Assert.Equal("R&D", loaded.GetItemString(2, "dept_name"));

			DataWindowObjectEntry[] entries = Utility.GetDataWindowObjectEntries(library);
			Assert.Equal(new[] { "d_dept", "d_emp", "d_master" }, Array.ConvertAll(entries, e => e.Name));
			Assert.Throws<FileNotFoundException>(() => Utility.GetDataWindowObjectEntries(library + "x"));
			// 100 pixels round-trips through units on X, and on Y it is expected to equal 400
			// units.
			Assert.Equal(100, Utility.UnitsToPixels(Utility.PixelsToUnits(100, Axis.X), Axis.X));
			Assert.Equal(400, Utility.PixelsToUnits(100, Axis.Y));
		}

		[Fact]
		public void ImportAndSave()
		{
			DataStore ds = Fixtures.Employees();
			// The import reads text rows 2 to 3 ("1 Ann", "2 Bob") and columns 1 to 2 into column
			// 1, so it skips the heading line and returns 2 rows.
			Assert.Equal(2, ds.ImportString("id\tname\n1\tAnn\n2\tBob\n3\tCy", FileSaveAsType.Text, 2, 3, 1, 2, 1));
			Assert.Equal("Bob", ds.GetItemString(2, "emp_name"));

			string folder = Fixtures.TempFolder();
			string csv = Path.Combine(folder, "emp.csv");
			// The true flag writes column names as the first line.
			ds.SaveAs(csv, FileSaveAsType.Csv, true);
			Assert.Equal("emp_id,emp_name,salary,rating,hired,updated,starts,dept_id", File.ReadAllLines(csv)[0]);
			string text = Path.Combine(folder, "emp.txt");
			ds.SaveAs(text, FileSaveAsType.Text, false);
			Assert.StartsWith("1\tAnn\t", File.ReadAllLines(text)[0]);
			Assert.Equal(1, ds.SaveAsFormattedText(Path.Combine(folder, "emp.fmt"), ";", "'", "\n", false, FileSaveAsEncoding.Utf8));
			Assert.Equal("2;Bob;;;;;;", File.ReadAllText(Path.Combine(folder, "emp.fmt")).Split('\n')[1]);
			Assert.Throws<MethodFailureException>(() => ds.SaveAs(Path.Combine(folder, "emp.pdf"), FileSaveAsType.Pdf));

			DataStore copy = Fixtures.Employees();
			// The import starts at file row 3 and runs to the end (-1), which is only Bob's row.
			// Only file column 2 goes into column 2, so emp_id stays null.
			Assert.Equal(1, copy.ImportFile(csv, FileSaveAsType.Csv, 3, -1, 2, 2, 2));
			Assert.Equal("Bob", copy.GetItemString(1, "emp_name"));
			Assert.True(copy.IsItemNull(1, "emp_id"));
			// This import is expected to throw, and the clipboard row below still lands as row 2,
			// so the failed call adds no row.
			Assert.Throws<InvalidOperationException>(() => copy.ImportString("x\ty", FileSaveAsType.Text));

			Clipboard.SetText("7\tGus");
			Assert.Equal(1, copy.ImportClipboard(FileSaveAsType.Text));
			Assert.Equal("Gus", copy.GetItemString(2, "emp_name"));
		}

		[Fact]
		public void ChangesAndFullStateTravel()
		{
			DataStore source = Fixtures.Employees();
			source.ImportString("1\tAnn\n2\tBob", FileSaveAsType.Text);
			// This reset makes the rows NotModified before the state is captured, which is the
			// status the target reports.
			source.ResetUpdateStatus();
			DataStore target = new DataStore();
			target.SetFullState(DataWindowFullState.FromByteArray(source.GetFullState().ToByteArray()));
			Assert.Equal(2, target.RowCount);
			Assert.NotNull(target.PrimaryData);
			Assert.Equal(RowStatus.NotModified, target.GetRowStatus(1, DataBuffer.Primary));

			source.SetItemString(1, "emp_name", "Anne");
			// One edit plus one delete gives the count of 2 returned through the ref argument.
			source.DeleteRow(2);
			int rows = 0;
			DataWindowChanges changes = source.GetChanges(ref rows);
			Assert.Equal(2, rows);
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, changes);
			stream.Position = 0;
			changes = (DataWindowChanges)formatter.Deserialize(stream);
			// After applying the changes, the target holds one row and one deleted row. Passing
			// true reads the original value "Ann" instead of "Anne".
			target.SetChanges(changes);
			Assert.Equal(1, target.RowCount);
			Assert.Equal(1, target.DeletedCount);
			Assert.Equal("Anne", target.GetItemString(1, "emp_name"));
			Assert.Equal("Ann", target.GetItemString(1, "emp_name", DataBuffer.Primary, true));
			Assert.Equal(RowStatus.Modified, target.GetRowStatus(1, DataBuffer.Primary));

			source.ResetUpdateStatus();
			// Once the status is reset, no changes remain and Data is null.
			Assert.Null(source.GetChanges().Data);
		}

		[Fact]
		public void ChildDataWindows()
		{
			DataStore ds = new DataStore(Fixtures.Library(), "d_master");
			DataWindowChild dddw = ds.GetChild("dept_id");
			// Repeated GetChild calls return the same instance, so rows added through it stay with
			// the parent.
			Assert.Same(dddw, ds.GetChild("dept_id"));
			dddw.InsertRow(0);
			dddw.SetItemString(1, "dept_name", "Sales");
			Assert.Equal(1, dddw.RowCount);
			Assert.Equal("Sales", dddw.GetItemString(1, "dept_name"));
			Assert.Equal(dwObjectType.Column, dddw.Get_dwObject("dept_name").ObjectType);

			DataWindowChild staff = ds.GetChild("staff");
			Assert.Equal(8, staff.ColumnCount);
			staff.ImportString("1\tAnn", FileSaveAsType.Text);
			Assert.Equal("Ann", staff.PrimaryData[1, "emp_name"]);
			Assert.Throws<ChildNotFoundException>(() => ds.GetChild("nothing"));
		}

		[Fact]
		public void TreeViewEventsOnADataStore()
		{
			DataStore ds = new DataStore();
			// Processing 10 plus a level-1 group on dept_id in place of the header band gives a
			// one-level tree.
			ds.Create(Fixtures.EmployeeSyntax.Replace("processing=1", "processing=10").Replace("header(height=80)", "group(level=1 by=(\"dept_id\"))"));
			ds.ImportString("1\tA\n2\tB", FileSaveAsType.Text);
			List<string> events = new List<string>();
			// Cancelling row 2 means each "expanding2" has no matching "expanded2".
			ds.TreeViewExpanding += (s, e) => { events.Add("expanding" + e.Row); e.Cancel = e.Row == 2; };
			ds.TreeViewExpanded += (s, e) => events.Add("expanded" + e.Row);
			ds.TreeViewCollapsing += (s, e) => events.Add("collapsing" + e.Row);
			ds.TreeViewCollapsed += (s, e) => events.Add("collapsed" + e.Row);
			ds.Expand(1, 1);
			ds.Expand(2, 1);
			ds.Collapse(1, 1);
			ds.ExpandAll();
			ds.CollapseLevel(1);
			ds.ExpandAllChildren(1, 1);
			// Trace: Expand 1 gives expanding1, expanded1; Expand 2 is cancelled; Collapse 1 gives
			// collapsing1, collapsed1; ExpandAll repeats the first three. Events from
			// CollapseLevel and ExpandAllChildren fall past the eight checked.
			Assert.Equal(new[] { "expanding1", "expanded1", "expanding2", "collapsing1", "collapsed1", "expanding1", "expanded1", "expanding2" }, events.GetRange(0, 8).ToArray());
			// Row 9 is beyond the two rows.
			Assert.Throws<ArgumentException>(() => ds.Expand(9, 1));

			TreeViewProperties tree = ds.TreeViewProperties;
			tree.Indent = 12;
			tree.ShowConnectLines = true;
			Assert.Equal(12, tree.Indent);
			Assert.True(tree.ShowConnectLines);
		}

		[Fact]
		public void PrintRaisesPageEvents()
		{
			DataStore ds = Fixtures.Employees();
			// 45 inserted rows are expected to fill 3 pages.
			for (int i = 0; i < 45; i++)
				ds.InsertRow(0);
			int total = 0, printed = 0;
			List<int> pages = new List<int>();
			ds.BeginPrint += (s, e) => total = e.TotalPages;
			// Cancelling page 2 still raises page 3, and EndPrint reports 2 pages printed.
			ds.PagePrinting += (s, e) => { pages.Add(e.PageNumber); e.Cancel = e.PageNumber == 2; };
			ds.EndPrint += (s, e) => printed = e.PagesPrinted;
			ds.Print();
			Assert.Equal(3, total);
			Assert.Equal(new[] { 1, 2, 3 }, pages.ToArray());
			Assert.Equal(2, printed);
			Assert.False(ds.PrintCancel());
			pages.Clear();
			ds.PrintProperties.PageRange = "1-3";
			// Within range 1-3, Odd keeps pages 1 and 3.
			ds.PrintProperties.RangeInclude = PrintProperties.PrintRangeInclude.Odd;
			ds.Print();
			Assert.Equal(new[] { 1, 3 }, pages.ToArray());

			PrintProperties print = ds.PrintProperties;
			print.Copies = 2;
			print.DocumentName = "Staff";
			print.Collate = true;
			Assert.Equal(2, print.Copies);
			Assert.Equal("Staff", print.DocumentName);
			Assert.True(print.Collate);
		}
	}
}
