using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SQLQueryAgent;
using Xunit;

// The forms share one settings file beside the program and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLQueryAgent.Tests
{
    /// <summary>
    /// Reaches the forms' private handlers and fields the way the designer wires them, and answers
    /// the modal dialogs the program opens from a timer inside their own message loop.
    /// </summary>
    static class TestUtil
    {
        public static string MySqlServer = Environment.GetEnvironmentVariable("SQLQA_MYSQL_SERVER") ?? "127.0.0.1";
        public static string MySqlUser = Environment.GetEnvironmentVariable("SQLQA_MYSQL_USER") ?? "sqlqa";
        public static string MySqlPassword = Environment.GetEnvironmentVariable("SQLQA_MYSQL_PASSWORD") ?? "sqlqa";
        public const string MySqlDatabase = "sqlqa_test";

        public static string MdbFile
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "src", "SQLQueryAgent.csproj")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return Environment.GetEnvironmentVariable("SQLQA_MDB") ?? Path.GetFullPath(Path.Combine(dir, "..", "shared", "data", "nwind.mdb"));
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        /// <summary>
        /// Runs open, which shows a modal T, and acts on the dialog once it is up. An action that
        /// fails closes the dialog, and its exception is thrown after open returns.
        /// </summary>
        public static void WithDialog<T>(Action<T> act, Action open) where T : Form
        {
            Timer timer = new Timer();
            bool done = false;
            Exception error = null;

            timer.Interval = 50;
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (done || dialog == null || !dialog.Visible)
                    return;
                done = true;
                timer.Stop();
                try { act(dialog); }
                catch (Exception e) { error = e; dialog.DialogResult = DialogResult.Cancel; }
            };
            timer.Start();
            try { open(); }
            finally { timer.Dispose(); }

            if (error != null)
                throw new Exception("dialog action failed", error);
            Assert.True(done, typeof(T).Name + " was not shown");
        }

        /// <summary>
        /// Fills the login dialog and clicks Login, as a user would.
        /// </summary>
        public static Action<frmLogin> Login(int typeIndex, string server, string user, string password)
        {
            return delegate (frmLogin login)
            {
                Get<ComboBox>(login, "cbxDatabaseType").SelectedIndex = typeIndex;
                Get<TextBox>(login, "txtSQL_Server").Text = server;
                Get<TextBox>(login, "txtSQL_User").Text = user;
                Get<TextBox>(login, "txtSQL_Passwort").Text = password;
                Click(login, "cmdLogin_Click");
            };
        }

        public static Action<frmLogin> MySqlLogin { get { return Login(2, MySqlServer, MySqlUser, MySqlPassword); } }
        public static Action<frmLogin> AccessLogin { get { return Login(0, MdbFile, "", ""); } }
        public static Action<frmLogin> Cancel { get { return delegate (frmLogin login) { Click(login, "cmdCancel_Click"); }; } }

        /// <summary>
        /// Starts the main window as Program.Main does; its Load opens the login dialog.
        /// </summary>
        public static frmMain StartMain(Action<frmLogin> login)
        {
            frmMain main = new frmMain();
            WithDialog(login, main.Show);
            return main;
        }

        public static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            return nodes.Cast<TreeNode>().First(n => n.Text == text);
        }
    }
}
