// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the handset's soft keyboard. This machine has a real keyboard,
// so the panel takes no room: its bounds have height 0 whether it is enabled or not.
using System;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        bool enabled;
        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;
                enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(0, 0, 0, 0); }
        }
    }
}
