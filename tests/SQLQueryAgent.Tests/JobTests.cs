/*
 * Drives frmMain through its login, tree, editor and menu handlers against the test databases and
 * checks the resulting tree nodes, grid contents, state label and status text. Each test starts
 * the main form with a login action from TestUtil, calls private handlers by name and reads
 * private controls through Get. A dialog opened by a handler is handled by the action passed first
 * to WithDialog.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SQLQueryAgent;
using Xunit;
using static SQLQueryAgent.Tests.TestUtil;

namespace SQLQueryAgent.Tests
{
    /// <summary>
    /// One test a job, through the forms as the program joins them.
    /// </summary>
    public class JobTests
    {
        static DataTable Grid(frmMain main)
        {
            // The as-cast yields null when the grid has no DataSource, which the tests expect
            // after a failed query.
            return Get<DataGridView>(main, "dgvQueryResult").DataSource as DataTable;
        }

        static string State(frmMain main)
        {
            return Get<Label>(main, "lblQuery_State").Text;
        }

        static string ActiveDb(frmMain main)
        {
            return Get<ToolStripStatusLabel>(main, "tsslblActiveDb").Text;
        }

        [Fact]
        public void MySqlLoginShowsDatabasesAndTablesAndReloadKeepsTheActiveDatabaseOpen()
        {
            using (frmMain main = StartMain(MySqlLogin))
            {
                TreeView tree = Get<TreeView>(main, "tvDatabases");
                // The root node is the server, with one child per database and the table nodes
                // under each database.
                Assert.Equal(MySqlServer, tree.Nodes[0].Text);
                TreeNode db = Node(tree.Nodes[0].Nodes, MySqlDatabase);
                Assert.Contains("kunden", db.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Bereit", State(main));
                Assert.Equal("Keine Datenbank ausgewählt", ActiveDb(main));

                // Selecting a database node is what sets the active database in the status bar.
                tree.SelectedNode = db;
                Assert.Equal("Aktive Datenbank: " + MySqlDatabase, ActiveDb(main));

                // After a reload the selected database is expanded again while the other databases
                // stay collapsed.
                Click(main, "refreshTreeViewToolStripMenuItem_Click");
                Assert.True(Node(tree.Nodes[0].Nodes, MySqlDatabase).IsExpanded);
                Assert.False(Node(tree.Nodes[0].Nodes, "mysql").IsExpanded);
            }
        }

        [Fact]
        public void TypedQueryFillsTheGridAndErrorsGoToTheStateLabel()
        {
            using (frmMain main = StartMain(MySqlLogin))
            {
                RichTextBox editor = Get<RichTextBox>(main, "rtbQuery");
                Get<TreeView>(main, "tvDatabases").SelectedNode = Node(Get<TreeView>(main, "tvDatabases").Nodes[0].Nodes, MySqlDatabase);

                // A successful query fills the grid, here with two rows ordered by id.
                editor.Text = "select name from kunden order by id";
                Click(main, "execQueryToolStripMenuItem_Click");
                Assert.Equal("Abfrage ausgeführt", State(main));
                Assert.Equal(new[] { "Alfreds", "Blauer See" }, Grid(main).Rows.Cast<DataRow>().Select(r => (string)r["name"]));

                // A failing query puts the provider's message in the state label and leaves the
                // grid without a DataSource.
                editor.Text = "select nosuchcolumn from kunden";
                Click(main, "tsbDoQuery_Click");
                Assert.Contains("nosuchcolumn", State(main));
                Assert.Null(Grid(main));

                editor.Text = "   ";
                Click(main, "tsbDoQuery_Click");
                // Only the prefix is checked, so the rest of this message may vary.
                Assert.StartsWith("Abfragefehler: Verbindung zur Datenbank", State(main));
            }
        }

        [Fact]
        public void AccessLoginListsTheTablesAndDoubleClickOpensOne()
        {
            using (frmMain main = StartMain(AccessLogin))
            {
                TreeView tree = Get<TreeView>(main, "tvDatabases");
                // For Access the root node shows the database file path, and its children are the
                // tables directly, with no database level.
                Assert.Equal(MdbFile, tree.Nodes[0].Text);
                TreeNode customers = Node(tree.Nodes[0].Nodes, "Customers");

                // The handler is called directly with a double-click on the table node, which runs
                // the query and makes the file the active database.
                Call(main, "tvDatabases_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(customers, MouseButtons.Left, 2, 0, 0));
                Assert.Equal("Abfrage ausgeführt", State(main));
                Assert.Equal("Aktive Datenbank: " + MdbFile, ActiveDb(main));
                Assert.Equal(91, Grid(main).Rows.Count);
                Assert.Equal("ALFKI", Grid(main).Rows[0][0]);
            }
        }

        [Fact]
        public void DoubleClickOnAServerTableRunsSelectStar()
        {
            using (frmMain main = StartMain(MySqlLogin))
            {
                TreeView tree = Get<TreeView>(main, "tvDatabases");
                TreeNode kunden = Node(Node(tree.Nodes[0].Nodes, MySqlDatabase).Nodes, "kunden");

                Call(main, "tvDatabases_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(kunden, MouseButtons.Left, 2, 0, 0));
                // A double-click on a server table returns all of its columns, id and name, in
                // table order.
                Assert.Equal(new[] { "id", "name" }, Grid(main).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(2, Grid(main).Rows.Count);
            }
        }

        [Fact]
        public void NewConnectionIsPrefilledAndClearsEditorGridAndTree()
        {
            using (frmMain main = StartMain(MySqlLogin))
            {
                Get<RichTextBox>(main, "rtbQuery").Text = "select 1";
                string prefilled = null;

                WithDialog<frmLogin>(login =>
                {
                    // The login dialog opened by the reconnect handler is read for its prefilled
                    // server and user, then filled with the Access login.
                    prefilled = Get<TextBox>(login, "txtSQL_Server").Text + "|" + Get<TextBox>(login, "txtSQL_User").Text;
                    AccessLogin(login);
                }, () => Click(main, "tsmiReconnect_Click"));

                Assert.Equal(MySqlServer + "|" + MySqlUser, prefilled);
                // After reconnecting, editor and grid are empty and the tree shows the new Access
                // root.
                Assert.Equal("", Get<RichTextBox>(main, "rtbQuery").Text);
                Assert.Null(Grid(main));
                Assert.Equal(MdbFile, Get<TreeView>(main, "tvDatabases").Nodes[0].Text);
            }
        }

        [Fact]
        public void CancelledLoginLeavesNoConnection()
        {
            using (frmMain main = StartMain(Cancel))
            {
                // With the login cancelled, no tree is built and the state label reports that
                // there is no connection.
                Assert.Equal("Keine aktive Datenbankverbindung", State(main));
                Assert.Empty(Get<TreeView>(main, "tvDatabases").Nodes);
            }
        }

        [Fact]
        public void AboutDialogShowsTheVersionAndItsButtonClosesIt()
        {
            using (frmMain main = StartMain(Cancel))
            {
                string text = null;
                WithDialog<frmAbout>(about =>
                {
                    text = Get<Label>(about, "lblVersion").Text;
                    Get<Button>(about, "cmdOK").PerformClick();
                }, () => Click(main, "aboutSQLQueryAgentToolStripMenuItem_Click"));
                // The label must match the version of the assembly that holds frmMain.
                Assert.Equal("Version " + typeof(frmMain).Assembly.GetName().Version, text);
            }
        }

        [Fact]
        public void QuitEndsTheMessageLoop()
        {
            frmMain main = new frmMain();
            WithDialog<frmLogin>(Cancel, () =>
            {
                // Application.Run blocks, so the quit click has to come from a timer tick inside
                // the running message loop; stopping the timer first makes it fire only once.
                Timer quit = new Timer();
                quit.Interval = 200;
                quit.Tick += delegate { quit.Stop(); Click(main, "beendenToolStripMenuItem_Click"); };
                quit.Start();
                Application.Run(main);
            });
            // IsDisposed shows that the menu handler closed the form, which also ends
            // Application.Run.
            Assert.True(main.IsDisposed);
        }
    }
}
