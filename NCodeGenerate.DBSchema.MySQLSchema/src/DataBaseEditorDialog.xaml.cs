/*
 * A WPF dialog that edits a MySQL connection string held in the ItemsSource dependency property.
 * If ItemsSource is already set when the window loads, the string is parsed by
 * DatabaseUtils.GetMySqlConnectInfo and its parts fill the text boxes. Otherwise only the port box
 * is prefilled. On OK, each box must be non-blank. The trimmed values are then formatted back into
 * ItemsSource and DialogResult is set to true, so a caller reads ItemsSource after a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NCodeGenerate.DBSchema.MySQLSchemaProvider
{
    /// <summary>
    /// DataBaseEditorDialog.xaml 的交互逻辑
    /// </summary>
    public partial class DataBaseEditorDialog : Window
    {
        public DataBaseEditorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Serves as both input (an existing string to prefill the boxes) and output (the string
        /// built on OK).
        /// </summary>
        public string ItemsSource
        {
            get { return (string)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ItemsSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(string), typeof(DataBaseEditorDialog), new UIPropertyMetadata(null));

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Placeholder order is server, user, database, port, password, matching the Format
            // arguments below. The key names are the ones GetMySqlConnectInfo recognises, so a
            // string built here loads back into the boxes.
            string connInfo = "server={0};user={1};database={2};port={3};password={4}; Charset=utf8;";

            // Checks run in this fixed order. The first blank field shows its message and returns
            // without setting DialogResult, so the dialog stays open.
            if (txtServer.Text.Trim().Equals(""))
            {
                MessageBox.Show("请输入服务器地址！");
                return;
            }
            if (txtUser.Text.Trim().Equals(""))
            {
                MessageBox.Show("请输入用户名！");
                return;
            }
            if (txtPassword.Text.Trim().Equals(""))
            {
                MessageBox.Show("请输入密码！");
                return;
            }
            if (txtPort.Text.Trim().Equals(""))
            {
                MessageBox.Show("请输入端口号！");
                return;
            }
            if (txtDatabase.Text.Trim().Equals(""))
            {
                MessageBox.Show("请输入数据库名称！");
                return;
            }

            // For example, server "localhost", user "root", database "test" and port "3306" give
            // "server=localhost;user=root;database=test;port=3306;password=...; Charset=utf8;".
            ItemsSource = string.Format(connInfo, txtServer.Text.Trim(), txtUser.Text.Trim(), txtDatabase.Text.Trim(), txtPort.Text.Trim(), txtPassword.Text.Trim());
            DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A null ItemsSource means there is no string to edit.
            if (ItemsSource != null)
            {
                DBConnectInfo info = DatabaseUtils.GetMySqlConnectInfo(ItemsSource);
                this.txtDatabase.Text = info.Database;
                this.txtPassword.Text = info.Password;
                this.txtPort.Text = info.Port;
                this.txtServer.Text = info.Server;
                this.txtUser.Text = info.User;
            }
            else
            {
                // Port 3306 is the usual MySQL port, used as the starting value for a new
                // connection.
                txtPort.Text = "3306";
            }
        }
    }
}
