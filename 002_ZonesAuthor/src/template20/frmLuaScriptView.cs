using System;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.template20
{
	/// <summary>
	/// The Lua of an event that did not parse into conditions and actions (wigEvent.LuaScript),
	/// which LuaOutput writes as it stands; Ok keeps the edited script. zObject is null for a
	/// message box callback.
	/// </summary>
	public class frmLuaScriptView : frmOkCancel
	{
		private wigEvent wigEvent;
		private TextBox txtScript = new TextBox();

		public frmLuaScriptView(ZObject zObject, wigTEvent wigTEvent, wigEvent wigEvent)
		{
			this.wigEvent = wigEvent;
			txtScript.Name = "txtScript";
			txtScript.Multiline = true;
			txtScript.ScrollBars = ScrollBars.Both;
			txtScript.WordWrap = false;
			txtScript.Font = new Font("Courier New", 9.75F);
			txtScript.Size = new Size(700, 400);
			txtScript.Location = new Point(12, 32);
			txtScript.Text = wigEvent.LuaScript;
			string title = (zObject == null ? "" : zObject.GetType().Name + " " + zObject.Name + ": ") + wigEvent.Name
				+ (wigTEvent.Statement == null ? "" : " - " + wigTEvent.Statement) + " (Lua script)";
			Controls.Add(new Label { AutoSize = true, Location = new Point(12, 12), Text = title });
			Controls.Add(txtScript);
			AddButtons(title, new EventHandler(btnOk_Click));
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			wigEvent.LuaScript = txtScript.Text;
			DialogResult = DialogResult.OK;
		}
	}
}
