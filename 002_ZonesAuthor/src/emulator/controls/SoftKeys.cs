using System;
using System.Drawing;
using System.Windows.Forms;
using Player.Controls;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's screens take their soft keys from the Player's window; on the emulator's handset
    /// each screen carries its own: a bar at its bottom with one key per name, each reporting its name
    /// in lower case without spaces ("Go To" gives "goto"), and a status line beside them.
    /// </summary>
    internal static class SoftKeys
    {
        public static Label Add(Control screen, Action<string> pressed, params string[] keys)
        {
            Panel bar = new Panel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 24;
            // Keys docked Left line up from the last added, so they are added last to first; the
            // status line, brought to the front, takes the room they leave.
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                string key = keys[i];
                uButton b = new uButton();
                b.Text = key;
                b.Dock = DockStyle.Left;
                b.Width = 60;
                b.Click += delegate { pressed(key.Replace(" ", "").ToLower()); };
                bar.Controls.Add(b);
            }
            Label status = new Label();
            status.Dock = DockStyle.Fill;
            bar.Controls.Add(status);
            status.BringToFront();
            screen.Controls.Add(bar);
            return status;
        }
    }
}
