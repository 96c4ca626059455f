/*
 * Provides a design-time modal editor that edits a string property through a LibraryListForm
 * dialog.
 */
namespace Sybase.DataWindow
{
  using System;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Windows.Forms.Design;


  class LibraryListEditor: UITypeEditor
  {

    public LibraryListEditor() {}



    public override UITypeEditorEditStyle
    GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }


    public override object
    EditValue(
      System.ComponentModel.ITypeDescriptorContext context,
      System.IServiceProvider provider,
      object value)
    {
      // Only string or null values are edited; anything else is returned unchanged.
      if (value != null && value.GetType() != typeof(string))
      {
        return value;
      }

      IWindowsFormsEditorService editorService =
        (IWindowsFormsEditorService)
        provider.GetService(typeof(IWindowsFormsEditorService));

      // Without the editor service no dialog opens, and the value comes back as given.
      if (editorService != null)
      {
        LibraryListForm form = new LibraryListForm((string)value);
        // Only OK replaces the value; a cancelled dialog keeps the original, and a null list
        // becomes an empty string.
        if (editorService.ShowDialog(form) == DialogResult.OK)
        {
          value = form.LibraryListString;
          if (value == null)
          {
            value = "";
          }
        }
        form.Dispose();
      }

      return value;
    }

  } // Sybase.DataWindow.LibraryListEditor

} // Sybase.DataWindow namespace
