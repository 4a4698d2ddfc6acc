/*
 * Lets a property grid edit a folder path in a modal folder browser, returning the chosen path or,
 * on cancel, the value it was given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace NCodeGenerateIDE
{
    /// <summary>
    /// Picks a folder with a FolderBrowserDialog that starts at the current value.
    /// </summary>
    public class FolderEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // A value that is not a string becomes null here, so the browser opens at its
                // default location.
                dialog.SelectedPath = value as string;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            return value;
        }
    }
}
