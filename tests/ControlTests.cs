/*
 * Exercises DataWindowControl in three settings: hosted on a shown form, driven directly by engine
 * notifications sent through EngineWindow.Notify to its handle, and placed under
 * DataWindowDesigner with a hand-made design site. The tests load d_emp from the library list
 * Fixtures.Library gives. They then check the rows, style and handle, the events raised and the
 * replies handlers send back, the dialogs the designer verbs open, and the properties the designer
 * filters out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DataWindowInterop;
using Sybase.DataWindow;
using Xunit;

namespace Sybase.DataWindow.Tests
{
	/// <summary>The visual control on a form, its events, and its designer.</summary>
	public class ControlTests
	{
		[Fact]
		public void LoadsAndReloadsOnAForm()
		{
			// d_emp must be found in this library list, or the asserts on Style and rows below
			// fail.
			string library = Fixtures.Library();
			using (Form form = new Form())
			{
				DataWindowControl control = new DataWindowControl();
				control.LibraryList = library;
				control.DataWindowObject = "d_emp";
				form.Controls.Add(control);
				// Showing the form creates the window handles, so the asserts below run against a
				// control that has been created on a form.
				form.Show();
				Assert.Equal(DataWindowStyle.Tabular, control.Style);
				// InsertRow(0) appends; on an empty DataWindow the new row is number 1, so
				// RowCount then reads 1.
				Assert.Equal(1, control.InsertRow(0));
				Assert.Equal(1, control.RowCount);
				// Reloading keeps a live engine handle (pDW not zero) but drops the inserted row,
				// so RowCount goes from 1 back to 0.
				control.ReloadDataWindowObject();
				Assert.NotEqual(IntPtr.Zero, control.pDW);
				Assert.Equal(0, control.RowCount);

				// An object name the library lacks does not throw here: the handle becomes
				// IntPtr.Zero, Style reads None and RowCount reads 0.
				control.DataWindowObject = "d_missing";
				Assert.Equal(IntPtr.Zero, control.pDW);
				Assert.Equal(DataWindowStyle.None, control.Style);
				Assert.Equal(0, control.RowCount);

				// Designer code sets the properties in name order between BeginInit and EndInit.
				DataWindowControl designed = new DataWindowControl();
				// Here DataWindowObject is set before LibraryList, while no library is known yet;
				// after EndInit the object is loaded anyway, with Tabular style and a working
				// InsertRow.
				designed.BeginInit();
				designed.DataWindowObject = "d_emp";
				designed.LibraryList = library;
				designed.EndInit();
				Assert.Equal(DataWindowStyle.Tabular, designed.Style);
				Assert.Equal(1, designed.InsertRow(0));
			}
		}

		[Fact]
		public void NotificationsRaiseEventsAndTakeReplies()
		{
			// The control is never put on a form; pDW is read right after DataWindowObject is set,
			// so a handle exists without a shown window.
			DataWindowControl control = new DataWindowControl();
			control.LibraryList = Fixtures.Library();
			control.DataWindowObject = "d_emp";
			IntPtr h = control.pDW;
			// Each handler records a short line in seen, and some write a reply back through
			// Action or Cancel; the asserted Notify return values check those replies.
			List<string> seen = new List<string>();
			control.Click += (s, e) => seen.Add("click");
			control.DoubleClick += (s, e) => seen.Add("double");
			control.DataWindowKeyDown += (s, e) => seen.Add("key " + e.KeyData);
			control.ItemChanged += (s, e) => { seen.Add("changed " + e.ColumnName + "=" + e.Data); e.Action = ItemChangedAction.Reject; };
			control.ItemError += (s, e) => { seen.Add("error " + e.RowNumber); e.Action = ItemErrorAction.Accept; };
			control.ItemFocusChanged += (s, e) => seen.Add("focus " + e.ColumnName);
			control.RowFocusChanged += (s, e) => seen.Add("row " + e.RowNumber);
			control.RowFocusChanging += (s, e) => { seen.Add("rowchanging " + e.NewRowNumber); e.Cancel = true; };
			control.ScrollHorizontal += (s, e) => seen.Add("hscroll " + e.Pane);
			control.ScrollVertical += (s, e) => seen.Add("vscroll " + e.ScrollPosition);
			control.DropDown += (s, e) => seen.Add("dropdown");
			control.EditChanged += (s, e) => seen.Add("edit " + e.Data);
			control.ButtonClicking += (s, e) => { seen.Add("clicking"); e.Cancel = true; };
			control.ButtonClicked += (s, e) => seen.Add("clicked " + e.ActionReturnCode);
			control.GraphCreated += (s, e) => seen.Add("graph " + e.Name);
			control.BeginRetrieve += (s, e) => { seen.Add("beginretrieve"); e.Action = BeginRetrieveAction.AppendRows; };
			control.RowRetrieved += (s, e) => seen.Add("retrieved " + e.RowNumber);
			control.EndRetrieve += (s, e) => seen.Add("endretrieve " + e.RowCount);
			control.BeginUpdate += (s, e) => { seen.Add("beginupdate"); e.Cancel = true; };
			control.EndUpdate += (s, e) => seen.Add("endupdate " + e.RowsUpdated);
			control.SqlPreview += (s, e) => { seen.Add("sql " + e.SqlSyntax); e.Action = SqlPreviewAction.Skip; };
			control.BeginPrint += (s, e) => seen.Add("beginprint " + e.TotalPages);
			control.PagePrinting += (s, e) => { seen.Add("page " + e.PageNumber); e.Cancel = true; };
			control.EndPrint += (s, e) => seen.Add("endprint " + e.PagesPrinted);
			control.TreeViewExpanding += (s, e) => { seen.Add("expanding " + e.Row); e.Cancel = true; };
			control.TreeViewCollapsing += (s, e) => seen.Add("collapsing " + e.Row);
			control.TreeViewExpanded += (s, e) => seen.Add("expanded " + e.GroupLevel);
			control.TreeViewCollapsed += (s, e) => seen.Add("collapsed " + e.GroupLevel);

			// Each Notify call hands one engine notification code and its arguments to the control
			// behind h, as the engine would, and returns the control's reply. The calls run in the
			// same order as the expected list below.
			Assert.Equal(0, EngineWindow.Notify(h, 1281));
			EngineWindow.Notify(h, 1280);
			EngineWindow.Notify(h, 2326, 65, 2);
			Assert.Equal(1, EngineWindow.Notify(h, 256, 1, "emp_name", "Zed", 2));
			Assert.Equal(2, EngineWindow.Notify(h, 512, 3, "emp_id", "x", 1));
			EngineWindow.Notify(h, 1792, 1, "salary", 3);
			EngineWindow.Notify(h, 2048, 2);
			Assert.Equal(1, EngineWindow.Notify(h, 2050, 1, 2));
			EngineWindow.Notify(h, 2317, 40, 2);
			EngineWindow.Notify(h, 2318, 7);
			EngineWindow.Notify(h, 2327);
			EngineWindow.Notify(h, 2316, 1, "emp_name", "Ze", 2);
			Assert.Equal(1, EngineWindow.Notify(h, 2355));
			EngineWindow.Notify(h, 2356, 0, 5);
			EngineWindow.Notify(h, 2328, "gr_1");
			Assert.Equal(2, EngineWindow.Notify(h, 768));
			Assert.Equal(0, EngineWindow.Notify(h, 770, 1));
			EngineWindow.Notify(h, 769, 1);
			Assert.Equal(1, EngineWindow.Notify(h, 1024));
			EngineWindow.Notify(h, 1025, 0, 4, 0);
			Assert.Equal(2, EngineWindow.Notify(h, 2319, 1, 1, "SELECT 1", 0, 0));
			EngineWindow.Notify(h, 2323, 3);
			Assert.Equal(1, EngineWindow.Notify(h, 2324, 1, 1));
			EngineWindow.Notify(h, 2325, 0);
			Assert.Equal(1, EngineWindow.Notify(h, 3073, 1, 1));
			Assert.Equal(0, EngineWindow.Notify(h, 3074, 2, 1));
			EngineWindow.Notify(h, 3075, 1, 1);
			EngineWindow.Notify(h, 3076, 1, 2);
			// Assert.Equal on arrays compares element by element, so a missing, extra or reordered
			// event fails the test.
			Assert.Equal(new[] { "click", "double", "key A, Control", "changed emp_name=Zed", "error 3", "focus salary", "row 2", "rowchanging 2",
				"hscroll Right", "vscroll 7", "dropdown", "edit Ze", "clicking", "clicked 5", "graph gr_1", "beginretrieve", "retrieved 1", "endretrieve 1",
				"beginupdate", "endupdate 4", "sql SELECT 1", "beginprint 3", "page 1", "endprint 0", "expanding 1", "collapsing 2", "expanded 1", "collapsed 2" }, seen.ToArray());

			// A database error reaches the exception of the failed call.
			Assert.Equal(1, EngineWindow.Notify(h, 1536, 19, "constraint failed", "INSERT", 0, 1));
		}

		/// <summary>A designer site: in design mode, named, offering only a change service.</summary>
		private class DesignSite : ISite, IComponentChangeService
		{
			public DesignSite(IComponent component) { Component = component; }
			public IComponent Component { get; private set; }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			/// <summary>
			/// Only IComponentChangeService is offered, and the site itself is that service; every
			/// other service lookup gives null.
			/// </summary>
			public object GetService(Type serviceType) { return serviceType == typeof(IComponentChangeService) ? this : null; }
			/// <summary>
			/// These events accept handlers but keep none, so nothing subscribed through them is
			/// ever called; OnComponentChanged and OnComponentChanging below likewise do nothing.
			/// </summary>
			public event ComponentEventHandler ComponentAdded { add { } remove { } }
			public event ComponentEventHandler ComponentAdding { add { } remove { } }
			public event ComponentChangedEventHandler ComponentChanged { add { } remove { } }
			public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
			public event ComponentEventHandler ComponentRemoved { add { } remove { } }
			public event ComponentEventHandler ComponentRemoving { add { } remove { } }
			public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
			public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue) { }
			public void OnComponentChanging(object component, MemberDescriptor member) { }
		}

		[Fact]
		public void DesignerVerbsSampleRowsAndFilters()
		{
			// The Designer attribute on DataWindowControl must name DataWindowDesigner by its
			// assembly-qualified name for the form designer to pick this designer.
			Assert.Equal(typeof(DataWindowDesigner).AssemblyQualifiedName, ((DesignerAttribute)TypeDescriptor.GetAttributes(typeof(DataWindowControl))[typeof(DesignerAttribute)]).DesignerTypeName);
			DataWindowControl control = new DataWindowControl();
			// The site is set before Initialize, so the designer receives a component that is
			// already sited, in design mode and named dataWindowControl1.
			control.Site = new DesignSite(control) { Name = "dataWindowControl1" };
			DataWindowDesigner designer = new DataWindowDesigner();
			designer.Initialize(control);
			// Texts is read by index in the order the verbs show their dialogs, 0 to 2 below.
			using (ModalCloser closer = new ModalCloser())
			{
				// With no LibraryList yet, the first verb only shows a message asking for one.
				designer.Verbs[0].Invoke();
				Assert.Contains("Set LibraryList", closer.Texts[0]);

				control.LibraryList = Fixtures.Library();
				control.DataWindowObject = "d_emp";
				control.CreateControl();
				// Two rows appear though none were inserted under this design-mode site; the
				// second verb clears them.
				Assert.Equal(2, control.RowCount);
				designer.Verbs[1].Invoke();
				Assert.Equal(0, control.RowCount);

				// In design mode, with no handlers attached, this notification gets the reply 1.
				Assert.Equal(1, EngineWindow.Notify(control.pDW, 512, 1, "emp_id", "x", 1));

				// Once the library is set, the first verb gets past the LibraryList check and
				// instead reports that something could not be started.
				designer.Verbs[0].Invoke();
				Assert.Contains("could not be started", closer.Texts[1]);
				designer.Verbs[2].Invoke();
				Assert.Contains("for Deployment", closer.Texts[2]);
			}

			// PreFilterProperties works on a plain dictionary keyed by property name, so the
			// control's descriptors are first copied into a Hashtable; the asserts then read what
			// the designer removed (BackColor) and kept (DataWindowObject).
			IDictionary properties = new Hashtable(TypeDescriptor.GetProperties(control).Count);
			foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(control))
				properties[p.Name] = p;
			((IDesignerFilter)designer).PreFilterProperties(properties);
			Assert.False(properties.Contains("BackColor"));
			// The logo image must be found among the manifest resources for this to be non-null.
			Assert.NotNull(ResHelper.GetManifestImage("DWDotNetLogo.jpg"));
			Assert.True(properties.Contains("DataWindowObject"));
			designer.Dispose();
		}
	}
}
