using System.Drawing;
using System.Windows.Forms;
using Jalletra.Wherigo.ZonesEngine;
using Player;
using Player.Controls;

namespace ZonesAuthor.emulator
{
    /// <summary>
    /// Asks for a cartridge input in a dialog: a typed text or number gives InputData, a choice
    /// MultiChoiceSelection, both with OK; closing the dialog cancels.
    /// </summary>
    public class frmGetInput : Form
    {
        public string InputData;
        public string MultiChoiceSelection;

        public frmGetInput(ZonesEngineDll.GetInputParam param)
        {
            this.Text = "Player Input";
            this.ClientSize = new Size(240, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            uGetInput input = new uGetInput();
            input.Dock = DockStyle.Fill;
            this.Controls.Add(input);
            input.BindInputData(new WigUtils.GetInputData { objIdx = param.InputObjectIdx, mediaIdx = param.MediaObjectIdx, inputType = param.Type, text = param.Text });
            input.OnButton += (button, data, inputData) =>
            {
                if (button == "ok")
                    InputData = data;
                else
                    MultiChoiceSelection = data;
                this.DialogResult = DialogResult.OK;
            };
        }
    }
}
