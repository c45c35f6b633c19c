using System;
using System.Windows.Forms;
using Player;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's input screen with a Cancel key ("cancel", no data) and a status line.
    /// </summary>
    public class uGetInput : Player.Controls.uGetInput
    {
        public new event OnButtonHandler OnButton;
        private Label status;

        public uGetInput()
        {
            base.OnButton += Raise;
            status = SoftKeys.Add(this, button => Raise(button, null, inputData), "Cancel");
        }

        private void Raise(string button, string data, WigUtils.GetInputData input)
        {
            if (OnButton != null)
                OnButton(button, data, input);
        }

        /// <summary>
        /// The Player gives the prompt and answer all the screen below the heading; here they end
        /// above the keys.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Control area = Controls["pnlViewableArea"];
            if (status != null)
                area.Height = Math.Min(area.Height, status.Parent.Top - area.Top);
        }

        public void BindInput(WigUtils.GetInputData data) { BindInputData(data); }

        public void SetStatusText(string text) { status.Text = text; }
    }
}
