/*
 * Gives a property grid a drop-down list of the tables in the DatabaseSchema held by the edited
 * object's DataBase property, and returns the TableSchema that was clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NCodeGenerate.DBSchema;

namespace NCodeGenerateIDE
{
    /// <summary>
    /// Drops down the tables of the edited object's DataBase and returns the one picked.
    /// </summary>
    public class TableEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Reads the sibling DataBase property of the object being edited; with no database set
            // there is nothing to list, so the value stays as it was.
            DatabaseSchema database = TypeDescriptor.GetProperties(context.Instance)["DataBase"].GetValue(context.Instance) as DatabaseSchema;
            if (database == null)
            {
                return value;
            }
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            foreach (TableSchema table in database.Tables)
            {
                list.Items.Add(table);
            }
            // Clicking an item closes the drop-down, which lets the blocking DropDownControl call
            // return.
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            // With no item selected, the previous value is kept.
            return list.SelectedItem ?? value;
        }
    }
}
