using System.Windows.Forms;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's message screen with a Cancel key ("cancel") and a status line.
    /// </summary>
    public class uMessageBox : Player.Controls.uMessageBox
    {
        public new event ButtonEventHandler OnButtonEvent;
        private Label status;

        public uMessageBox()
        {
            base.OnButtonEvent += Raise;
            status = SoftKeys.Add(this, Raise, "Cancel");
        }

        private void Raise(string button)
        {
            if (OnButtonEvent != null)
                OnButtonEvent(button);
        }

        public void SetStatusText(string text) { status.Text = text; }
    }
}
