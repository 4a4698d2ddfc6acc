/*
 * Tests the settings models against the property grid's editor lookup, and runs TableEditor
 * against a live MySQL database through Grid, a fake that is both the editing context and the
 * drop-down service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DynamicCodeGenerate;
using MySqlConnector;
using NCodeGenerate.DBSchema;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        // .ci/run creates this database and its user.
        private const string ConnectionString = "server=localhost;user=ncodegenerate;database=ncodegenerate_test;port=3306;password=ncodegenerate; Charset=utf8;";

        [Theory]
        [InlineData(typeof(myModel))]
        [InlineData(typeof(myModel1))]
        public void GridFindsAnEditorForEveryEditorProperty(Type settings)
        {
            int editors = 0;
            // Properties are looked up on the type, not an instance; only those carrying an
            // EditorAttribute count, each must resolve to a UITypeEditor, and exactly three are
            // expected per model.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(settings))
            {
                if (property.Attributes[typeof(EditorAttribute)] == null) continue;
                Assert.NotNull(property.GetEditor(typeof(UITypeEditor)));
                editors++;
            }
            Assert.Equal(3, editors);
        }

        [Fact]
        public void TableEditorListsTheDatabasesTablesAndReturnsThePickedOne()
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                // IF NOT EXISTS lets the test rerun against the same database without failing on
                // tables left by an earlier run.
                new MySqlCommand("CREATE TABLE IF NOT EXISTS customers (id INT); CREATE TABLE IF NOT EXISTS orders (id INT);", conn).ExecuteNonQuery();
            }
            myModel model = new myModel();
            model.DataBase = new DatabaseSchema(ConnectionString);
            // ToString yields the database name parsed from the connection string.
            Assert.Equal("ncodegenerate_test", model.DataBase.ToString());

            PropertyDescriptor property = TypeDescriptor.GetProperties(model)["SourceTable"];
            UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            Grid grid = new Grid(model, "orders");
            // The grid serves as both the context, exposing the model as Instance, and the service
            // provider; the null starting value means the result can only come from the item
            // selected during the drop-down.
            TableSchema picked = (TableSchema)editor.EditValue(grid, grid, null);

            Assert.Contains("customers", grid.Listed);
            Assert.Contains("orders", grid.Listed);
            Assert.Equal("orders", picked.Name);
        }

        /// <summary>
        /// Stands for the property grid: drops the editor's list down and picks one item.
        /// </summary>
        private class Grid : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private object _instance;
            private string _pick;
            public List<string> Listed = new List<string>();

            /// <summary>
            /// instance is what the editor sees as the edited object; pick is the display text of
            /// the item to select.
            /// </summary>
            public Grid(object instance, string pick)
            {
                _instance = instance;
                _pick = pick;
            }

            public object Instance
            {
                get { return _instance; }
            }

            public IContainer Container
            {
                get { return null; }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get { return null; }
            }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            /// <summary>
            /// Runs synchronously instead of showing any UI: records every listed item's text and
            /// selects the one matching the pick, so the editor reads that selection as soon as
            /// this returns.
            /// </summary>
            public void DropDownControl(Control control)
            {
                ListBox list = (ListBox)control;
                foreach (object item in list.Items)
                {
                    Listed.Add(item.ToString());
                    if (item.ToString() == _pick) list.SelectedItem = item;
                }
            }

            /// <summary>
            /// Nothing to close, since DropDownControl has already returned.
            /// </summary>
            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                throw new NotSupportedException();
            }

            public bool OnComponentChanging()
            {
                return true;
            }

            public void OnComponentChanged()
            {
            }
        }
    }
}
