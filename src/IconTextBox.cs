using System.Drawing;
using System.Windows.Forms;

namespace SQLQueryAgent
{
    /// <summary>
    /// TextBox that shows an icon inside the box at its right edge.
    /// </summary>
    public class IconTextBox : TextBox
    {
        private PictureBox privIcon = new PictureBox();

        public IconTextBox()
        {
            this.privIcon.Dock = DockStyle.Right;
            this.privIcon.Width = 18;
            this.privIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.privIcon.Cursor = Cursors.Default;
            this.Controls.Add(this.privIcon);
        }

        /// <summary>
        /// The icon shown in the box; null shows none.
        /// </summary>
        public Image TextBoxIcon
        {
            get { return this.privIcon.Image; }
            set
            {
                this.privIcon.Image = value;
                this.privIcon.Visible = (value != null);
            }
        }
    }
}
