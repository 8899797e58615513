/*
 * Main window of a SQL query tool: it collects connection details through a login dialog, lists
 * the server's databases and tables in a tree, runs the text typed into a rich text box and binds
 * the returned DataTable to a grid. Each run calls Connect, ExecQuery and Disconnect on one shared
 * SQLConnection, using credential fields that the login and reconnect dialogs fill and that tree
 * selection updates for the database name. Load reads the font and highlight colours from
 * settings.xml and three keyword lists from syntax.xml in the program folder, with built-in
 * defaults for anything missing. While the user types, TextChanged colours only the word before
 * the caret, and a settings change recolours the whole text. The tree reload only runs when the
 * tree already holds a node, so login and reconnect add a placeholder root before calling it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace SQLQueryAgent
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Connection details copied from the login dialog. They all start empty, so
        /// tsbDoQuery_Click rejects a run until a login succeeds. privDatabase is also rewritten by
        /// tree selection and double-click, so it names whichever database the user last picked.
        /// </summary>
        string privUsername = "", privPassword = "", privServer = "", privDatabase = "";
        bool privUseWindowsAuthentication = false;
        /// <summary>
        /// One connection object is reused for the form's whole life. Query handlers call Connect,
        /// ExecQuery and Disconnect on it in that order. GetDatabases and GetTables take the
        /// connection details as arguments, and its Serverinfo labels the tree's root node.
        /// </summary>
        SQLConnection privSQLConnection = new SQLConnection();
        /// <summary>
        /// Decides the tree layout and how node depth maps to a database: MySQL and MsSQL use
        /// server, database and table levels, while Access uses a root with tables directly under
        /// it.
        /// </summary>
        SQLConnection.DatabaseTypes privDatabaseType;
        /// <summary>
        /// Word lists for the three highlight classes. Each is searched with ArrayList.IndexOf,
        /// which matches whole strings exactly, so the lower-cased word must equal an entry
        /// character for character. frmMain_Load replaces all three with lists from syntax.xml or
        /// with defaults.
        /// </summary>
        ArrayList privHighlightSQLElements = new ArrayList(), privHighlightTSQLElements = new ArrayList(), privHighlightSQLVariables = new ArrayList();
        /// <summary>
        /// Highlight colours by class: index 0 for the SQL list, 1 for the T-SQL list and 2 for the
        /// third list. SyntaxHighlight, RehighlightSyntax and the settings dialog all read or write
        /// these same indexes.
        /// </summary>
        Color[] privHighlightColors = new Color[3];

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            frmLogin myLogin = new frmLogin();
            DialogResult myRes;
            XMLSave myXmlSave = new XMLSave();
            Hashtable htFont;
            Hashtable htSyntax;
            Font myFont;
            FontStyle myFontStyle;
            float myFontSize;

            // The handler is subscribed before any other step, so QueryError messages from the
            // connection appear in lblQuery_State for every later call.
            privSQLConnection.QueryError += new SQLConnection.QueryErrorEvent(privSQLConnection_QueryError);

            // The dialog is preset to Access and the field is set to match, so a cancelled login
            // still leaves a defined type for the tree code.
            myLogin.DatabaseType = SQLConnection.DatabaseTypes.Access;
            this.privDatabaseType = SQLConnection.DatabaseTypes.Access;

            myRes = myLogin.ShowDialog();

            // Only an OK result copies the dialog values. On cancel the fields and the tree stay
            // empty, so later F4 reloads return at once until a reconnect succeeds.
            if (myRes == DialogResult.OK)
            {
                this.privUseWindowsAuthentication = myLogin.UseTrustedConnection;
                this.privUsername = myLogin.Username;
                this.privPassword = myLogin.Password;
                this.privServer = myLogin.Server;
                this.privDatabase = myLogin.Database;
                this.privDatabaseType = (SQLConnection.DatabaseTypes)myLogin.DatabaseType;
                this.lblQuery_State.Text = "Bereit";
                // This placeholder root is needed because tsbReloadTreeView_Click does nothing
                // when the tree has no nodes. The reload then clears it and builds the real tree.
                tvDatabases.Nodes.Add(privSQLConnection.Serverinfo);
                this.tsbReloadTreeView_Click(sender, e);
                tvDatabases.Nodes[0].ImageKey = "Server";
                tvDatabases.Nodes[0].SelectedImageIndex = 2;
                tvDatabases.Nodes[0].Expand();
                this.tsslblActiveDb.Text = "Keine Datenbank ausgewählt";
            }
            else
            {
                this.lblQuery_State.Text = "Keine aktive Datenbankverbindung";
            }

            // Both reads use the same settings.xml in the program folder. A null result selects
            // the defaults below, independently for font and colours.
            htFont = myXmlSave.FontSettings(Application.StartupPath + @"\settings.xml");
            htSyntax = myXmlSave.SyntaxSettings(Application.StartupPath + @"\settings.xml");

            if (htFont != null)
            {
                // Only one style is applied. The stored value is compared in lower case, and
                // anything other than the four named styles gives Regular.
                switch (htFont["style"].ToString().ToLower())
                {
                    case "bold": myFontStyle = FontStyle.Bold; break;
                    case "italic": myFontStyle = FontStyle.Italic; break;
                    case "strikeout": myFontStyle = FontStyle.Strikeout; break;
                    case "underline": myFontStyle = FontStyle.Underline; break;
                    default: myFontStyle = FontStyle.Regular; break;
                }

                // A size that XMLSave.IsNumeric rejects falls back to 12 points. Otherwise the
                // stored text is parsed as a float.
                if (!XMLSave.IsNumeric(htFont["size"]))
                    myFontSize = 12f;
                else
                    myFontSize = float.Parse(htFont["size"].ToString());

                myFont = new Font(htFont["family"].ToString(), myFontSize, myFontStyle);
            }
            else
                myFont = new Font("Times New Roman", 12f, FontStyle.Regular);   // set defaults (times new roman, normal, 12pt)

            this.rtbQuery.Font = myFont;

            if (htSyntax != null)
            {
                // Each colour is stored as a packed ARGB integer, so Color.FromArgb(int) restores
                // alpha, red, green and blue from one number. The three keys fill the indexes in
                // the order SyntaxHighlight expects.
                this.privHighlightColors[0] = Color.FromArgb(int.Parse(htSyntax["color_sql"].ToString()));
                this.privHighlightColors[1] = Color.FromArgb(int.Parse(htSyntax["color_tsql"].ToString()));
                this.privHighlightColors[2] = Color.FromArgb(int.Parse(htSyntax["color_vars"].ToString()));
            }
            else
            {
                this.privHighlightColors[0] = Color.Blue;
                this.privHighlightColors[1] = Color.DarkRed;
                this.privHighlightColors[2] = Color.Magenta;
            }

            // Each class is read separately from syntax.xml. Any list returned as null is replaced
            // by the built-in list below without affecting the other two.
            privHighlightSQLElements = myXmlSave.GetHighlightElements(Application.StartupPath + @"\syntax.xml", XMLSave.HighlightElement.sql);
            privHighlightTSQLElements = myXmlSave.GetHighlightElements(Application.StartupPath + @"\syntax.xml", XMLSave.HighlightElement.tsql);
            privHighlightSQLVariables = myXmlSave.GetHighlightElements(Application.StartupPath + @"\syntax.xml", XMLSave.HighlightElement.vars);

            if (privHighlightSQLElements == null)
            {
                privHighlightSQLElements = new ArrayList();
                // Entries are compared with one lower-cased word that never contains a space,
                // because words are split at spaces. So only single lower-case words in these
                // lists can ever be coloured.
                privHighlightSQLElements.Add("select");  // standard sql keywords
                privHighlightSQLElements.Add("from");
                privHighlightSQLElements.Add("where");
                privHighlightSQLElements.Add("unique");
                privHighlightSQLElements.Add("constraint");
                privHighlightSQLElements.Add("clustered");
                privHighlightSQLElements.Add("nonclustered");
                privHighlightSQLElements.Add("primary");
                privHighlightSQLElements.Add("foreign");
                privHighlightSQLElements.Add("key");
                privHighlightSQLElements.Add("into");
                privHighlightSQLElements.Add("references");
                privHighlightSQLElements.Add("check");
                privHighlightSQLElements.Add("alter");
                privHighlightSQLElements.Add("with");
                privHighlightSQLElements.Add("drop");
                privHighlightSQLElements.Add("rule");
                privHighlightSQLElements.Add("index");
                privHighlightSQLElements.Add("trigger");
                privHighlightSQLElements.Add("schema");
                privHighlightSQLElements.Add("as");
                privHighlightSQLElements.Add("compute");
                privHighlightSQLElements.Add("for browse");
                privHighlightSQLElements.Add("holdlock");
                privHighlightSQLElements.Add("noholdlock");
                privHighlightSQLElements.Add("shared");
                privHighlightSQLElements.Add("asc");
                privHighlightSQLElements.Add("desc");
                privHighlightSQLElements.Add("inner");
                privHighlightSQLElements.Add("outer");
                privHighlightSQLElements.Add("left");
                privHighlightSQLElements.Add("right");
                privHighlightSQLElements.Add("join");
                privHighlightSQLElements.Add("group");
                privHighlightSQLElements.Add("by");
                privHighlightSQLElements.Add("having");
                privHighlightSQLElements.Add("in");
                privHighlightSQLElements.Add("order");
                privHighlightSQLElements.Add("insert");
                privHighlightSQLElements.Add("create");
                privHighlightSQLElements.Add("database");
                privHighlightSQLElements.Add("table");
                privHighlightSQLElements.Add("view");
                privHighlightSQLElements.Add("procedure");
                privHighlightSQLElements.Add("default");
                privHighlightSQLElements.Add("log");
                privHighlightSQLElements.Add("on");
                privHighlightSQLElements.Add("for");
                privHighlightSQLElements.Add("load");
                privHighlightSQLElements.Add("not");
                privHighlightSQLElements.Add("null");
                privHighlightSQLElements.Add("case");
                privHighlightSQLElements.Add("when");
                privHighlightSQLElements.Add("else");
                privHighlightSQLElements.Add("use");
                privHighlightSQLElements.Add("end");
                privHighlightSQLElements.Add("values");
                privHighlightSQLElements.Add("update");
                privHighlightSQLElements.Add("set");
                privHighlightSQLElements.Add("if");
                privHighlightSQLElements.Add("begin");
                privHighlightSQLElements.Add("while");
                privHighlightSQLElements.Add("break");
                privHighlightSQLElements.Add("continue");
                privHighlightSQLElements.Add("declare");
                privHighlightSQLElements.Add("recompile");
                privHighlightSQLElements.Add("option");
                privHighlightSQLElements.Add("identity");
                privHighlightSQLElements.Add("auto_increment");
                privHighlightSQLElements.Add("limit");
            }

            if (privHighlightTSQLElements == null)
            {
                privHighlightTSQLElements = new ArrayList();
                // Fallback T-SQL system procedure names. They are coloured with
                // privHighlightColors[1].
                privHighlightTSQLElements.Add("sp_helpconstraint");
                privHighlightTSQLElements.Add("sp_tables");
                privHighlightTSQLElements.Add("sp_addtype");
                privHighlightTSQLElements.Add("sp_droptype");
                privHighlightTSQLElements.Add("sp_bindefault");
            }

            if (privHighlightSQLVariables == null)
            {
                privHighlightSQLVariables = new ArrayList();
                // Fallback type and function names, coloured with privHighlightColors[2]. A word
                // that is also in the SQL list takes the SQL colour, because that list is checked
                // first.
                privHighlightSQLVariables.Add("bigint");
                privHighlightSQLVariables.Add("smalling");
                privHighlightSQLVariables.Add("int");
                privHighlightSQLVariables.Add("varchar");
                privHighlightSQLVariables.Add("char");
                privHighlightSQLVariables.Add("long");
                privHighlightSQLVariables.Add("tinyint");
                privHighlightSQLVariables.Add("bit");
                privHighlightSQLVariables.Add("numeric");
                privHighlightSQLVariables.Add("datetime");
                privHighlightSQLVariables.Add("smalldatetime");
                privHighlightSQLVariables.Add("text");
                privHighlightSQLVariables.Add("binary");
                privHighlightSQLVariables.Add("varbinary");
                privHighlightSQLVariables.Add("image");
                privHighlightSQLVariables.Add("date");
                privHighlightSQLVariables.Add("mediumint");
                privHighlightSQLVariables.Add("float");
                privHighlightSQLVariables.Add("double");
                privHighlightSQLVariables.Add("decimal");
                privHighlightSQLVariables.Add("time");
                privHighlightSQLVariables.Add("timestamp");
                privHighlightSQLVariables.Add("year");
                privHighlightSQLVariables.Add("tinyblob");
                privHighlightSQLVariables.Add("blob");
                privHighlightSQLVariables.Add("mediumblob");
                privHighlightSQLVariables.Add("longblob");
                privHighlightSQLVariables.Add("tinytext");
                privHighlightSQLVariables.Add("mediumtext");
                privHighlightSQLVariables.Add("longtext");
                privHighlightSQLVariables.Add("enum");
                privHighlightSQLVariables.Add("max");
                privHighlightSQLVariables.Add("min");
                privHighlightSQLVariables.Add("count");
                privHighlightSQLVariables.Add("getdate");
                privHighlightSQLVariables.Add("avg");
                privHighlightSQLVariables.Add("sum");
            }
        }

        /// <summary>
        /// Runs the editor text against the active database and shows the rows in the grid. The
        /// connection is opened for this run only and closed once ExecQuery returns.
        /// </summary>
        private void tsbDoQuery_Click(object sender, EventArgs e)
        {
            DataTable dtResult;

            // The run is rejected when server, username and password are all blank, or when no
            // database is active. With Windows authentication a server and a database are enough
            // to pass. Selecting the server node in a MySQL or MsSQL tree empties privDatabase, so
            // this message then appears.
            if ((privServer.Trim().Length <= 0 && privUsername.Trim().Length <= 0 && privPassword.Trim().Length <= 0) || privDatabase.Trim().Length <= 0)
            {
                MessageBox.Show("Es besteht keine gültige Verbindung zu einer Datenbank. Bitte wählen Sie zunächst eine Datenbank aus und prüfen Sie Username und Passwort!", "Abfrage ausführen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lblQuery_State.Text = "Bereit";
                return;
            }

            // && short-circuits, so an empty query never calls Connect. It ends in the else branch
            // with the connection message, just like a failed connection.
            if (rtbQuery.Text.Trim().Length > 0 && privSQLConnection.Connect(privServer, privDatabase, privDatabaseType, privUsername, privPassword, privUseWindowsAuthentication))
            {
                dtResult = privSQLConnection.ExecQuery(rtbQuery.Text);

                // A null result clears the grid and leaves the label untouched, so any message the
                // QueryError handler wrote stays visible.
                if (dtResult != null)
                {
                    dgvQueryResult.DataSource = dtResult;
                    lblQuery_State.Text = "Abfrage ausgeführt";
                }
                else
                    dgvQueryResult.DataSource = null;
                
                // Disconnect runs on both result paths, so the next action starts from a closed
                // connection.
                privSQLConnection.Disconnect();
            }
            else
            {
                // The event handler is called directly so that local failures and connection
                // events report through the same label.
                this.privSQLConnection_QueryError("Abfragefehler: Verbindung zur Datenbank mit den angegebenen (Zungangs-)Daten nicht möglich!");
            }
        }

        /// <summary>
        /// Shared output for error text. Messages from the QueryError event and the handlers' own
        /// connection failures both end up in lblQuery_State.
        /// </summary>
        private void privSQLConnection_QueryError(string Message)
        {
            lblQuery_State.Text = Message;
        }

        /// <summary>
        /// The Datei menu item with F2 reuses the toolbar's reconnect logic.
        /// </summary>
        private void tsmiReconnect_Click(object sender, EventArgs e)
        {
            this.tsbReconnect_Click(sender, e);
        }

        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Target of the F5 item in the invisible Hidden menu. The run logic lives only in
        /// tsbDoQuery_Click.
        /// </summary>
        private void execQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbDoQuery_Click(sender, e);
        }

        /// <summary>
        /// Target of the F3 item in the invisible Hidden menu. It forwards to the settings dialog
        /// handler.
        /// </summary>
        private void cmdSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbSettings_Click(sender, e);
        }

        /// <summary>
        /// Target of the F4 item in the invisible Hidden menu. It forwards to the tree reload.
        /// </summary>
        private void refreshTreeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbReloadTreeView_Click(sender, e);
        }

        /// <summary>
        /// The login dialog is prefilled with the current details, so the user edits rather than
        /// retypes them. On OK the editor, grid, status and tree are reset and rebuilt for the new
        /// connection. On cancel nothing changes.
        /// </summary>
        private void tsbReconnect_Click(object sender, EventArgs e)
        {
            frmLogin myLogin = new frmLogin();

            myLogin.Password = this.privPassword;
            myLogin.Username = this.privUsername;
            myLogin.Server = this.privServer;
            myLogin.DatabaseType = this.privDatabaseType;
            myLogin.Database = this.privDatabase;
            myLogin.UseTrustedConnection = this.privUseWindowsAuthentication;

            DialogResult myRes = myLogin.ShowDialog();

            if (myRes == DialogResult.OK)
            {
                this.privUseWindowsAuthentication = myLogin.UseTrustedConnection;
                this.privUsername = myLogin.Username;
                this.privPassword = myLogin.Password;
                this.privServer = myLogin.Server;
                this.privDatabase = myLogin.Database;
                this.privDatabaseType = (SQLConnection.DatabaseTypes)myLogin.DatabaseType;
                // Clearing the text raises TextChanged. SyntaxHighlight then sees caret 0: i is
                // -1, so the taken word has length 0 and the method returns without colouring.
                rtbQuery.Text = "";
                this.dgvQueryResult.DataSource = null;
                lblQuery_State.Text = "Bereit";
                // The tree is cleared and then given a placeholder root, because
                // tsbReloadTreeView_Click only rebuilds a tree that is not empty.
                tvDatabases.Nodes.Clear();
                this.tvDatabases.Nodes.Add(privSQLConnection.Serverinfo);
                this.tsbReloadTreeView_Click(sender, e);
                tvDatabases.Nodes[0].ImageKey = "Server";
                tvDatabases.Nodes[0].SelectedImageIndex = 2;
                tvDatabases.Nodes[0].Expand();
                this.tsslblActiveDb.Text = "Keine Datenbank ausgewählt";
            }
        }

        private void tsmReconnect_Click(object sender, EventArgs e)
        {
            this.tsbReconnect_Click(sender, e);
        }

        /// <summary>
        /// highlights keywords
        /// using additional arraylist</summary>
        /// <param name="myRichTextBox">the richtextbox that's colored</param>
        /// <param name="myColors">the color containing the sql syntax colors</param>
        private void SyntaxHighlight(RichTextBox myRichTextBox, Color[] myColors)
        {
            int i, j, SelStart;
            Color originalForeColor = new Color();
            Color ElementColor1 = new Color();
            Color ElementColor2 = new Color();
            Color ElementColor3 = new Color();
            string newText;

            // The caret marks the end of the word being typed. It is saved so it can be put back
            // after the selection has been moved for colouring.
            SelStart = myRichTextBox.SelectionStart;
            originalForeColor = myRichTextBox.ForeColor;

            // Newlines become spaces so that a line break also separates words. Replacing one
            // character with one keeps every index equal to the box's own text positions.
            newText = myRichTextBox.Text.Replace("\n", " ");

            // i is the last space before the caret, or -1 if there is none. For example, "select
            // from" with the caret at 11 gives i = 6, and the word taken below is "from" at
            // positions 7 to 10.
            i = newText.Substring(0, SelStart).LastIndexOf(" ");
            // j is the last opening bracket before the caret; a word right after it is not coloured.
            j = newText.Substring(0, SelStart).LastIndexOf("(");

            if (j > i)
            {
                return;
            }

            // When the text holds no space at all and no bracket before the caret, the whole text
            // is treated as the word. Otherwise the word is the span from i + 1 up to the caret.
            if (j < 0 && i < 0 && newText.Trim().Length > 0 && newText.IndexOf(" ") < 0)
            {
                Application.DoEvents();
            }
            else
            {
                // With i = -1 this span starts at 0 and runs to the caret. Right after a space the
                // length is 0, so typing a space never recolours anything.
                newText = newText.Substring(i + 1, SelStart - i - 1).Trim();
            }
            
            if (newText.Trim().Length <= 0)
                return;

            // The lists hold lower-case words, so the word is looked up in lower case.
            newText = newText.ToLower();
            // A word in no list is set back to the box's ForeColor. This removes colour from a
            // word that stops matching, for example "select" edited to "selects", where the
            // 7-character span is reset.
            if (privHighlightSQLElements.IndexOf(newText) < 0 && privHighlightTSQLElements.IndexOf(newText) < 0 && privHighlightSQLVariables.IndexOf(newText) < 0)
            {
                // Without a space before it the word starts at offset 0, otherwise at i + 1.
                if (i >= 0)
                {
                    myRichTextBox.SelectionStart = i + 1;
                    myRichTextBox.SelectionLength = newText.Length;
                    myRichTextBox.SelectionColor = originalForeColor;
                    myRichTextBox.SelectionLength = 0;
                }
                else
                {
                    myRichTextBox.SelectionStart = 0;
                    myRichTextBox.SelectionLength = newText.Length;
                    myRichTextBox.SelectionColor = originalForeColor;
                    myRichTextBox.SelectionLength = 0;
                }

                // The caret is restored and the insertion colour reset, so the next characters
                // typed start in the default colour rather than in the keyword colour.
                myRichTextBox.SelectionStart = SelStart;
                myRichTextBox.SelectionColor = originalForeColor;
            }
            else
            {
                // If fewer than three colours are passed, the built-in defaults are used; they are
                // the same ones frmMain_Load falls back to.
                if (myColors.Length >= 3)
                {
                    ElementColor1 = myColors[0];
                    ElementColor2 = myColors[1];
                    ElementColor3 = myColors[2];
                }
                else
                {
                    ElementColor1 = Color.Blue;
                    ElementColor2 = Color.DarkRed;
                    ElementColor3 = Color.Magenta;
                }

                // The lists are tested in the order SQL, T-SQL, third list, so a word that appears
                // in more than one list takes the earliest colour.
                if (i >= 0)
                {
                    if (privHighlightSQLElements.IndexOf(newText) >= 0)
                    {
                        myRichTextBox.SelectionStart = i + 1;
                        myRichTextBox.SelectionLength = newText.Length;
                        myRichTextBox.SelectionColor = ElementColor1;
                        myRichTextBox.SelectionLength = 0;
                    }
                    else
                    if (privHighlightTSQLElements.IndexOf(newText) >= 0)
                    {
                        myRichTextBox.SelectionStart = i + 1;
                        myRichTextBox.SelectionLength = newText.Length;
                        myRichTextBox.SelectionColor = ElementColor2;
                        myRichTextBox.SelectionLength = 0;
                    }
                    else
                    if (privHighlightSQLVariables.IndexOf(newText) >= 0)
                    {
                        myRichTextBox.SelectionStart = i + 1;
                        myRichTextBox.SelectionLength = newText.Length;
                        myRichTextBox.SelectionColor = ElementColor3;
                        myRichTextBox.SelectionLength = 0;
                    }
                    else
                    {
                        myRichTextBox.SelectionStart = i + 1;
                        myRichTextBox.SelectionLength = newText.Length;
                        myRichTextBox.SelectionColor = originalForeColor;
                        myRichTextBox.SelectionLength = 0;
                    }
                }
                else
                {
                    if (myRichTextBox.Text.Trim().Length > 0)
                    {
                        if (privHighlightSQLElements.IndexOf(newText) >= 0)
                        {
                            myRichTextBox.SelectionStart = 0;
                            myRichTextBox.SelectionLength = newText.Length;
                            myRichTextBox.SelectionColor = ElementColor1;
                            myRichTextBox.SelectionLength = 0;
                        }
                        else
                            if (privHighlightTSQLElements.IndexOf(newText) >= 0)
                            {
                                myRichTextBox.SelectionStart = 0;
                                myRichTextBox.SelectionLength = newText.Length;
                                myRichTextBox.SelectionColor = ElementColor2;
                                myRichTextBox.SelectionLength = 0;
                            }
                            else
                                if (privHighlightSQLVariables.IndexOf(newText) >= 0)
                                {
                                    myRichTextBox.SelectionStart = 0;
                                    myRichTextBox.SelectionLength = newText.Length;
                                    myRichTextBox.SelectionColor = ElementColor3;
                                    myRichTextBox.SelectionLength = 0;
                                }
                                else
                                {
                                    myRichTextBox.SelectionStart = 0;
                                    myRichTextBox.SelectionLength = newText.Length;
                                    myRichTextBox.SelectionColor = originalForeColor;
                                    myRichTextBox.SelectionLength = 0;
                                }
                    }
                }

                // As in the other branch, the caret goes back to the typing position and new input
                // gets the default colour.
                myRichTextBox.SelectionStart = SelStart;
                myRichTextBox.SelectionColor = originalForeColor;
            }
        }
        /// <summary>
        /// rehighlights all keywords</summary>
        /// <param name="myRtb">the richtextbox that's colored</param>
        private void RehighlightSyntax(RichTextBox myRtb)
        {
            // Every word is recoloured by placing the caret on each space in turn and letting
            // SyntaxHighlight colour the word that ends there.
            string newText = myRtb.Text.Replace("\n", " ");
            int i = 0, SelStart = myRtb.SelectionStart;
            bool end = false;

            if (newText.Length > 0)
            {
                while (!end)
                {
                    // Finds the next space at or after i, as an absolute index. Trace for "select
                    // a from b": the spaces at 6, 8 and 13 give passes that colour "select", "a"
                    // and "from". After the third pass i is 14, which ends the loop, and "b" is
                    // then coloured with the caret at 15.
                    i = newText.Substring(i, newText.Length - i).IndexOf(" ") + i;

                    // IndexOf gives -1 only when the text has no space at all. i then stays 0, and
                    // SyntaxHighlight with caret 0 treats the whole text as a single word.
                    if (i < 0)
                        i = 0;

                    myRtb.SelectionStart = i;
                    this.SyntaxHighlight(myRtb, privHighlightColors);
                    i++;

                    // The loop stops once i reaches the last space; the word after the final space
                    // is coloured below, with the caret at the end of the text.
                    if (i >= newText.LastIndexOf(" "))
                        end = true;
                }

                myRtb.SelectionStart = newText.Length;
                this.SyntaxHighlight(myRtb, privHighlightColors);

                // The caret goes back to where the user had it.
                myRtb.SelectionStart = SelStart;
            }
        }
        /// <summary>
        /// event when text in sql query field changed</summary>
        private void rtbQuery_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including changes made by code such as the reconnect
            // clearing the editor. It only colours the word before the caret; RehighlightSyntax
            // covers the whole text.
            this.SyntaxHighlight(rtbQuery, privHighlightColors);
        }

        private void tsbSettings_Click(object sender, EventArgs e)
        {
            // The dialog receives the current colours and font. Only OK applies them, and then the
            // full text is recoloured, because words already coloured still carry the old colours.
            frmSettings mySettings = new frmSettings();

            mySettings.FontColorSQL = privHighlightColors[0];
            mySettings.FontColorTSQL = privHighlightColors[1];
            mySettings.FontColorVars = privHighlightColors[2];
            mySettings.RtbFont = rtbQuery.Font;

            if (mySettings.ShowDialog() == DialogResult.OK)
            {
                rtbQuery.Font = mySettings.RtbFont;
                privHighlightColors[0] = mySettings.FontColorSQL;
                privHighlightColors[1] = mySettings.FontColorTSQL;
                privHighlightColors[2] = mySettings.FontColorVars;

                this.RehighlightSyntax(rtbQuery);
            }
        }

        private void aboutSQLQueryAgentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout myAbout = new frmAbout();
            myAbout.ShowDialog();
        }

        /// <summary>
        /// opens up project homepage with the default webbrowser</summary>
        private void homepageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://query-tool-homepage.example");
        }

        /// <summary>
        /// event if item in databases treeview was selected</summary>
        private void tvDatabases_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The active database is taken from the depth of the selected node. For MySQL and
            // MsSQL the levels are server (0), database (1) and table (2). A database or any of
            // its tables selects that database, while the server node clears it.
            if (privDatabaseType == SQLConnection.DatabaseTypes.MySQL || privDatabaseType == SQLConnection.DatabaseTypes.MsSQL)
            {
                if (e.Node.Level == 1)
                    privDatabase = e.Node.Text;
                else
                if (e.Node.Level == 2)
                    privDatabase = e.Node.Parent.Text;
                else
                    privDatabase = "";
            }
            else
            {
                // For Access the tree has only the root (0) and tables (1). Selecting either sets
                // privDatabase to the root node's text.
                if (privDatabaseType == SQLConnection.DatabaseTypes.Access)
                {
                    if (e.Node.Level == 1)
                        privDatabase = e.Node.Parent.Text;
                    else
                    if (e.Node.Level == 0)
                        privDatabase = e.Node.Text;
                    else
                        privDatabase = "";
                }
            }

            if(privDatabase != "")
                this.tsslblActiveDb.Text = "Aktive Datenbank: " + privDatabase;
            else
                this.tsslblActiveDb.Text = "Keine Datenbank ausgewählt";
        }

        /// <summary>
        /// event if item in databases treeview was double clicked</summary>
        private void tvDatabases_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // found records that a table node was hit. Double-clicks at any other level do
            // nothing.
            bool found = false;
            string sql = "";
            DataTable dtResult;

            // Only table nodes start a query: level 2 under MySQL and MsSQL, level 1 under Access.
            // The parent's text becomes the active database, and the query selects every row of
            // that table.
            if (privDatabaseType == SQLConnection.DatabaseTypes.MySQL || privDatabaseType == SQLConnection.DatabaseTypes.MsSQL)
            {
                if (e.Node.Level == 2)
                {
                    privDatabase = e.Node.Parent.Text;
                    sql = "SELECT * FROM " + e.Node.Text;
                    found = true;
                    this.tsslblActiveDb.Text = "Aktive Datenbank: " + privDatabase;
                }
            }
            else
            {
                if (privDatabaseType == SQLConnection.DatabaseTypes.Access)
                {
                    if (e.Node.Level == 1)
                    {
                        privDatabase = e.Node.Parent.Text;
                        sql = "SELECT * FROM " + e.Node.Text;
                        found = true;
                        this.tsslblActiveDb.Text = "Aktive Datenbank: " + privDatabase;
                    }
                }
            }

            if (found)
            {
                // Uses the same connect, execute and disconnect sequence as tsbDoQuery_Click, but
                // without the credential pre-check.
                if (privSQLConnection.Connect(privServer, privDatabase, privDatabaseType, privUsername, privPassword, privUseWindowsAuthentication))
                {
                    dtResult = privSQLConnection.ExecQuery(sql);

                    if (dtResult != null)
                    {
                        dgvQueryResult.DataSource = dtResult;
                        lblQuery_State.Text = "Abfrage ausgeführt";
                    }
                    else
                        dgvQueryResult.DataSource = null;

                    privSQLConnection.Disconnect();
                }
                else
                {
                    this.privSQLConnection_QueryError("Abfragefehler: Verbindung zur Datenbank mit den angegebenen (Zungangs-)Daten nicht möglich!");
                }
            }
        }

        /// <summary>
        /// event to reload treeview content with selected database</summary>
        private void tsbReloadTreeView_Click(object sender, EventArgs e)
        {
            ArrayList arrTables, arrDatabases;
            int i, j;

            // An empty tree means no login has filled it, so the reload is skipped. Login and
            // reconnect add a placeholder node before calling here for this reason.
            if (tvDatabases.Nodes.Count == 0)
                return;

            tvDatabases.Nodes.Clear();

            if (privDatabaseType == SQLConnection.DatabaseTypes.MySQL || privDatabaseType == SQLConnection.DatabaseTypes.MsSQL)
            {
                // For server types there is one GetDatabases call and then one GetTables call per
                // database, so each reload makes a separate table lookup for every database.
                arrDatabases = privSQLConnection.GetDatabases(this.privServer, privDatabaseType, privUsername, privPassword, privUseWindowsAuthentication);

                tvDatabases.Nodes.Add(privSQLConnection.Serverinfo);

                // A null database list leaves only the root node.
                if (arrDatabases != null)
                {
                    for (i = 0; i < arrDatabases.Count; i++)
                    {
                        arrTables = privSQLConnection.GetTables(this.privServer, arrDatabases[i].ToString(), privDatabaseType, privUsername, privPassword, privUseWindowsAuthentication);
                        // The database node is added before its tables, so index i is the same in
                        // arrDatabases and in the server node's child list.
                        this.tvDatabases.Nodes[0].Nodes.Add(arrDatabases[i].ToString());

                        if (arrTables != null)
                        {
                            for (j = 0; j < arrTables.Count; j++)
                            {
                                this.tvDatabases.Nodes[0].Nodes[i].Nodes.Add(arrTables[j].ToString());
                                this.tvDatabases.Nodes[0].Nodes[i].Nodes[j].ImageKey = "Table";
                                this.tvDatabases.Nodes[0].Nodes[i].Nodes[j].SelectedImageIndex = 1;
                            }
                        }

                        this.tvDatabases.Nodes[0].Nodes[i].ImageKey = "Database";
                        this.tvDatabases.Nodes[0].Nodes[i].SelectedImageIndex = 0;
                    }
                }
            }
            else
            {
                if (privDatabaseType == SQLConnection.DatabaseTypes.Access)
                {
                    // Access has no server level. Tables are read for privDatabase with an empty
                    // server and go straight under the root.
                    arrTables = privSQLConnection.GetTables("", privDatabase, privDatabaseType, privUsername, privPassword, privUseWindowsAuthentication);

                    tvDatabases.Nodes.Add(privSQLConnection.Serverinfo);
                    // Nodes without their own image fall back to these indexes, which point at the
                    // "Table" slot.
                    this.tvDatabases.ImageIndex = 1;
                    this.tvDatabases.SelectedImageIndex = 1;

                    if (arrTables != null)
                    {
                        for (j = 0; j < arrTables.Count; j++)
                        {
                            this.tvDatabases.Nodes[0].Nodes.Add(arrTables[j].ToString());
                            this.tvDatabases.Nodes[0].Nodes[j].ImageKey = "Table";
                            this.tvDatabases.Nodes[0].Nodes[j].SelectedImageIndex = 1;
                        }
                    }
                    else
                        MessageBox.Show("Beim Ermitteln der Tabellen der Access-Datenbank ist ein Fehler aufgetreten. Bitte erneut versuchen!", "Abfrage-Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // The root gets the "Server" image (slot 2) in both layouts. Slot 0 is "Database" and
            // slot 1 is "Table", matching the image list keys.
            this.tvDatabases.Nodes[0].ImageKey = "Server";
            this.tvDatabases.Nodes[0].SelectedImageIndex = 2;
            this.tvDatabases.Nodes[0].Expand();

            // Rebuilding collapses every node, so for server types the node of the active database
            // is expanded again. The first node whose text matches is the one expanded.
            if (privDatabaseType != SQLConnection.DatabaseTypes.Access)
            {
                for (i = 0; i < tvDatabases.Nodes[0].Nodes.Count; i++)
                {
                    if (tvDatabases.Nodes[0].Nodes[i].Text == privDatabase)
                    {
                        tvDatabases.Nodes[0].Nodes[i].Expand();
                        break;
                    }
                }
            }
        }
    }
}
