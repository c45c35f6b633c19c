using System;
using Player.Controls;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's command list of an object, with a Back key (OnButtonBack).
    /// </summary>
    public class uCommands : uObjectActions
    {
        public event EventHandler OnButtonBack;

        public uCommands()
        {
            SoftKeys.Add(this, button => { if (OnButtonBack != null) OnButtonBack(this, EventArgs.Empty); }, "Back");
        }

        public void BindObject(short objIdx) { BindActions(objIdx); }
    }
}
