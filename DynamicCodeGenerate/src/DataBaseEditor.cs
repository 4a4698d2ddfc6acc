using System;
using System.ComponentModel;
using System.Drawing.Design;
using NCodeGenerate.DBSchema;
using NCodeGenerate.DBSchema.MySQLSchemaProvider;

namespace NCodeGenerateIDE
{
    /// <summary>
    /// Opens DataBaseEditorDialog on the current database's connection string and makes a new
    /// DatabaseSchema from the string it returns.
    /// </summary>
    public class DataBaseEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DatabaseSchema database = value as DatabaseSchema;
            DataBaseEditorDialog dialog = new DataBaseEditorDialog();
            dialog.ItemsSource = database == null ? null : database.ConnectionString;
            if (dialog.ShowDialog() == true)
            {
                return new DatabaseSchema(dialog.ItemsSource);
            }
            return value;
        }
    }
}
