/*
 * Shows a fixed dialog with the product name and the running assembly's version. Its single OK
 * button is both accept and cancel button, so Enter and Escape both close it with OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SQLQueryAgent
{
    /// <summary>
    /// Info-Dialog mit Programmname und Version
    /// </summary>
    public class frmAbout : Form
    {
        #region " Member "

        private Label lblProduct;
        private Label lblVersion;
        private Button cmdOK;

        #endregion

        #region " Konstruktor "

        public frmAbout()
        {
            InitializeComponent();
            this.lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region " Designer "

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(12, 15);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "SQL Query Agent";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 40);
            this.lblVersion.Name = "lblVersion";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(172, 70);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(72, 28);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(256, 110);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Über SQL Query Agent";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
