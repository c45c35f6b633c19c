/*
 * Lets the author choose an item or character, then one of its commands, through two linked
 * drop-down lists. Each change of object refills the command list from that object's ZCommands and
 * selects the first one. The constructor wires that handler before it fills the object list, so
 * setting the first selection also fills the commands. Only after that can it pick a command that
 * matches the action's Target. Ok copies both choices out and closes the dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Picks an item or character of the cartridge, then one of its commands. On OK the object is
    /// selectedZObject, the command selectedZCommand and its text selectedCommand. Given an
    /// action, its source and its command (Target, the command's Id) are chosen first.
    /// </summary>
    public class frmObjectCommandSelect : frmOkCancel
    {
        public ZObject selectedZObject;
        public ZCommand selectedZCommand;
        public object selectedCommand;
        private ComboBox cboObjects = new ComboBox();
        private ComboBox cboCommands = new ComboBox();

        /// <summary>
        /// With no source and no action, the dialog opens on the first object and its first
        /// command.
        /// </summary>
        public frmObjectCommandSelect() : this(null, null)
        {
        }

        public frmObjectCommandSelect(ZObject source, ActionItem actionItem)
        {
            Panel pnl = new Panel();
            pnl.Height = 56;
            cboObjects.DropDownStyle = ComboBoxStyle.DropDownList;
            cboObjects.Width = 296;
            cboCommands.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCommands.DisplayMember = "Text";
            cboCommands.Location = new Point(0, 32);
            cboCommands.Width = 296;
            pnl.Controls.Add(cboObjects);
            pnl.Controls.Add(cboCommands);
            AddInput("Pick an Item or Character, then its Command", pnl, new EventHandler(btnOk_Click));

            cboObjects.SelectedIndexChanged += new EventHandler(cboObjects_SelectedIndexChanged);
            foreach (ZObject zo in CartridgeData.Instance.Cartridge.Items)
                cboObjects.Items.Add(zo);
            foreach (ZObject zo in CartridgeData.Instance.Cartridge.Characters)
                cboObjects.Items.Add(zo);
            if (source != null)
                cboObjects.SelectedItem = source;
            else if (cboObjects.Items.Count > 0)
                cboObjects.SelectedIndex = 0;

            if (actionItem != null && actionItem.Target != null)
            {
                foreach (ZCommand zc in cboCommands.Items)
                {
                    // Comparing the ToString forms lets Target match whatever type it holds. If
                    // several commands match, the last one stays selected.
                    if (zc.Id.ToString() == actionItem.Target.ToString())
                        cboCommands.SelectedItem = zc;
                }
            }
        }

        private void cboObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the previous object's commands out of the list.
            cboCommands.Items.Clear();
            // Any object that is not an Item is cast to Character. The object list is filled only
            // from the cartridge's Items and Characters.
            ArrayList commands = cboObjects.SelectedItem is Item ? ((Item)cboObjects.SelectedItem).ZCommands : ((Character)cboObjects.SelectedItem).ZCommands;
            foreach (ZCommand zc in commands)
                cboCommands.Items.Add(zc);
            if (cboCommands.Items.Count > 0)
                cboCommands.SelectedIndex = 0;
        }

        /// <summary>
        /// Without a command there is nothing to show or hide: the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (cboCommands.SelectedItem == null)
                return;
            selectedZObject = (ZObject)cboObjects.SelectedItem;
            selectedZCommand = (ZCommand)cboCommands.SelectedItem;
            // selectedCommand gets the command's Text, the same text the list shows through
            // DisplayMember.
            selectedCommand = selectedZCommand.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
