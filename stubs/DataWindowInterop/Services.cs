// Stand-in for the engine's services: loading objects from libraries (here a folder named as
// the library, holding one <object>.srd syntax file per DataWindow object) and from .psr files,
// handle life cycle, children, styles, unit conversion and the (absent) edit window.
namespace DataWindowInterop
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	/// <summary>
	/// The engine's services. Instances hold no state of their own.
	/// </summary>
	public class Services
	{
		public Services()
		{
		}

		public int LoadDataWindowEngine()
		{
			return 1;
		}

		public void CreateDataStore(IntPtr pDW)
		{
		}

		public void DestroyDataStore(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return;
			foreach (IntPtr child in o.Children.Values)
				Engine.Remove(child);
			Engine.Remove(pDW);
		}

		/// <summary>The DataWindowStyle number of <c>datawindow(processing=N)</c>, Tabular when absent.</summary>
		public int GetDataWindowStyle(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return 0;
			int style;
			return int.TryParse(o.DataWindow.Props["processing"], out style) ? style : 1;
		}

		public int GetDataWindowType(IntPtr pDW)
		{
			return GetDataWindowStyle(pDW);
		}

		public int GetChildType(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null ? 0 : o.ChildType;
		}

		/// <summary>DataSourceType: 2 SqlSelect, 3 StoredProcedure, 1 ExternalData.</summary>
		public int GetDataSourceType(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return 0;
			if (o.Table["procedure"] != null)
				return 3;
			return o.SelectSql.Length > 0 ? 2 : 1;
		}

		public short GetColumnCount(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return (short)(o == null ? 0 : o.Columns.Count);
		}

		/// <summary>The syntax of <paramref name="dwName"/> from the first library folder holding it.</summary>
		internal static string FindSyntax(string[] libraryList, string dwName)
		{
			if (libraryList == null || string.IsNullOrEmpty(dwName))
				return null;
			foreach (string library in libraryList)
			{
				if (string.IsNullOrEmpty(library))
					continue;
				string file = Path.Combine(library, dwName + ".srd");
				if (Directory.Exists(library) && File.Exists(file))
					return File.ReadAllText(file);
			}
			return null;
		}

		public IntPtr LoadDWFromLibraries(string[] libraryList, string dwName, int flags)
		{
			string syntax = FindSyntax(libraryList, dwName);
			if (syntax == null)
				return IntPtr.Zero;
			try
			{
				DwObject o = Engine.Parse(syntax);
				o.Libraries = libraryList;
				return Engine.Add(o);
			}
			catch (FormatException)
			{
				return IntPtr.Zero;
			}
		}

		/// <summary>A .psr file here is the stand-in's full state: the object and its rows.</summary>
		public IntPtr LoadDWFromPSRFile(string psrFile)
		{
			if (!File.Exists(psrFile))
				return IntPtr.Zero;
			try
			{
				DwObject o = State.Read(File.ReadAllBytes(psrFile));
				o.Buffers = new DwBuffers();
				return Engine.Add(o);
			}
			catch (Exception)
			{
				return IntPtr.Zero;
			}
		}

		public void LoadDataFromFile(IntPtr pDW, string filePath)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null || !File.Exists(filePath))
				return;
			o.Buffers = State.Read(File.ReadAllBytes(filePath)).Buffers;
			o.CurrentRow = o.Buffers.Rows[0].Count > 0 ? 1 : 0;
		}

		public void LoadDataFromStorage(IntPtr pDW, IntPtr pStorage)
		{
			DwObject o = Engine.Get(pDW);
			DwObject storage = Engine.Get(pStorage);
			if (o == null || storage == null)
				return;
			o.Buffers = storage.Buffers;
			o.CurrentRow = o.Buffers.Rows[0].Count > 0 ? 1 : 0;
			Engine.Remove(pStorage);
		}

		public void SetLibraries(IntPtr pDW, string[] libraryList)
		{
			DwObject o = Engine.Get(pDW);
			if (o != null)
				o.Libraries = libraryList ?? new string[0];
		}

		public void GetNestedChild(IntPtr pDW, string childName, ref IntPtr child, ref IntPtr rc)
		{
			new SemanticFunctions().GetChild(pDW, childName, ref child, ref rc);
		}

		public void GetNestedChild(IntPtr pDW, string childName, int row, ref IntPtr child, ref IntPtr rc)
		{
			GetNestedChild(pDW, childName, ref child, ref rc);
		}

		public void FreeNestedChild(IntPtr pDW, IntPtr child)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				return;
			foreach (KeyValuePair<string, IntPtr> pair in new List<KeyValuePair<string, IntPtr>>(o.Children))
				if (pair.Value == child)
					o.Children.Remove(pair.Key);
			Engine.Remove(child);
		}

		/// <summary>Updatable when the table names an update table.</summary>
		public void IsDataWindowUpdateable(IntPtr pDW, ref bool updatable)
		{
			DwObject o = Engine.Get(pDW);
			updatable = o != null && !string.IsNullOrEmpty(o.Table["update"]);
		}

		/// <summary>The handle that owns the shared data, Zero outside a share group.</summary>
		public IntPtr GetTableOwnerObjectHandle(IntPtr pDW)
		{
			DwObject o = Engine.Get(pDW);
			return o == null || o.ShareSource == null ? IntPtr.Zero : o.ShareSource.Handle;
		}

		public int IsGraphCompleted(IntPtr pDW, string graphName, ref bool created)
		{
			DwObject o = Engine.Get(pDW);
			DwEntry e = o == null ? null : o.Find(graphName);
			if (e == null || e.Keyword != "graph")
				return Constant.PBDWERROR;
			created = true;
			return 1;
		}

		public void ShowGraphSampleData(IntPtr pDW)
		{
		}

		/// <summary>The names of the objects in a library folder, tab-separated.</summary>
		public string GetDWObjectNamesInLibrary(string library)
		{
			if (string.IsNullOrEmpty(library) || !Directory.Exists(library))
				return "";
			List<string> names = new List<string>();
			foreach (string file in Directory.GetFiles(library, "*.srd"))
				names.Add(Path.GetFileNameWithoutExtension(file));
			names.Sort(StringComparer.OrdinalIgnoreCase);
			return string.Join("\t", names.ToArray());
		}

		/// <summary>
		/// One line per object, <c>name\tMM/dd/yyyy HH:mm:ss\tcomment</c>, joined by CRLF; error -2
		/// when the library folder does not exist.
		/// </summary>
		public string GetDWObjectEntriesInLibrary(string library, ref int error)
		{
			if (string.IsNullOrEmpty(library) || !Directory.Exists(library))
			{
				error = -2;
				return null;
			}
			error = 0;
			StringBuilder sb = new StringBuilder();
			foreach (string name in GetDWObjectNamesInLibrary(library).Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string file = Path.Combine(library, name + ".srd");
				string comment = "";
				try
				{
					comment = Engine.Parse(File.ReadAllText(file)).DataWindow.Props["comment"] ?? "";
				}
				catch (FormatException)
				{
				}
				if (sb.Length > 0)
					sb.Append("\r\n");
				sb.Append(name).Append('\t').Append(File.GetLastWriteTime(file).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).Append('\t').Append(comment);
			}
			return sb.ToString();
		}

		/// <summary>The full path of a runtime file: the application's folder, where the engine is deployed.</summary>
		public string GetDLLLoadDirectory(string item, bool isRuntimeItem)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, item);
		}

		/// <summary>Units are a 96-DPI pixel's 32/7 (X) or 4 (Y).</summary>
		public static int PixelsToUnits(int pixels, int axis)
		{
			return axis == 0 ? (int)Math.Round(pixels * 32.0 / 7.0) : pixels * 4;
		}

		public static int UnitsToPixels(int units, int axis)
		{
			return axis == 0 ? (int)Math.Round(units * 7.0 / 32.0) : (int)Math.Round(units / 4.0);
		}

		#region Edit window (the engine draws no edit control here)

		public int GetTextLength(IntPtr hWnd) { return 0; }
		public int GetSelectedTextLength(IntPtr hWnd) { return 0; }
		public int GetLineCount(IntPtr hWnd) { return 0; }
		public int GetPosition(IntPtr hWnd) { return 0; }
		public int GetSelectedLine(IntPtr hWnd) { return 0; }
		public int GetSelectedStart(IntPtr hWnd) { return 0; }
		public string GetText(IntPtr hWnd) { return ""; }
		public string GetSelectedText(IntPtr hWnd) { return ""; }
		public string GetTextLine(IntPtr hWnd) { return ""; }
		public int SelectText(IntPtr hWnd, int start, int end) { return -1; }
		public int ClearText(IntPtr hWnd) { return -1; }
		public int CopyText(IntPtr hWnd) { return -1; }
		public int CutText(IntPtr hWnd) { return -1; }
		public void PasteText(IntPtr hWnd) { }
		public int ReplaceTextW(IntPtr hWnd, string text) { return -1; }
		public int Scroll(IntPtr hWnd, int lines) { return -1; }

		#endregion
	}
}
