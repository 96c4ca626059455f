using System;
using System.IO;
using Sybase.DataWindow;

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

		internal static DataStore Employees()
		{
			DataStore ds = new DataStore();
			ds.Create(EmployeeSyntax);
			return ds;
		}

		internal static string TempFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dwtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
