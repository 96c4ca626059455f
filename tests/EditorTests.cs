/*
 * Exercises the design-time editors and dialogs by opening them modally while ModalCloser acts as
 * the user: it picks list items, presses named buttons and types into text boxes. Host stands in
 * for the property grid, so an editor's EditValue can reach IWindowsFormsEditorService and show
 * its form. Find locates controls inside that form by name or caption. Each test then checks the
 * value the editor returns or the files the dialog leaves behind.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>The design-time editors and dialogs, driven as a user clicks them.</summary>
	public class EditorTests
	{
		/// <summary>The smallest editor service and context a property grid would give.</summary>
		private class Host : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
		{
			private readonly object m_Instance;
			public Host(object instance) { m_Instance = instance; }
			/// <summary>
			/// Only the editor service is offered, and it is this object itself, so an editor that
			/// asks for any other service gets null.
			/// </summary>
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			/// <summary>
			/// ShowDialog blocks until ModalCloser's action clicks a button or closes the form.
			/// </summary>
			public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
			public void DropDownControl(Control control) { }
			public void CloseDropDown() { }
			public IContainer Container { get { return null; } }
			public object Instance { get { return m_Instance; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}

		/// <summary>
		/// Searches the control tree depth first. A control matches when its Name or its Text
		/// equals name; the first match found wins, and null comes back when none matches.
		/// </summary>
		internal static T Find<T>(Control root, string name) where T : Control
		{
			foreach (Control c in root.Controls)
			{
				if (c is T && (c.Name == name || c.Text == name))
					return (T)c;
				T found = Find<T>(c, name);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void DataWindowObjectPicker()
		{
			string library = Fixtures.Library();
			File.WriteAllText(Path.Combine(library, "d_em.srd"), Fixtures.DeptSyntax);
			DataStore ds = new DataStore();
			ds.LibraryList = library;
			Host host = new Host(ds);
			DataWindowObjectEditor editor = new DataWindowObjectEditor();
			string shown = null;
			using (new ModalCloser(f =>
			{
				ListBox objects = Find<ListBox>(f, "DwObjectListBox");
				// Records the library shown, the objects found in it and the one preselected,
				// which is the value passed to EditValue.
				shown = Find<ListBox>(f, "LibraryListBox").Items[0] + ":" + string.Join(",", new System.Collections.Generic.List<object>(System.Linq.Enumerable.Cast<object>(objects.Items)).ConvertAll(o => o.ToString()).ToArray()) + ":" + objects.SelectedItem;
				objects.SelectedItem = "d_master";
				Find<Button>(f, "OkBtn").PerformClick();
			}))
				Assert.Equal("d_master", editor.EditValue(host, host, "d_em"));
			// The objects are listed in name order, with the added d_em among the three the
			// library already held.
			Assert.Equal(library + ":d_dept,d_em,d_emp,d_master:d_em", shown);

			// Cancel returns the value the editor was given, unchanged.
			using (new ModalCloser(f => Find<Button>(f, "CancelBtn").PerformClick()))
				Assert.Equal("d_emp", editor.EditValue(host, host, "d_emp"));
		}

		[Fact]
		public void LibraryListEditorEditsTheList()
		{
			LibraryListEditor editor = new LibraryListEditor();
			Host host = new Host(new DataStore());
			using (new ModalCloser(f =>
			{
				ListBox items = Find<ListBox>(f, "ItemListBox");
				// Starting from a;b;c, moving b up gives b;a;c and removing index 2 drops c.
				// Adding with the last item selected then appends d.pbl, giving b;a;d.pbl.
				items.SelectedIndex = 1;
				Find<Button>(f, "UpBtn").PerformClick();
				items.SelectedIndex = 2;
				Find<Button>(f, "RemoveBtn").PerformClick();
				items.SelectedIndex = items.Items.Count - 1;
				Find<Button>(f, "AddBtn").PerformClick();
				Find<TextBox>(f, "ItemTextBox").Text = "d.pbl";
				Find<Button>(f, "OkBtn").PerformClick();
			}))
				Assert.Equal("b.pbl;a.pbl;d.pbl", editor.EditValue(host, host, "a.pbl;b.pbl;c.pbl"));

			// Cancel keeps the list the form was given.
			LibraryListForm form = new LibraryListForm("a.pbl;b.pbl");
			using (new ModalCloser(f =>
			{
				Find<ListBox>(f, "ItemListBox").SelectedIndex = 0;
				Find<Button>(f, "RemoveBtn").PerformClick();
				Find<Button>(f, "CancelBtn").PerformClick();
			}))
				form.ShowDialog();
			Assert.Equal("a.pbl;b.pbl", form.LibraryListString);
		}

		[Fact]
		public void DeploymentCopiesTheChosenFiles()
		{
			DataWindowControl control = new DataWindowControl();
			control.LibraryList = Fixtures.Library();
			string target = Fixtures.TempFolder();
			string listed = null;
			using (new ModalCloser(f =>
			{
				// Two dialogs open in turn. The first picks the driver and confirms, which leads
				// to the second, listing the files to deploy.
				if (f is DeploymentForm)
				{
					Find<ComboBox>(f, "DbDriverControl").SelectedItem = "ADO.NET";
					Find<Button>(f, "OKbtn").PerformClick();
					return;
				}
				if (!(f is DeploymentForm2))
				{
					listed = "unexpected " + ModalCloser.AllText(f);
					f.Close();
					return;
				}
				CheckedListBox files = Find<CheckedListBox>(f, "checkedFileListBox");
				listed = string.Join(";", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>(files.Items), o => Path.GetFileName(o.ToString()))));
				// Only the entry ending in that file name is left checked, so it is the only file
				// copied into target.
				for (int i = 0; i < files.Items.Count; i++)
					files.SetItemChecked(i, files.Items[i].ToString().EndsWith("Sybase.PowerBuilder.Db.DLL"));
				Find<TextBox>(f, "CopyToText").Text = target;
				Find<Button>(f, "OKBtn").PerformClick();
			}))
				new DeploymentForm(control).ShowDialog();
			Assert.Equal("PBDWN105.DLL;PBSHR105.DLL;MSVCR71.DLL;MSVCP71.DLL;PBADO105.DLL;Sybase.PowerBuilder.Db.DLL;app.pbl", listed);
			Assert.Equal(new[] { "Sybase.PowerBuilder.Db.DLL" }, Array.ConvertAll(Directory.GetFiles(target), Path.GetFileName));
		}
	}
}
