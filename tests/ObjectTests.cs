/*
 * Builds a DataStore from one syntax and three imported rows. The syntax holds a text, button,
 * bitmap, nested report, columns in several edit styles, an ink picture, a computed field and a
 * graph. The tests then read and write these through the typed graphic-object classes, the
 * edit-style classes, code tables, graph queries and dwObject attributes. Where possible, each
 * change is checked again through Describe, the syntax or a freshly fetched object, which shows it
 * reached the DataWindow itself.
 */
using System;
using System.Drawing;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>Graphic objects, their properties, edit styles, code tables, graphs and dwObject.</summary>
	public class ObjectTests
	{
		/// <summary>
		/// The name column's values attribute is a code table. Display and data values are
		/// separated by a tab and each entry ends with a slash, giving Ann/A and Bob/B.
		/// </summary>
		private const string Syntax = @"release 10;
datawindow(processing=1)
header(height=80)
detail(height=90)
table(column=(type=long key=yes name=id dbname=""t.id"")
 column=(type=char(20) name=name dbname=""t.name"" values=""Ann	A/Bob	B/"")
 column=(type=decimal(2) name=amount dbname=""t.amount"")
 column=(type=char(1) name=flag dbname=""t.flag"")
 column=(type=long name=choice dbname=""t.choice"")
 column=(type=long name=dept dbname=""t.dept"")
 column=(type=char(10) name=code dbname=""t.code"")
 column=(type=blob name=photo dbname=""t.photo"")
 column=(type=char(20) name=note dbname=""t.note""))
text(band=header alignment=""2"" text=""Names"" color=""255"" x=""10"" y=""4"" height=""64"" width=""300"" name=t_title)
button(band=header text=""Go"" x=""400"" name=b_go)
bitmap(band=header filename=""logo.bmp"" name=p_logo)
report(band=detail dataobject=""d_other"" name=r_nested)
column(band=detail id=1 x=""10"" y=""4"" width=""100"" height=""60"" border=""2"" visible=""1"" protect=""0"" tabsequence=10 name=id edit.limit=5 edit.autoselect=yes)
column(band=detail id=2 x=""120"" format=""[general]"" name=name ddlb.allowedit=yes ddlb.limit=10 ddlb.sorted=no ddlb.showlist=no ddlb.useasborder=yes)
column(band=detail id=3 name=amount editmask.mask=""###.##"" editmask.spin=yes editmask.autoskip=no)
column(band=detail id=4 name=flag checkbox.on=""Y"" checkbox.off=""N"" checkbox.text=""Active"" checkbox.3d=yes)
column(band=detail id=5 name=choice radiobuttons.columns=2 radiobuttons.lefttext=no)
column(band=detail id=6 name=dept dddw.name=d_dept dddw.displaycolumn=dept_name dddw.datacolumn=dept_id dddw.lines=5)
column(band=detail id=7 name=code inkedit.edit.autoselect=no)
column(band=detail id=8 name=photo)
inkpicture(band=detail id=9 name=ip_sign inkpic.inkenabled=yes inkpic.marginx=3 ink.width=2)
compute(band=detail expression=""amount * 2"" name=c_double)
graph(band=summary name=gr_amount category=name values=""sum(amount for graph)"" series=flag graphtype=7)
";

		private static DataStore Objects()
		{
			DataStore ds = new DataStore();
			ds.Create(Syntax);
			// Three tab-separated rows fill the first four columns in order: (1, Ann, 10, Y), (2,
			// Bob, 20, Y) and (3, Ann, 5, N). The graph and computed-field numbers below come from
			// these rows.
			ds.ImportString("1\tAnn\t10\tY\n2\tBob\t20\tY\n3\tAnn\t5\tN", FileSaveAsType.Text);
			return ds;
		}

		[Fact]
		public void TypedObjectsAndTheirProperties()
		{
			DataStore ds = Objects();
			GraphicObjectText title = (GraphicObjectText)ds.GetObjectByName("t_title");
			Assert.Equal("Names", title.Text.Value);
			Assert.Equal(Alignment.Center, title.Alignment.Value);
			// Colours are stored as one integer with red in the low byte, so color 255 reads as
			// pure red. The blue set next is written back as 255 × 65536 = 16711680.
			Assert.Equal(Color.FromArgb(255, 0, 0), title.TextColor.Value);
			title.TextColor.Value = Color.FromArgb(0, 0, 255);
			Assert.Equal(Color.FromArgb(0, 0, 255), title.TextColor.Value);
			Assert.Equal("16711680", ds.Describe("t_title.color"));
			title.Text.Expression = "'N' + 'ames'";
			// Fetching the object again by name shows the expression was stored. Its Value is the
			// evaluated result, Names, and the expression text is kept.
			GraphicObjectText again = (GraphicObjectText)ds.GetObjectByName("t_title");
			Assert.Equal("Names", again.Text.Value);
			Assert.Equal("'N' + 'ames'", again.Text.Expression);

			Assert.IsType<GraphicObjectButton>(ds.GetObjectByName("b_go"));
			Assert.Equal("logo.bmp", ((GraphicObjectPicture)ds.GetObjectByName("p_logo")).FileName.Value);
			Assert.Equal("d_other", ((GraphicObjectReport)ds.GetObjectByName("r_nested")).DataWindowObject);
			Assert.IsType<GraphicObjectBlobColumn>(ds.GetObjectByName("photo"));
			Assert.IsType<GraphicObjectInkPicture>(ds.GetObjectByName("ip_sign"));
			Assert.IsType<GraphicObjectGraph>(ds.GetObjectByName("gr_amount"));

			GraphicObjectEditableColumn id = (GraphicObjectEditableColumn)ds.GetObjectByName("id");
			Assert.Equal(1, id.ColumnNumber);
			Assert.Equal(DataType.Int, id.DataType);
			Assert.Equal(DataType.Decimal, ((GraphicObjectColumn)ds.GetObjectByName("amount")).DataType);
			Assert.Equal((ColumnBorderStyle)2, id.BorderStyle.Value);
			Assert.True(id.Visible.Value);
			id.Visible.Value = false;
			Assert.False(id.Visible.Value);
			Assert.Equal("0", ds.Describe("id.visible"));
			// Len('abc') is 3, so X evaluates to 30 in row 1. Y has no expression and reads the
			// fixed y of 4 in any row.
			id.X.Expression = "Len('abc') * 10";
			Assert.Equal(30, id.X.ValueInRow(1));
			Assert.Equal(4, id.Y.ValueInRow(2));
			id.X.Value = 50;
			// Read back through a freshly fetched object, X reports the plain value 50 set after
			// the expression.
			Assert.Equal(50, ((GraphicObjectEditableColumn)ds.GetObjectByName("id")).X.Value);
			Assert.Equal(10, id.TabOrder);
			id.TabOrder = 20;
			Assert.Equal(20, id.TabOrder);

			GraphicObjectComputedColumn computed = (GraphicObjectComputedColumn)ds.GetObjectByName("c_double");
			Assert.Equal("amount * 2", computed.Expression);
			// Row 2 has amount 20, so amount * 2 gives 40, returned as text.
			Assert.Equal("40", computed.ValueInRow(2));

			GraphicObjectButton go = (GraphicObjectButton)ds.GetObjectByName("b_go");
			go.SetBand(BandType.Footer);
			Assert.Equal("footer", ds.Describe("b_go.band"));
			// Objects are stacked in syntax order. SendToBack moves b_go before t_title, the first
			// object, and BringToFront moves it after gr_amount, the last.
			go.SendToBack();
			Assert.True(ds.Syntax.IndexOf("name=\"b_go\"") < ds.Syntax.IndexOf("name=\"t_title\""));
			go.BringToFront();
			Assert.True(ds.Syntax.IndexOf("name=\"b_go\"") > ds.Syntax.IndexOf("name=\"gr_amount\""));
		}

		[Fact]
		public void EditStylesReadAndWrite()
		{
			DataStore ds = Objects();
			SimpleEdit edit = (SimpleEdit)((GraphicObjectEditableColumn)ds.GetObjectByName("id")).EditStyle;
			Assert.Equal(5, edit.TextLimit);
			Assert.True(edit.AutoSelect);
			edit.PassWord = true;
			Assert.True(edit.PassWord);
			edit.ScrollBars = DataWindowScrollBars.Both;
			// Setting Both and then Vertical reads back as Vertical, so the second setting
			// replaces the first.
			edit.ScrollBars = DataWindowScrollBars.Vertical;
			Assert.Equal(DataWindowScrollBars.Vertical, edit.ScrollBars);

			DDLB ddlb = (DDLB)((GraphicObjectEditableColumn)ds.GetObjectByName("name")).EditStyle;
			Assert.True(ddlb.AllowEdit);
			Assert.Equal(10, ddlb.TextLimit);
			ddlb.Sorted = true;
			Assert.True(ddlb.Sorted);

			EditMask mask = (EditMask)((GraphicObjectEditableColumn)ds.GetObjectByName("amount")).EditStyle;
			Assert.Equal("###.##", mask.Mask);
			mask.Mask = "##.#";
			Assert.Equal("##.#", mask.Mask);
			mask.Spin.Maximum = "99";
			mask.Spin.Minimum = "1";
			Assert.Equal("1", mask.Spin.Minimum);
			Assert.Equal("99", mask.Spin.Maximum);
			// Fetching the edit style again and finding 99 in its spin settings shows the change
			// was written to the column, not only to this object.
			Assert.Contains("99", ((EditMask)((GraphicObjectEditableColumn)ds.GetObjectByName("amount")).EditStyle).Spin.ToString());

			CheckBox check = (CheckBox)((GraphicObjectEditableColumn)ds.GetObjectByName("flag")).EditStyle;
			Assert.Equal("Y", check.OnValue);
			Assert.Equal("N", check.OffValue);
			Assert.True(check.ThreeD);
			check.OnValue = "T";
			Assert.Equal("T", check.OnValue);

			RadioButton radio = (RadioButton)((GraphicObjectEditableColumn)ds.GetObjectByName("choice")).EditStyle;
			Assert.Equal(2, radio.Columns);
			radio.LeftText = true;
			Assert.True(radio.LeftText);

			DDDW dddw = (DDDW)((GraphicObjectEditableColumn)ds.GetObjectByName("dept")).EditStyle;
			Assert.Equal("dept_name", dddw.DisplayColumn);
			Assert.Equal(5, dddw.Lines);
			dddw.DataColumn = "dept_code";
			Assert.Equal("dept_code", dddw.DataColumn);

			InkEdit inkEdit = (InkEdit)((GraphicObjectEditableColumn)ds.GetObjectByName("code")).EditStyle;
			Assert.False(inkEdit.AutoSelect);
			inkEdit.AutoSelect = true;
			Assert.Equal("yes", ds.Describe("code.inkedit.edit.autoselect"), true);
			GraphicObjectInkPicture ink = (GraphicObjectInkPicture)ds.GetObjectByName("ip_sign");
			Assert.True(ink.InkEnabled);
			Assert.Equal(3, ink.MarginX);
			Assert.Equal(2, ink.InkProperties.Width);
			ink.InkProperties.Width = 4;
			Assert.Equal(4, ink.InkProperties.Width);
		}

		[Fact]
		public void CodeTablesAndValidation()
		{
			DataStore ds = Objects();
			GraphicObjectEditableColumn name = (GraphicObjectEditableColumn)ds.GetObjectByName("name");
			// Code table entries are numbered from 1, so entry 2 is Bob/B.
			CodeTableValue value = name.GetCodeTableValue(2);
			Assert.Equal("Bob", value.DisplayValue);
			Assert.Equal("B", value.DataValue);
			value.DisplayValue = "Cy";
			value.DataValue = "C";
			// Writing index 3, one past the two entries, adds a third entry. Index 9 lies beyond
			// them and throws, and after ResetCodeTable even index 1 throws.
			name.SetCodeTableValue(3, value);
			Assert.Equal("C", name.GetCodeTableValue(3).DataValue);
			Assert.Throws<IndexOutOfRangeException>(() => name.GetCodeTableValue(9));
			name.ResetCodeTable();
			Assert.Throws<IndexOutOfRangeException>(() => name.GetCodeTableValue(1));
			// The id column uses a plain edit with no code table, so asking it for an entry throws
			// InvalidOperationException rather than an index error.
			Assert.Throws<InvalidOperationException>(() => ((GraphicObjectEditableColumn)ds.GetObjectByName("id")).GetCodeTableValue(1));

			ds.SetColumnValidation("amount", "amount > 0");
			Assert.Equal("amount > 0", ds.GetColumnValidation("amount"));
		}

		[Fact]
		public void GraphsFromRows()
		{
			DataStore ds = Objects();
			GraphicObjectGraph graph = (GraphicObjectGraph)ds.GetObjectByName("gr_amount");
			Assert.Equal(GraphType.Column, graph.Type);
			// Categories come from name and series from flag, numbered here Ann 1, Bob 2 and Y 1,
			// N 2, which gives two of each.
			Assert.Equal(2, graph.CategoryCount);
			Assert.Equal(2, graph.SeriesCount);
			Assert.Equal("Bob", graph.GetCategoryName(2));
			Assert.Equal(1, graph.GetCategoryNumber("Ann"));
			Assert.Equal(2, graph.GetSeriesNumber("N"));
			Assert.Equal("Y", graph.GetSeriesName(1));
			Assert.Equal(2, graph.GetSeriesDataCount("Y"));
			// sum(amount) for series Y in category Ann covers only row 1, giving 10, and for
			// series N only row 3, giving 5. After the switch to count, the Y/Ann point covers one
			// row.
			Assert.Equal(10, graph.GetDataDouble("Y", 1, Axis.Y));
			Assert.Equal(5, graph.GetDataDouble("N", 1, Axis.Y));
			ds.Modify("gr_amount.values=\"count(amount for graph)\"");
			Assert.Equal(1, graph.GetDataDouble("Y", 1, Axis.Y));
			Assert.Throws<ArgumentException>(() => graph.GetCategoryNumber("Zed"));
			Assert.Throws<ArgumentException>(() => graph.GetSeriesDataCount("Q"));

			GraphSeriesStyle series = graph.GetSeriesStyle("Y");
			series.ForegroundColor = Color.FromArgb(1, 2, 3);
			series.FillStyle = FillStyle.Diamond;
			series.LineStyle = LineStyle.Dot;
			series.LineWidth = 3;
			series.SymbolStyle = SymbolStyle.Star;
			series.IsOverlay = true;
			// The style is changed on a separate GraphSeriesStyle and applied through
			// SetSeriesStyle. A new GetSeriesStyle then confirms each field.
			graph.SetSeriesStyle(series);
			GraphSeriesStyle read = graph.GetSeriesStyle("Y");
			Assert.Equal(Color.FromArgb(1, 2, 3), read.ForegroundColor);
			Assert.Equal(FillStyle.Diamond, read.FillStyle);
			Assert.Equal(LineStyle.Dot, read.LineStyle);
			Assert.Equal(3, read.LineWidth);
			Assert.Equal(SymbolStyle.Star, read.SymbolStyle);
			Assert.True(read.IsOverlay);

			GraphDataStyle point = graph.GetDataStyle("N", 1);
			point.LineStyle = LineStyle.DashDot;
			point.LineWidth = 2;
			point.BackgroundColor = Color.FromArgb(9, 9, 9);
			graph.SetDataStyle(point);
			GraphDataStyle readPoint = graph.GetDataStyle("N", 1);
			Assert.Equal(LineStyle.DashDot, readPoint.LineStyle);
			Assert.Equal(2, readPoint.LineWidth);
			Assert.Equal(Color.FromArgb(9, 9, 9), readPoint.BackgroundColor);
			// The pie explosion set on readPoint is seen by a new GetDataStyle without another
			// SetDataStyle call.
			readPoint.PieExplosionPercentage = 25;
			Assert.Equal(25, graph.GetDataStyle("N", 1).PieExplosionPercentage);
		}

		[Fact]
		public void DwObjectAttributes()
		{
			DataStore ds = Objects();
			dwObject dw = ds.Get_dwObject();
			Assert.Equal(dwObjectType.DataWindow, dw.ObjectType);
			// Attributes are addressed by dotted names. DataWindow.Processing returns the syntax's
			// processing value as a string.
			Assert.Equal("1", dw.GetAttribute("DataWindow.Processing"));
			Assert.Equal(dwObjectType.ComputedColumn, ds.Get_dwObject("c_double").ObjectType);
			Assert.Equal(40m, ds.GetItemDecimal(2, "c_double"));
			// c_double[3] is the computed value in row 3: amount 5 × 2 = 10.
			Assert.Equal(10m, ds.Get_dwObject("c_double").GetAttribute("c_double[3]"));

			dwObject name = ds.Get_dwObject("name");
			Assert.Equal(dwObjectType.Column, name.ObjectType);
			Assert.Equal("Bob", name.GetAttribute("name[2]"));
			// The range [2,3] returns an object array of the values in rows 2 through 3.
			Assert.Equal(new object[] { "Bob", "Ann" }, (object[])name.GetAttribute("name[2,3]"));
			name.SetAttribute("name.x", 77);
			Assert.Equal("77", ds.Describe("name.x"));
			// Data returns one object array per row, with elements in column order, so rows[2][1]
			// is row 3's name.
			object[] rows = (object[])dw.GetAttribute("Data");
			Assert.Equal(3, rows.Length);
			Assert.Equal("Ann", ((object[])rows[2])[1]);
			// Data[1] replaces the whole of row 1, with one value for each of the nine columns.
			dw.SetAttribute("Data[1]", new object[] { 1, "Anne", 10, "Y", null, null, null, null, null });
			Assert.Equal("Anne", ds.GetItemString(1, "name"));
			// Primary names the buffer explicitly. The unqualified name[2] writes to the same
			// rows, as the read of rows 1 to 3 shows.
			name.SetAttribute("name.Primary[3]", "Cy");
			name.SetAttribute("name[2]", "Bo");
			Assert.Equal(new object[] { "Anne", "Bo", "Cy" }, (object[])name.GetAttribute("name[1,3]"));

			// A column whose name begins with "data" is a column, not the data path.
			DataStore named = new DataStore();
			// Renaming dept_name to data_name checks that a column reference beginning with data
			// is not read as the Data attribute.
			named.Create(Fixtures.DeptSyntax.Replace("dept_name", "data_name"));
			named.ImportString("1\tSales", FileSaveAsType.Text);
			named.Get_dwObject("data_name").SetAttribute("data_name[1]", "Legal");
			Assert.Equal("Legal", named.Get_dwObject("data_name").GetAttribute("data_name[1]"));
		}
	}
}
