/*
 * A property-grid editor that shows string values in a modal TextEditForm dialog and returns the
 * edited text when the user confirms.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class TextEditUI : UITypeEditor
    {
        /// <summary>
        /// One form per editor instance, reused for every edit. Its text is overwritten at the
        /// start of each edit.
        /// </summary>
        TextEditForm obj = new TextEditForm();
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance, a provider or the editor service, the value is
            // returned unchanged.
            if (context != null && context.Instance != null && provider != null)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (edSvc != null)
                {
                    // The cast accepts null but throws InvalidCastException for a value that is
                    // not a string.
                    obj.MemoText.Text = (string)value;
                    // Only OK commits the edit. Any other result falls through and returns the
                    // original value.
                    if (edSvc.ShowDialog(obj) == DialogResult.OK)
                    {
                        context.OnComponentChanged();
                        return (object)obj.MemoText.Text;
                    }
                }
            }

            // Also reached when the dialog is cancelled.
            return value;
        }

        /// <summary>
        /// Modal makes the grid show a button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
