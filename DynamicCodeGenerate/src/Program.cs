using System;
using System.Windows.Forms;

namespace DynamicCodeGenerate
{
    static class Program
    {
        /// <summary>
        /// Shows the generator's settings in a property grid.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = new myModel();
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
