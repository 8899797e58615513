namespace SQLQueryAgent
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.spcMain = new System.Windows.Forms.SplitContainer();
            this.spcQuery = new System.Windows.Forms.SplitContainer();
            this.tvDatabases = new System.Windows.Forms.TreeView();
            this.ilstDatabase = new System.Windows.Forms.ImageList(this.components);
            this.rtbQuery = new System.Windows.Forms.RichTextBox();
            this.tstripMain = new System.Windows.Forms.ToolStrip();
            this.tsbDoQuery = new System.Windows.Forms.ToolStripButton();
            this.tsbReconnect = new System.Windows.Forms.ToolStripButton();
            this.tsbSettings = new System.Windows.Forms.ToolStripButton();
            this.tsbReloadTreeView = new System.Windows.Forms.ToolStripButton();
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHomepage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutSQLQA = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExecQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCmdSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshTreeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpOutputQuery = new System.Windows.Forms.TableLayoutPanel();
            this.lblQuery_State = new System.Windows.Forms.Label();
            this.dgvQueryResult = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslblActiveDb = new System.Windows.Forms.ToolStripStatusLabel();
            this.spcMain.Panel1.SuspendLayout();
            this.spcMain.Panel2.SuspendLayout();
            this.spcMain.SuspendLayout();
            this.spcQuery.Panel1.SuspendLayout();
            this.spcQuery.Panel2.SuspendLayout();
            this.spcQuery.SuspendLayout();
            this.tstripMain.SuspendLayout();
            this.msMain.SuspendLayout();
            this.tlpOutputQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryResult)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcMain
            // 
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.Location = new System.Drawing.Point(0, 0);
            this.spcMain.Name = "spcMain";
            this.spcMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcMain.Panel1
            // 
            this.spcMain.Panel1.Controls.Add(this.spcQuery);
            this.spcMain.Panel1.Controls.Add(this.tstripMain);
            this.spcMain.Panel1.Controls.Add(this.msMain);
            // 
            // spcMain.Panel2
            // 
            this.spcMain.Panel2.Controls.Add(this.tlpOutputQuery);
            this.spcMain.Size = new System.Drawing.Size(690, 504);
            this.spcMain.SplitterDistance = 360;
            this.spcMain.TabIndex = 0;
            // 
            // spcQuery
            // 
            this.spcQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcQuery.Location = new System.Drawing.Point(0, 49);
            this.spcQuery.Name = "spcQuery";
            // 
            // spcQuery.Panel1
            // 
            this.spcQuery.Panel1.Controls.Add(this.tvDatabases);
            // 
            // spcQuery.Panel2
            // 
            this.spcQuery.Panel2.Controls.Add(this.rtbQuery);
            this.spcQuery.Size = new System.Drawing.Size(690, 311);
            this.spcQuery.SplitterDistance = 128;
            this.spcQuery.TabIndex = 2;
            // 
            // tvDatabases
            // 
            this.tvDatabases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDatabases.HideSelection = false;
            this.tvDatabases.ImageIndex = 1;
            this.tvDatabases.ImageList = this.ilstDatabase;
            this.tvDatabases.ItemHeight = 18;
            this.tvDatabases.Location = new System.Drawing.Point(0, 0);
            this.tvDatabases.Name = "tvDatabases";
            this.tvDatabases.SelectedImageIndex = 1;
            this.tvDatabases.ShowLines = false;
            this.tvDatabases.Size = new System.Drawing.Size(128, 311);
            this.tvDatabases.TabIndex = 0;
            this.tvDatabases.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDatabases_NodeMouseDoubleClick);
            this.tvDatabases.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDatabases_AfterSelect);
            // 
            // ilstDatabase
            // 
            this.ilstDatabase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstDatabase.ImageStream")));
            this.ilstDatabase.TransparentColor = System.Drawing.Color.Transparent;
            this.ilstDatabase.Images.SetKeyName(0, "Database");
            this.ilstDatabase.Images.SetKeyName(1, "Table");
            this.ilstDatabase.Images.SetKeyName(2, "Server");
            // 
            // rtbQuery
            // 
            this.rtbQuery.AcceptsTab = true;
            this.rtbQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbQuery.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbQuery.Location = new System.Drawing.Point(0, 0);
            this.rtbQuery.Name = "rtbQuery";
            this.rtbQuery.Size = new System.Drawing.Size(558, 311);
            this.rtbQuery.TabIndex = 3;
            this.rtbQuery.Text = "";
            this.rtbQuery.TextChanged += new System.EventHandler(this.rtbQuery_TextChanged);
            // 
            // tstripMain
            // 
            this.tstripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDoQuery,
            this.tsbReconnect,
            this.tsbSettings,
            this.tsbReloadTreeView});
            this.tstripMain.Location = new System.Drawing.Point(0, 24);
            this.tstripMain.Name = "tstripMain";
            this.tstripMain.Size = new System.Drawing.Size(690, 25);
            this.tstripMain.TabIndex = 1;
            this.tstripMain.Text = "toolStrip1";
            // 
            // tsbDoQuery
            // 
            this.tsbDoQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDoQuery.Image = ((System.Drawing.Image)(resources.GetObject("tsbDoQuery.Image")));
            this.tsbDoQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDoQuery.Name = "tsbDoQuery";
            this.tsbDoQuery.Size = new System.Drawing.Size(23, 22);
            this.tsbDoQuery.Text = "Abfrage ausführen";
            this.tsbDoQuery.ToolTipText = "Abfrage ausführen (F5)";
            this.tsbDoQuery.Click += new System.EventHandler(this.tsbDoQuery_Click);
            // 
            // tsbReconnect
            // 
            this.tsbReconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbReconnect.Image = ((System.Drawing.Image)(resources.GetObject("tsbReconnect.Image")));
            this.tsbReconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReconnect.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.tsbReconnect.Name = "tsbReconnect";
            this.tsbReconnect.Size = new System.Drawing.Size(23, 22);
            this.tsbReconnect.Text = "Neue Verbindung";
            this.tsbReconnect.ToolTipText = "Neue Verbindung (F2)";
            this.tsbReconnect.Click += new System.EventHandler(this.tsbReconnect_Click);
            // 
            // tsbSettings
            // 
            this.tsbSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsbSettings.Image")));
            this.tsbSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSettings.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbSettings.Name = "tsbSettings";
            this.tsbSettings.Size = new System.Drawing.Size(23, 22);
            this.tsbSettings.Text = "Einstellungen";
            this.tsbSettings.ToolTipText = "Einstellungen (F3)";
            this.tsbSettings.Click += new System.EventHandler(this.tsbSettings_Click);
            // 
            // tsbReloadTreeView
            // 
            this.tsbReloadTreeView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbReloadTreeView.Image = ((System.Drawing.Image)(resources.GetObject("tsbReloadTreeView.Image")));
            this.tsbReloadTreeView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReloadTreeView.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.tsbReloadTreeView.Name = "tsbReloadTreeView";
            this.tsbReloadTreeView.Size = new System.Drawing.Size(23, 22);
            this.tsbReloadTreeView.Text = "Tabellen-Liste neu laden";
            this.tsbReloadTreeView.ToolTipText = "Tabellen-Liste neu laden (F4)";
            this.tsbReloadTreeView.Click += new System.EventHandler(this.tsbReloadTreeView_Click);
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.toolStripMenuItem1,
            this.hiddenToolStripMenuItem});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(690, 24);
            this.msMain.TabIndex = 0;
            this.msMain.Text = "menuStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReconnect,
            this.tsmiQuit});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.dateiToolStripMenuItem.Text = "Datei";
            // 
            // tsmiReconnect
            // 
            this.tsmiReconnect.Name = "tsmiReconnect";
            this.tsmiReconnect.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.tsmiReconnect.Size = new System.Drawing.Size(220, 22);
            this.tsmiReconnect.Text = "Verbindung herstellen...";
            this.tsmiReconnect.Click += new System.EventHandler(this.tsmiReconnect_Click);
            // 
            // tsmiQuit
            // 
            this.tsmiQuit.Name = "tsmiQuit";
            this.tsmiQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.tsmiQuit.Size = new System.Drawing.Size(220, 22);
            this.tsmiQuit.Text = "Beenden";
            this.tsmiQuit.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHomepage,
            this.tsmiAboutSQLQA});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // tsmiHomepage
            // 
            this.tsmiHomepage.Name = "tsmiHomepage";
            this.tsmiHomepage.Size = new System.Drawing.Size(207, 22);
            this.tsmiHomepage.Text = "Homepage";
            this.tsmiHomepage.Click += new System.EventHandler(this.homepageToolStripMenuItem_Click);
            // 
            // tsmiAboutSQLQA
            // 
            this.tsmiAboutSQLQA.Name = "tsmiAboutSQLQA";
            this.tsmiAboutSQLQA.Size = new System.Drawing.Size(207, 22);
            this.tsmiAboutSQLQA.Text = "Über SQL Query Agent...";
            this.tsmiAboutSQLQA.Click += new System.EventHandler(this.aboutSQLQueryAgentToolStripMenuItem_Click);
            // 
            // hiddenToolStripMenuItem
            // 
            this.hiddenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExecQuery,
            this.tsmiCmdSettings,
            this.refreshTreeViewToolStripMenuItem});
            this.hiddenToolStripMenuItem.Name = "hiddenToolStripMenuItem";
            this.hiddenToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.hiddenToolStripMenuItem.Text = "Hidden";
            this.hiddenToolStripMenuItem.Visible = false;
            // 
            // tsmiExecQuery
            // 
            this.tsmiExecQuery.Name = "tsmiExecQuery";
            this.tsmiExecQuery.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.tsmiExecQuery.Size = new System.Drawing.Size(186, 22);
            this.tsmiExecQuery.Text = "ExecQuery";
            this.tsmiExecQuery.Click += new System.EventHandler(this.execQueryToolStripMenuItem_Click);
            // 
            // tsmiCmdSettings
            // 
            this.tsmiCmdSettings.Name = "tsmiCmdSettings";
            this.tsmiCmdSettings.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.tsmiCmdSettings.Size = new System.Drawing.Size(186, 22);
            this.tsmiCmdSettings.Text = "CmdSettings";
            this.tsmiCmdSettings.Click += new System.EventHandler(this.cmdSettingsToolStripMenuItem_Click);
            // 
            // refreshTreeViewToolStripMenuItem
            // 
            this.refreshTreeViewToolStripMenuItem.Name = "refreshTreeViewToolStripMenuItem";
            this.refreshTreeViewToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.refreshTreeViewToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.refreshTreeViewToolStripMenuItem.Text = "RefreshTreeView";
            this.refreshTreeViewToolStripMenuItem.Click += new System.EventHandler(this.refreshTreeViewToolStripMenuItem_Click);
            // 
            // tlpOutputQuery
            // 
            this.tlpOutputQuery.ColumnCount = 1;
            this.tlpOutputQuery.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOutputQuery.Controls.Add(this.lblQuery_State, 0, 0);
            this.tlpOutputQuery.Controls.Add(this.dgvQueryResult, 0, 1);
            this.tlpOutputQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOutputQuery.Location = new System.Drawing.Point(0, 0);
            this.tlpOutputQuery.Name = "tlpOutputQuery";
            this.tlpOutputQuery.RowCount = 2;
            this.tlpOutputQuery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpOutputQuery.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOutputQuery.Size = new System.Drawing.Size(690, 140);
            this.tlpOutputQuery.TabIndex = 0;
            // 
            // lblQuery_State
            // 
            this.lblQuery_State.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblQuery_State.AutoSize = true;
            this.lblQuery_State.Location = new System.Drawing.Point(3, 3);
            this.lblQuery_State.Name = "lblQuery_State";
            this.lblQuery_State.Size = new System.Drawing.Size(34, 13);
            this.lblQuery_State.TabIndex = 0;
            this.lblQuery_State.Text = "Bereit";
            // 
            // dgvQueryResult
            // 
            this.dgvQueryResult.AllowUserToAddRows = false;
            this.dgvQueryResult.AllowUserToDeleteRows = false;
            this.dgvQueryResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvQueryResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvQueryResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvQueryResult.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvQueryResult.Location = new System.Drawing.Point(3, 23);
            this.dgvQueryResult.Name = "dgvQueryResult";
            this.dgvQueryResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvQueryResult.Size = new System.Drawing.Size(684, 114);
            this.dgvQueryResult.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslblActiveDb});
            this.statusStrip1.Location = new System.Drawing.Point(0, 482);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(690, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslblActiveDb
            // 
            this.tsslblActiveDb.Name = "tsslblActiveDb";
            this.tsslblActiveDb.Size = new System.Drawing.Size(146, 17);
            this.tsslblActiveDb.Text = "Keine Datenbank ausgewählt";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 504);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.spcMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Query Agent";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.spcMain.Panel1.ResumeLayout(false);
            this.spcMain.Panel1.PerformLayout();
            this.spcMain.Panel2.ResumeLayout(false);
            this.spcMain.ResumeLayout(false);
            this.spcQuery.Panel1.ResumeLayout(false);
            this.spcQuery.Panel2.ResumeLayout(false);
            this.spcQuery.ResumeLayout(false);
            this.tstripMain.ResumeLayout(false);
            this.tstripMain.PerformLayout();
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.tlpOutputQuery.ResumeLayout(false);
            this.tlpOutputQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryResult)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer spcMain;
        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStrip tstripMain;
        private System.Windows.Forms.TableLayoutPanel tlpOutputQuery;
        private System.Windows.Forms.Label lblQuery_State;
        private System.Windows.Forms.DataGridView dgvQueryResult;
        private System.Windows.Forms.ToolStripButton tsbDoQuery;
        private System.Windows.Forms.ToolStripMenuItem hiddenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiExecQuery;
        private System.Windows.Forms.ToolStripButton tsbReconnect;
        private System.Windows.Forms.ToolStripMenuItem tsmiReconnect;
        private System.Windows.Forms.ToolStripMenuItem tsmiQuit;
        private System.Windows.Forms.ToolStripButton tsbSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiCmdSettings;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiAboutSQLQA;
        private System.Windows.Forms.ToolStripMenuItem tsmiHomepage;
        private System.Windows.Forms.SplitContainer spcQuery;
        private System.Windows.Forms.RichTextBox rtbQuery;
        private System.Windows.Forms.ImageList ilstDatabase;
        private System.Windows.Forms.TreeView tvDatabases;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslblActiveDb;
        private System.Windows.Forms.ToolStripButton tsbReloadTreeView;
        private System.Windows.Forms.ToolStripMenuItem refreshTreeViewToolStripMenuItem;
    }
}
