using System.Drawing;
using System.Windows.Forms;

namespace ZonesAuthor.emulator
{
    /// <summary>
    /// A cartridge message in a window of its own, for the emulator's other tabs: it shows em each
    /// time it is shown and reports "button1", "button2", or "cancel" when the user closes it; then
    /// it stays, hidden by its owner, to be shown again.
    /// </summary>
    public class frmMessageBox : Form
    {
        public delegate void ButtonEventHandler(string button);
        public event ButtonEventHandler OnButtonEvent;
        public frmEmulator.MessageBox em;
        private Player.Controls.uMessageBox uMessageBox1 = new Player.Controls.uMessageBox();

        public frmMessageBox()
        {
            this.Text = "Message";
            this.ClientSize = new Size(240, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            uMessageBox1.Dock = DockStyle.Fill;
            this.Controls.Add(uMessageBox1);
            uMessageBox1.OnButtonEvent += Raise;
            this.VisibleChanged += delegate { if (Visible) uMessageBox1.BindContent(em.msg, em.mediaIdx, em.button1, em.button2); };
            this.FormClosing += (sender, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing || !Visible)
                    return;
                e.Cancel = true;
                Raise("cancel");
            };
        }

        private void Raise(string button)
        {
            if (OnButtonEvent != null)
                OnButtonEvent(button);
        }
    }
}
