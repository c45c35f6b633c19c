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
    }
}
