using System;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	public class DataStoreTests
	{
		[Fact]
		public void CreateFromSyntax()
		{
			DataStore ds = new DataStore();
			string created = null;
			ds.DataWindowCreated += (s, e) => created = "yes";
			ds.Create(Fixtures.EmployeeSyntax);
			Assert.Equal("yes", created);
			Assert.Equal(8, ds.ColumnCount);
			Assert.Equal(DataWindowStyle.Tabular, ds.Style);
			Assert.Contains("emp_name", ds.Syntax);
			Assert.NotNull(ds.PrimaryData);

			MethodFailureException x = Assert.Throws<MethodFailureException>(() => ds.Create("table(column=(type=long name=a"));
			Assert.Contains("Line 1", x.Message);
			Assert.Equal(8, ds.ColumnCount);
		}
	}
}
