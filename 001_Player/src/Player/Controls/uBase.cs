using System.Drawing;
using System.Windows.Forms;

namespace Player.Controls
{
    /// <summary>
    /// Base of the handset screens. Key releases are passed on through OnKeyEvent; clicks reach the
    /// host through the usual MouseUp event, which the screens raise for a click on a row.
    /// </summary>
    public class uBase : UserControl
    {
        public event KeyEventHandler OnKeyEvent;

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (OnKeyEvent != null)
                OnKeyEvent(this, e);
        }

        /// <summary>
        /// Sets the soft keys of a screen inside a game: Back, Home, Close and Exit. The soft-key
        /// menus are frmMain's; hosted on any other form there are none to set.
        /// </summary>
        protected void SetBackMenus()
        {
            frmMain f = this.FindForm() as frmMain;
            if (f == null)
                return;
            f.menuClose.Enabled = true;
            f.menuExit.Enabled = true;
            f.menuRightSoftKey.Enabled = true;
            f.BtnBackVisible(true);
            f.menuRightSoftKey.Text = "Back";
            f.pbHome.Visible = true;
        }

        /// <summary>
        /// Docks the dark title bar of a screen at the top and returns its label. Added after the
        /// screen's other docked parts, it takes the top edge first.
        /// </summary>
        protected Label AddHeading(string text)
        {
            Panel panel = new Panel();
            panel.BackColor = Color.FromArgb(18, 70, 120);
            panel.Dock = DockStyle.Top;
            panel.Size = new Size(240, 25);
            Label heading = new Label();
            heading.Dock = DockStyle.Fill;
            heading.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            heading.ForeColor = Color.White;
            heading.Text = text;
            panel.Controls.Add(heading);
            this.Controls.Add(panel);
            return heading;
        }

        /// <summary>
        /// Shows a picture at the top of a content panel, as in uGetInput: at most the text's width,
        /// centred. No picture takes no room.
        /// </summary>
        protected void ShowPicture(PictureBox pbContent, Bitmap m, int maxWidth)
        {
            pbContent.Image = m;
            if (m == null)
            {
                pbContent.Size = new Size(0, 0);
                return;
            }
            pbContent.Size = new Size(System.Math.Min(m.Width, maxWidth), m.Height);
            pbContent.Left = System.Math.Max(3, (Width - pbContent.Width) / 2);
        }
    }
}
