namespace Sybase.DataWindow
{
    #region DataWindow and Sybase.DataWindow.DataWindowObjectEditor
    //
    // This editor is to be specified to the DataWindowObject property used
    // in a variety of locations, e.g., (1) the DataStore control, (2) multi-select case etc.,
    // so as to presentation a dialog box to display available source names and select
    // a specify data source name for the DataStore control.
    //
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    internal class DataWindowObjectEditor : System.Drawing.Design.UITypeEditor
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

        public DataWindowObjectEditor()
        {
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,
                                                                                                                    object value)
        {
            // A null value is let through so the dialog can still open when no object has been
            // chosen yet.
            if (value != null)
            {
                // If the value is not of type string, we don't handle it.
                if (value.GetType() != typeof(string))
                    return value;
            }

            // If the context instance is null, we cannot proceed.
            if (context.Instance == null)
                return value;

			string[] LibraryListArray = null;
			// One selected component uses its own library list, while a multi-selection array
			// keeps only the libraries every DataStore shares.
			if(context.Instance is IDataStore)
			{
				IDataStore DS = (IDataStore)context.Instance;

				LibraryListArray = Sybase.DataWindow.Shared.ParseLibraryList(DS.LibraryList);
			}
			else if (context.Instance is System.Array)
			{
				System.Array LA = (System.Array)context.Instance;
				foreach (object obj in LA)
				{
					if (obj is IDataStore)
					{
						IDataStore DS = (IDataStore)obj;
						string[] tmpLibraryList = Sybase.DataWindow.Shared.ParseLibraryList(DS.LibraryList);
						if (LibraryListArray == null)
						{
							// Initialize the first one.
							LibraryListArray = tmpLibraryList;
						}
						else
						{
							// Example: the lists {A,B,C} and {B,C,D} reduce to {B,C}, and the
							// result is held for the next element of the array.
							if (tmpLibraryList != null && LibraryListArray != null &&
								tmpLibraryList.Length > 0 && LibraryListArray.Length > 0)
							{
								// Sized from the current list because no more than that many names
								// can match.
								string[] tmp = new string[tmpLibraryList.Length];
								int foundindex = 0;
								foreach(string s1 in tmpLibraryList)
								{
									foreach(string s2 in LibraryListArray)
									{
										if ( s1 == s2)
										{
											tmp[foundindex] = s1;
											foundindex++;
											// One match per name, however often the other list
											// repeats it.
											break;
										}
									}
								}
								if (foundindex != 0)
								{
									LibraryListArray = new string[foundindex];
									for (int i = 0; i < foundindex; i++)
										LibraryListArray[i] = tmp[i];
								}
								else
								{
									// No library is shared, so the intersection stays empty and
									// the loop stops early.
									LibraryListArray = null;
									break;
								}
							}
							else
							{
								LibraryListArray = null;
								break;
							}
						}
					}
					else
						return value;
				}
			}
			else
			{
				return value;	
			}

			// Get the editor service and show the dialog box.
			edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(
								                    typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (edSvc != null)
            {
                DataWindowObjectBrowserForm DWOForm = new DataWindowObjectBrowserForm((string)value, LibraryListArray);

                if (edSvc.ShowDialog(DWOForm) == System.Windows.Forms.DialogResult.OK)
                {
                    // A null choice is stored as an empty string, so OK never hands back null.
                    value = DWOForm.DataWindowObject;

					if (value == null)
					{	
						value = "";
					}
				}
				DWOForm.Dispose();

				return value;
            }
            return value;
		}

		//
		// Parse the given DataWindow object names that are separated by '\t'.
		//
		private string[] ParseDataWindowObjectNames(string DataWindowObjectNames)
		{	
			if (DataWindowObjectNames == null)
			{				
				return null;
			}

			string SString = DataWindowObjectNames;
			char[] Separator = { '\t' };
			// Split keeps empty entries, so a trailing tab adds a blank item to the list.
			string[] PieceStrings = SString.Split(Separator);

			return PieceStrings;
		}

		//
		// Fillin a given list box by entries selected from a list of libraries.
		//
		private void FillInListBox(System.Windows.Forms.ListBox DwObjectListBox, string[] LibraryListArray)
		{
			DwObjectListBox.Items.Clear();
            if (LibraryListArray != null)
            {
				DwObjectListBox.BeginUpdate();

				// Call native method to get DataWindow object names.
				DataWindowInterop.Services SVC = new DataWindowInterop.Services();

				// Based upon the numbers of libraries, fillin data in the list box.
				foreach(string oneLibrary in LibraryListArray)
				{
					if (oneLibrary != null)
					{
						string DataWindowObjectNames = SVC.GetDWObjectNamesInLibrary(oneLibrary);

						string[] LibStrings = ParseDataWindowObjectNames(DataWindowObjectNames);
						if (LibStrings != null)
						{
							foreach(string onedwoName in LibStrings)
							{
								DwObjectListBox.Items.Add(onedwoName);
							}
						}
					}
				}
                DwObjectListBox.EndUpdate();
            }
		}

		//
		// The control's handler for the click event (when user select a DataWindow object).
		//
		private void ListBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (edSvc != null)
                edSvc.CloseDropDown();
        }
    }
    #endregion
}
