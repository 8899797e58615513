/*
 * Lets the user pick the query editor's font and three syntax colours, then writes them to
 * settings.xml in the program folder. The caller sets RtbFont and the three colour properties
 * before showing the dialog. The colours live only in the BackColor of their buttons, and the font
 * lives in privRtbFont. OK creates the file with defaults if it is missing, saves font and colours
 * through XMLSave and closes with DialogResult.OK; Cancel closes without saving.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SQLQueryAgent
{
    /// <summary>
    /// Einstellungs-Dialog für Schriftart und Syntax-Farben. Mit OK werden die Werte in die
    /// settings.xml neben dem Programm gespeichert, die frmMain beim Start liest.
    /// </summary>
    public class frmSettings : Form
    {
        #region " Member "

        /// <summary>
        /// Null until RtbFont is set; cmdOK_Click reads it, so RtbFont must be set before OK is
        /// clicked.
        /// </summary>
        private Font privRtbFont;

        private GroupBox gbxFont;
        private Label lblFont;
        private Button cmdFont;
        private GroupBox gbxColors;
        private Label lblColorSQL;
        private Label lblColorTSQL;
        private Label lblColorVars;
        private Button cmdColorSQL;
        private Button cmdColorTSQL;
        private Button cmdColorVars;
        private Button cmdOK;
        private Button cmdCancel;

        #endregion

        #region " Konstruktor "

        public frmSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region " Designer "

        private void InitializeComponent()
        {
            this.gbxFont = new System.Windows.Forms.GroupBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.cmdFont = new System.Windows.Forms.Button();
            this.gbxColors = new System.Windows.Forms.GroupBox();
            this.lblColorSQL = new System.Windows.Forms.Label();
            this.lblColorTSQL = new System.Windows.Forms.Label();
            this.lblColorVars = new System.Windows.Forms.Label();
            this.cmdColorSQL = new System.Windows.Forms.Button();
            this.cmdColorTSQL = new System.Windows.Forms.Button();
            this.cmdColorVars = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.gbxFont.SuspendLayout();
            this.gbxColors.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxFont
            // 
            this.gbxFont.Controls.Add(this.lblFont);
            this.gbxFont.Controls.Add(this.cmdFont);
            this.gbxFont.Location = new System.Drawing.Point(12, 12);
            this.gbxFont.Name = "gbxFont";
            this.gbxFont.Size = new System.Drawing.Size(331, 58);
            this.gbxFont.TabIndex = 0;
            this.gbxFont.TabStop = false;
            this.gbxFont.Text = "Schriftart des Abfrage-Editors";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(6, 27);
            this.lblFont.Name = "lblFont";
            // 
            // cmdFont
            // 
            this.cmdFont.Location = new System.Drawing.Point(229, 20);
            this.cmdFont.Name = "cmdFont";
            this.cmdFont.Size = new System.Drawing.Size(96, 28);
            this.cmdFont.TabIndex = 0;
            this.cmdFont.Text = "&Schriftart...";
            this.cmdFont.UseVisualStyleBackColor = true;
            this.cmdFont.Click += new System.EventHandler(this.cmdFont_Click);
            // 
            // gbxColors
            // 
            this.gbxColors.Controls.Add(this.lblColorSQL);
            this.gbxColors.Controls.Add(this.lblColorTSQL);
            this.gbxColors.Controls.Add(this.lblColorVars);
            this.gbxColors.Controls.Add(this.cmdColorSQL);
            this.gbxColors.Controls.Add(this.cmdColorTSQL);
            this.gbxColors.Controls.Add(this.cmdColorVars);
            this.gbxColors.Location = new System.Drawing.Point(12, 76);
            this.gbxColors.Name = "gbxColors";
            this.gbxColors.Size = new System.Drawing.Size(331, 110);
            this.gbxColors.TabIndex = 1;
            this.gbxColors.TabStop = false;
            this.gbxColors.Text = "Syntax-Farben";
            // 
            // lblColorSQL
            // 
            this.lblColorSQL.AutoSize = true;
            this.lblColorSQL.Location = new System.Drawing.Point(6, 27);
            this.lblColorSQL.Name = "lblColorSQL";
            this.lblColorSQL.Text = "SQL-Befehle:";
            // 
            // lblColorTSQL
            // 
            this.lblColorTSQL.AutoSize = true;
            this.lblColorTSQL.Location = new System.Drawing.Point(6, 55);
            this.lblColorTSQL.Name = "lblColorTSQL";
            this.lblColorTSQL.Text = "T-SQL-Prozeduren:";
            // 
            // lblColorVars
            // 
            this.lblColorVars.AutoSize = true;
            this.lblColorVars.Location = new System.Drawing.Point(6, 83);
            this.lblColorVars.Name = "lblColorVars";
            this.lblColorVars.Text = "Datentypen und Funktionen:";
            // 
            // cmdColorSQL
            // 
            this.cmdColorSQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdColorSQL.Location = new System.Drawing.Point(229, 20);
            this.cmdColorSQL.Name = "cmdColorSQL";
            this.cmdColorSQL.Size = new System.Drawing.Size(96, 24);
            this.cmdColorSQL.TabIndex = 0;
            this.cmdColorSQL.Click += new System.EventHandler(this.cmdColor_Click);
            // 
            // cmdColorTSQL
            // 
            this.cmdColorTSQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdColorTSQL.Location = new System.Drawing.Point(229, 48);
            this.cmdColorTSQL.Name = "cmdColorTSQL";
            this.cmdColorTSQL.Size = new System.Drawing.Size(96, 24);
            this.cmdColorTSQL.TabIndex = 1;
            this.cmdColorTSQL.Click += new System.EventHandler(this.cmdColor_Click);
            // 
            // cmdColorVars
            // 
            this.cmdColorVars.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdColorVars.Location = new System.Drawing.Point(229, 76);
            this.cmdColorVars.Name = "cmdColorVars";
            this.cmdColorVars.Size = new System.Drawing.Size(96, 24);
            this.cmdColorVars.TabIndex = 2;
            this.cmdColorVars.Click += new System.EventHandler(this.cmdColor_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(210, 192);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(55, 28);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(271, 192);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 28);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 232);
            this.Controls.Add(this.gbxFont);
            this.Controls.Add(this.gbxColors);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.gbxFont.ResumeLayout(false);
            this.gbxFont.PerformLayout();
            this.gbxColors.ResumeLayout(false);
            this.gbxColors.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region " Properties "

        public Color FontColorSQL
        {
            // Each colour is the BackColor of its flat button, so the button is both the colour
            // swatch and the stored value.
            get { return this.cmdColorSQL.BackColor; }
            set { this.cmdColorSQL.BackColor = value; }
        }

        public Color FontColorTSQL
        {
            get { return this.cmdColorTSQL.BackColor; }
            set { this.cmdColorTSQL.BackColor = value; }
        }

        public Color FontColorVars
        {
            get { return this.cmdColorVars.BackColor; }
            set { this.cmdColorVars.BackColor = value; }
        }

        public Font RtbFont
        {
            get { return this.privRtbFont; }
            set
            {
                this.privRtbFont = value;
                // A 14 pt bold Courier New font shows as "Courier New, 14 pt, Bold"; setting null
                // throws here because value.Name is read.
                this.lblFont.Text = value.Name + ", " + value.Size + " pt, " + value.Style;
            }
        }

        #endregion

        #region " Schriftart und Farben "

        private void cmdFont_Click(object sender, EventArgs e)
        {
            FontDialog myFontDialog = new FontDialog();

            // The dialog starts from the current font, and Cancel leaves RtbFont unchanged.
            myFontDialog.Font = this.RtbFont;
            if (myFontDialog.ShowDialog() == DialogResult.OK)
                this.RtbFont = myFontDialog.Font;
        }

        /// <summary>
        /// Wählt die Farbe des geklickten Farb-Buttons
        /// </summary>
        private void cmdColor_Click(object sender, EventArgs e)
        {
            // One handler serves all three colour buttons; the clicked one comes from sender and
            // takes the chosen colour directly.
            Button myButton = (Button)sender;
            ColorDialog myColorDialog = new ColorDialog();

            myColorDialog.Color = myButton.BackColor;
            if (myColorDialog.ShowDialog() == DialogResult.OK)
                myButton.BackColor = myColorDialog.Color;
        }

        #endregion

        #region " OK "

        /// <summary>
        /// Speichert Schriftart und Farben in die settings.xml und schließt den Dialog
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string myFile = Application.StartupPath + @"\settings.xml";
            XMLSave myXmlSave = new XMLSave();
            Hashtable htFont = new Hashtable();
            Hashtable htSyntax = new Hashtable();

            myXmlSave.XMLSaveError += new XMLSave.XMLSaveErrorEvent(myXmlSave_XMLSaveError);

            // Defaults are written only when the file is missing; CreateDefaultSettings on an
            // existing file reports an error instead, as the settings tests show.
            if (File.Exists(myFile) == false)
                myXmlSave.CreateDefaultSettings(myFile, false);

            // frmMain_Load reads the style by its name and the colours as ARGB integers.
            htFont.Add("family", this.RtbFont.FontFamily.Name);
            htFont.Add("size", this.RtbFont.Size);
            htFont.Add("style", this.RtbFont.Style);
            myXmlSave.SaveFontSettings(myFile, htFont);

            htSyntax.Add("color_sql", this.FontColorSQL.ToArgb());
            htSyntax.Add("color_tsql", this.FontColorTSQL.ToArgb());
            htSyntax.Add("color_vars", this.FontColorVars.ToArgb());
            myXmlSave.SaveSyntaxSettings(myFile, htSyntax);

            // cmdOK has no DialogResult of its own, so it is set here; the dialog closes with OK
            // even after a save error was shown.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void myXmlSave_XMLSaveError(string Message)
        {
            // Each error gets its own message box, and the save steps after it still run.
            MessageBox.Show(Message, "Einstellungen speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
