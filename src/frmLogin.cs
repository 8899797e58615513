/*
 * Login dialog that collects a database type, a server address or Access file path, and
 * credentials. It checks them by calling TryConnectDB on its own SQLConnection before closing. The
 * caller may preset Username, Password, Server, DatabaseType and UseTrustedConnection before
 * showing it, and Load copies these into the controls. When TryConnectDB succeeds, the entered
 * values are stored back and the dialog closes with DialogResult.OK; when it fails, the dialog
 * stays open. Cancel or Escape closes it with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SQLQueryAgent
{
    public class frmLogin : Form
    {
        #region " Member "

        private IContainer components = null;
        /// <summary>
        /// Used only to test the entered data; the constructor routes its ConnectionError event to
        /// a message box.
        /// </summary>
        private SQLConnection privSQL_Connection = new SQLConnection();
        /// <summary>
        /// These fields hold the preset values before the dialog opens and the accepted values
        /// after a successful login.
        /// </summary>
        private string privUsername;
        private string privPassword;
        private string privServer;
        /// <summary>
        /// Keeps the enum's default value when the caller presets no DatabaseType.
        /// </summary>
        SQLConnection.DatabaseTypes privDatabaseType;
        private string privDatabase;
        private bool privUseTrustedConnection;

        private GroupBox gbxDbData;
        private Label lblSQLServer_File;
        private GroupBox gbxAuthData;
        private Label label3;
        private Label label4;
        private IconTextBox txtSQL_Passwort;
        private IconTextBox txtSQL_User;
        private Button cmdLogin;
        private Button cmdCancel;
        private Label label5;
        private ComboBox cbxDatabaseType;
        private IconTextBox txtSQL_Server;
        private ImageList ilstIconsConnection;
        private CheckBox cbxTrustedConnection;

        #endregion

        #region " Konstruktor / Destruktor "

        public frmLogin()
        {
            InitializeComponent();
            privSQL_Connection.ConnectionError += privSQL_Connection_ConnectionError;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialisiert die Steuerelemente mit den Verbindungsdaten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLogin_Load(object sender, System.EventArgs e)
        {
            this.AcceptButton = cmdLogin;

            txtSQL_Server.TextBoxIcon = ilstIconsConnection.Images["Server"];
            txtSQL_Passwort.TextBoxIcon = ilstIconsConnection.Images["Key"];
            txtSQL_User.TextBoxIcon = ilstIconsConnection.Images["User"];

            // The item order defines the index mapping used here and in cmdLogin_Click: 0 is
            // Access, 1 is MsSQL, 2 is MySQL. Changing the order means updating both places.
            cbxDatabaseType.Items.Add("Access-Datenbankdatei");
            cbxDatabaseType.Items.Add("Microsoft SQL-Server");
            cbxDatabaseType.Items.Add("MySQL-Server");

            // Changing SelectedIndex raises SelectedIndexChanged, which clears all three text
            // boxes and can uncheck Windows authentication. For that reason the preset texts and
            // the checkbox state are assigned only afterwards.
            cbxDatabaseType.SelectedIndex = 0;

            if (this.privDatabaseType == SQLConnection.DatabaseTypes.Access)
                this.cbxDatabaseType.SelectedIndex = 0;
            else if (this.privDatabaseType == SQLConnection.DatabaseTypes.MsSQL)
                this.cbxDatabaseType.SelectedIndex = 1;
            else if (this.privDatabaseType == SQLConnection.DatabaseTypes.MySQL)
                this.cbxDatabaseType.SelectedIndex = 2;
            else
                this.cbxDatabaseType.SelectedIndex = 0;

            // Must stay after the SelectedIndex assignments, or the handler would wipe these
            // values.
            this.txtSQL_Passwort.Text = this.Password;
            this.txtSQL_Server.Text = this.Server;
            this.txtSQL_User.Text = this.Username;
            this.cbxTrustedConnection.Checked = this.privUseTrustedConnection;
        }

        #endregion

        #region " Designer "

        /// <summary>
        /// Load looks up the image keys set here by name. The Windows authentication box starts
        /// hidden, and KeyPreview lets the form receive Escape before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.gbxDbData = new System.Windows.Forms.GroupBox();
            this.txtSQL_Server = new IconTextBox();
            this.cbxDatabaseType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblSQLServer_File = new System.Windows.Forms.Label();
            this.gbxAuthData = new System.Windows.Forms.GroupBox();
            this.cbxTrustedConnection = new System.Windows.Forms.CheckBox();
            this.txtSQL_Passwort = new IconTextBox();
            this.txtSQL_User = new IconTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ilstIconsConnection = new System.Windows.Forms.ImageList(this.components);
            this.cmdLogin = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.gbxDbData.SuspendLayout();
            this.gbxAuthData.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxDbData
            // 
            this.gbxDbData.Controls.Add(this.txtSQL_Server);
            this.gbxDbData.Controls.Add(this.cbxDatabaseType);
            this.gbxDbData.Controls.Add(this.label5);
            this.gbxDbData.Controls.Add(this.lblSQLServer_File);
            this.gbxDbData.Location = new System.Drawing.Point(12, 12);
            this.gbxDbData.Name = "gbxDbData";
            this.gbxDbData.Size = new System.Drawing.Size(331, 91);
            this.gbxDbData.TabIndex = 0;
            this.gbxDbData.TabStop = false;
            this.gbxDbData.Text = "Angaben zur Datenbank";
            // 
            // txtSQL_Server
            // 
            this.txtSQL_Server.Location = new System.Drawing.Point(143, 55);
            this.txtSQL_Server.Name = "txtSQL_Server";
            this.txtSQL_Server.Size = new System.Drawing.Size(182, 20);
            this.txtSQL_Server.TabIndex = 5;
            this.txtSQL_Server.TextBoxIcon = null;
            this.txtSQL_Server.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtSQL_Server_MouseClick);
            // 
            // cbxDatabaseType
            // 
            this.cbxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDatabaseType.FormattingEnabled = true;
            this.cbxDatabaseType.Location = new System.Drawing.Point(143, 28);
            this.cbxDatabaseType.Name = "cbxDatabaseType";
            this.cbxDatabaseType.Size = new System.Drawing.Size(182, 21);
            this.cbxDatabaseType.TabIndex = 0;
            this.cbxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cbxDatabaseType_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Datenbanktyp:";
            // 
            // lblSQLServer_File
            // 
            this.lblSQLServer_File.AutoSize = true;
            this.lblSQLServer_File.Location = new System.Drawing.Point(6, 58);
            this.lblSQLServer_File.Name = "lblSQLServer_File";
            this.lblSQLServer_File.Size = new System.Drawing.Size(131, 13);
            this.lblSQLServer_File.TabIndex = 0;
            this.lblSQLServer_File.Text = "Adresse des SQL-Servers:";
            // 
            // gbxAuthData
            // 
            this.gbxAuthData.Controls.Add(this.cbxTrustedConnection);
            this.gbxAuthData.Controls.Add(this.txtSQL_Passwort);
            this.gbxAuthData.Controls.Add(this.txtSQL_User);
            this.gbxAuthData.Controls.Add(this.label4);
            this.gbxAuthData.Controls.Add(this.label3);
            this.gbxAuthData.Location = new System.Drawing.Point(12, 109);
            this.gbxAuthData.Name = "gbxAuthData";
            this.gbxAuthData.Size = new System.Drawing.Size(331, 107);
            this.gbxAuthData.TabIndex = 1;
            this.gbxAuthData.TabStop = false;
            this.gbxAuthData.Text = "Authentifizierung";
            // 
            // cbxTrustedConnection
            // 
            this.cbxTrustedConnection.AutoSize = true;
            this.cbxTrustedConnection.Location = new System.Drawing.Point(143, 80);
            this.cbxTrustedConnection.Name = "cbxTrustedConnection";
            this.cbxTrustedConnection.Size = new System.Drawing.Size(151, 17);
            this.cbxTrustedConnection.TabIndex = 4;
            this.cbxTrustedConnection.Text = "Windows-Authentifizierung";
            this.cbxTrustedConnection.UseVisualStyleBackColor = true;
            this.cbxTrustedConnection.Visible = false;
            this.cbxTrustedConnection.CheckedChanged += new System.EventHandler(this.cbxTrustedConnection_CheckedChanged);
            // 
            // txtSQL_Passwort
            // 
            this.txtSQL_Passwort.Location = new System.Drawing.Point(143, 54);
            this.txtSQL_Passwort.Name = "txtSQL_Passwort";
            this.txtSQL_Passwort.PasswordChar = '*';
            this.txtSQL_Passwort.Size = new System.Drawing.Size(182, 20);
            this.txtSQL_Passwort.TabIndex = 1;
            this.txtSQL_Passwort.TextBoxIcon = null;
            this.txtSQL_Passwort.Enter += new System.EventHandler(this.SelectCompleteText);
            // 
            // txtSQL_User
            // 
            this.txtSQL_User.Location = new System.Drawing.Point(143, 28);
            this.txtSQL_User.Name = "txtSQL_User";
            this.txtSQL_User.Size = new System.Drawing.Size(182, 20);
            this.txtSQL_User.TabIndex = 0;
            this.txtSQL_User.TextBoxIcon = null;
            this.txtSQL_User.Enter += new System.EventHandler(this.SelectCompleteText);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Passwort:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Benutzername:";
            // 
            // ilstIconsConnection
            // 
            this.ilstIconsConnection.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstIconsConnection.ImageStream")));
            this.ilstIconsConnection.TransparentColor = System.Drawing.Color.Transparent;
            this.ilstIconsConnection.Images.SetKeyName(0, "Database");
            this.ilstIconsConnection.Images.SetKeyName(1, "Key");
            this.ilstIconsConnection.Images.SetKeyName(2, "User");
            this.ilstIconsConnection.Images.SetKeyName(3, "Server");
            // 
            // cmdLogin
            // 
            this.cmdLogin.Location = new System.Drawing.Point(210, 222);
            this.cmdLogin.Name = "cmdLogin";
            this.cmdLogin.Size = new System.Drawing.Size(55, 28);
            this.cmdLogin.TabIndex = 2;
            this.cmdLogin.Text = "&Login";
            this.cmdLogin.UseVisualStyleBackColor = true;
            this.cmdLogin.Click += new System.EventHandler(this.cmdLogin_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(271, 222);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 28);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Abbruch";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 262);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdLogin);
            this.Controls.Add(this.gbxAuthData);
            this.Controls.Add(this.gbxDbData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datenbank-Verbindung";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmLogin_KeyUp);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.gbxDbData.ResumeLayout(false);
            this.gbxDbData.PerformLayout();
            this.gbxAuthData.ResumeLayout(false);
            this.gbxAuthData.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region " Properties "

        public string Username
        {
            get { return this.privUsername; }
            set { this.privUsername = value; }
        }

        public string Password
        {
            get { return this.privPassword; }
            set { this.privPassword = value; }
        }

        public string Server
        {
            get { return this.privServer; }
            set { this.privServer = value; }
        }

        public string Database
        {
            get { return this.privDatabase; }
            set { this.privDatabase = value; }
        }

        /// <summary>
        /// Typed as object; the setter unboxes the value to SQLConnection.DatabaseTypes and throws
        /// for a value that cannot be unboxed to that type.
        /// </summary>
        public object DatabaseType
        {
            get { return this.privDatabaseType; }
            set { this.privDatabaseType = (SQLConnection.DatabaseTypes)value; }
        }

        /// <summary>
        /// The getter reads the live checkbox, but the setter writes only the field that Load
        /// copies into it. A value set after Load therefore does not change the dialog.
        /// </summary>
        public bool UseTrustedConnection
        {
            get { return this.cbxTrustedConnection.Checked; }
            set { this.privUseTrustedConnection = value; }
        }

        #endregion

        #region " Login und Cancel "

        /// <summary>
        /// Bestätigt den Login
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdLogin_Click(object sender, EventArgs e)
        {
            SQLConnection.DatabaseTypes myType;
            string myDatabase;

            // Uses the same index mapping as Load; any other index falls back to Access.
            switch (this.cbxDatabaseType.SelectedIndex)
            {
                case 0:
                    myType = SQLConnection.DatabaseTypes.Access;
                    break;
                case 1:
                    myType = SQLConnection.DatabaseTypes.MsSQL;
                    break;
                case 2:
                    myType = SQLConnection.DatabaseTypes.MySQL;
                    break;
                default:
                    myType = SQLConnection.DatabaseTypes.Access;
                    break;
            }

            // For Access the server box holds the .mdb path, so it is passed as both server and
            // database. Server types get an empty database name, which is also what Database
            // returns after login.
            if (myType == SQLConnection.DatabaseTypes.Access)
                myDatabase = this.txtSQL_Server.Text;
            else
                myDatabase = "";

            // User and password texts are passed even when Windows authentication has disabled
            // their boxes.
            if (this.privSQL_Connection.TryConnectDB(this.txtSQL_Server.Text, myDatabase, myType, this.txtSQL_User.Text, txtSQL_Passwort.Text, this.cbxTrustedConnection.Checked))
            {
                this.privServer = this.txtSQL_Server.Text;
                this.privUsername = this.txtSQL_User.Text;
                this.privPassword = this.txtSQL_Passwort.Text;
                this.privDatabaseType = myType;
                this.privDatabase = myDatabase;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Beendet das Login
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Zeigt einen Verbindungsfehler an
        /// </summary>
        /// <param name="myMessage"></param>
        private void privSQL_Connection_ConnectionError(string myMessage)
        {
            MessageBox.Show("Folgender Fehler ist aufgetreten:\n\n" + myMessage + "\n\nBitte Eingaben prüfen und neu versuchen.", "SQL-Verbindungsfehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region " Weitere Methoden "

        /// <summary>
        /// Switches the label between file and server wording and shows the Windows authentication
        /// option only for the Microsoft SQL Server entry. It clears all inputs on every change,
        /// including the changes Load makes.
        /// </summary>
        private void cbxDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbxDatabaseType.SelectedIndex == 0)
                this.lblSQLServer_File.Text = "MDB-Datenbankdatei:";
            else
                this.lblSQLServer_File.Text = "Adresse des SQL-Servers:";

            if (this.cbxDatabaseType.Text.Contains("Microsoft"))
                this.cbxTrustedConnection.Visible = true;
            else
            {
                this.cbxTrustedConnection.Visible = false;
                // Unchecking also re-enables the user and password boxes through
                // cbxTrustedConnection_CheckedChanged.
                this.cbxTrustedConnection.Checked = false;
            }

            this.txtSQL_Passwort.Text = "";
            this.txtSQL_Server.Text = "";
            this.txtSQL_User.Text = "";
        }

        private void SelectCompleteText(object sender, EventArgs e)
        {
            // The hard cast means this handler may only be attached to TextBox-derived controls.
            TextBox myTextBox = (TextBox)sender;
            myTextBox.SelectAll();
        }

        /// <summary>
        /// While Access is selected, every click in the server box opens the file picker; for
        /// server types a click does nothing.
        /// </summary>
        private void txtSQL_Server_MouseClick(object sender, MouseEventArgs e)
        {
            OpenFileDialog myOpenDialog = new OpenFileDialog();
            DialogResult myResult;

            if (this.cbxDatabaseType.SelectedIndex == 0)
            {
                myOpenDialog.Filter = "Access-Datenbankdatei|*.mdb";
                myResult = myOpenDialog.ShowDialog();

                if (myResult == DialogResult.OK)
                    this.txtSQL_Server.Text = myOpenDialog.FileName;
            }

            myOpenDialog.Dispose();
        }

        private void frmLogin_KeyUp(object sender, KeyEventArgs e)
        {
            // Works whichever control has focus, because KeyPreview is set in InitializeComponent.
            if (e.KeyCode == Keys.Escape)
                this.cmdCancel_Click(sender, null);
        }

        private void cbxTrustedConnection_CheckedChanged(object sender, EventArgs e)
        {
            this.txtSQL_User.Enabled = !this.cbxTrustedConnection.Checked;
            this.txtSQL_Passwort.Enabled = !this.cbxTrustedConnection.Checked;
        }

        #endregion
    }
}
