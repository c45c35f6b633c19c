using System.Drawing;
using System.Windows.Forms;
using Player.Controls;

namespace ZonesAuthor.emulator
{
    /// <summary>
    /// Picks one of an object's enabled commands in a dialog, and for a command used with another
    /// object, that object; OK with SelectedCommandDetail.
    /// </summary>
    public class frmCommands : Form
    {
        public uObjectActions.CommandDetail SelectedCommandDetail;

        public frmCommands(short objIdx)
        {
            this.Text = "Commands";
            this.ClientSize = new Size(240, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            uObjectActions actions = new uObjectActions();
            actions.Dock = DockStyle.Fill;
            this.Controls.Add(actions);
            actions.BindActions(objIdx);
            actions.OnButtonEvent += cmdDetail =>
            {
                SelectedCommandDetail = cmdDetail;
                this.DialogResult = DialogResult.OK;
            };
        }
    }
}
