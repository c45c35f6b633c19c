/*
 * Builds a MessageBox action in a dialog, or rebuilds one for editing, and keeps the callback
 * event that holds its button script. The editing constructor parses the action's first parm for
 * media and callback key, then reads up to two button labels. The callback event is rebuilt under
 * its old key with the cartridge event's conditions and script, or is created with a fresh key the
 * first time the script button is used. On OK a new wigAction is assembled from the controls, and
 * the caller reads it together with CallbackEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.template20
{
	/// <summary>
	/// A MessageBox action: its text, media and buttons, and the callback event (the buttons'
	/// script) run when the player closes it. WigAction holds, as LuaOutput writes them, Parms[0]
	/// with the text and the optional data "zmedia=&lt;media&gt;,callbackeventkey=&lt;key&gt;", then
	/// one parm per button, "button=button1,text=&lt;label&gt;". CallbackEvent is a copy of the
	/// callback event, which the caller puts into the cartridge's events; null without one.
	/// </summary>
	public class frmMessageBoxWizard : frmOkCancel
	{
		/// <summary>
		/// Null until OK is clicked, so a cancelled dialog leaves WigAction null.
		/// </summary>
		private wigAction m_wigAction;
		/// <summary>
		/// Stays null until an existing callback key is read or the script button is clicked.
		/// </summary>
		private wigEvent m_callbackEvent;
		private TextBox txtText = new TextBox();
		private ComboBox cboMedia = new ComboBox();
		private TextBox txtButton1 = new TextBox();
		private TextBox txtButton2 = new TextBox();
		private Button btnCallback = new Button();

		public wigAction WigAction
		{
			get { return m_wigAction; }
		}

		public wigEvent CallbackEvent
		{
			get { return m_callbackEvent; }
		}

		public frmMessageBoxWizard(ZObject zObject)
		{
			// The title goes to AddButtons; zObject may be null, and then no object name is added.
			InitializeComponent(zObject == null ? "Build a Message Box" : "Build a Message Box for " + zObject.Name);
		}

		/// <summary>
		/// Editing a message box: its callback event is copied, so Cancel leaves it as it was.
		/// </summary>
		public frmMessageBoxWizard(ZObject zObject, wigAction wigAction) : this(zObject)
		{
			// Expects the action to have at least one parm: the message text.
			txtText.Text = wigAction.Parms[0].Value;
			Dictionary<string, string> optional = wigParm.GetOptionalParm(wigAction.Parms[0]);
			string value;
			// Media are matched by the same Lua name btnOk_Click writes; with no match the combo
			// stays on "<None>", and with several matches the last one is selected.
			if (optional != null && optional.TryGetValue("zmedia", out value))
			{
				foreach (ZMedia zMedia in CartridgeData.Instance.Cartridge.Media)
				{
					if (LuaName(zMedia) == value)
						cboMedia.SelectedItem = zMedia;
				}
			}
			if (optional != null && optional.TryGetValue("callbackeventkey", out value))
			{
				// The key must be a whole number, since Convert.ToInt32 throws on any other text.
				m_callbackEvent = NewCallbackEvent(Convert.ToInt32(value));
				// Takes the conditions and script of the cartridge event with that key; if several
				// events share it, the last one wins.
				foreach (wigEvent callback in CartridgeData.Instance.WigCartEvents.GetEventsForCallbackKey(m_callbackEvent.Callbackkey))
				{
					m_callbackEvent.WigConditions = callback.WigConditions;
					m_callbackEvent.LuaScript = callback.LuaScript;
				}
			}
			TextBox[] buttons = new TextBox[] { txtButton1, txtButton2 };
			// Parm 1 feeds Button 1 and parm 2 feeds Button 2; any parms past the second button
			// are ignored, and a parm with no "text" leaves its box empty.
			for (int i = 1; i < wigAction.Parms.Count && i <= buttons.Length; i++)
			{
				Dictionary<string, string> button = wigParm.GetOptionalParm(wigAction.Parms[i]);
				if (button != null && button.TryGetValue("text", out value))
					buttons[i - 1].Text = value;
			}
		}

		private static string LuaName(ZMedia zMedia)
		{
			// The type's Lua prefix followed by the Lua form of the name, which is the same shape
			// uBaseAttributes uses for ObjectName.
			return LuaOutput.TranslateToLuaName(zMedia) + LuaOutput.GetLuaName(zMedia.Name);
		}

		private static wigEvent NewCallbackEvent(int callbackkey)
		{
			wigEvent callback = new wigEvent();
			callback.Name = "OnMessageCallback";
			callback.EventType = wigCartEvents.EventTypes.CallbackEvent;
			callback.Callbackkey = callbackkey;
			return callback;
		}

		/// <summary>
		/// A new message box takes the next callback key the first time its script is opened.
		/// </summary>
		private void btnCallback_Click(object sender, EventArgs e)
		{
			if (m_callbackEvent == null)
				m_callbackEvent = NewCallbackEvent(++wigCartEvents.LastCallbackKey);
			wigTEvent callbackTemplate = wigTemplates.WigTEvents.Find(delegate(wigTEvent t) { return t.EventType == wigTEvent.WigEventTypes.Callback; });
			// An event that holds raw Lua opens in the script view; otherwise the event designer
			// edits its conditions.
			if (m_callbackEvent.LuaScript != null)
				new frmLuaScriptView(null, callbackTemplate, m_callbackEvent).ShowDialog(this);
			else
				new frmEventView(null, callbackTemplate, m_callbackEvent).ShowDialog(this);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// A fresh action is built on every OK, so the action passed to the editing constructor
			// is never changed.
			m_wigAction = new wigAction();
			m_wigAction.Name = "MessageBox";
			wigParm text = new wigParm();
			text.Value = txtText.Text;
			List<string> optional = new List<string>();
			if (cboMedia.SelectedItem is ZMedia)
				optional.Add("zmedia=" + LuaName((ZMedia)cboMedia.SelectedItem));
			if (m_callbackEvent != null)
				optional.Add("callbackeventkey=" + m_callbackEvent.Callbackkey);
			// OptionalData is written only when there is something to store, e.g.
			// "zmedia=<name>,callbackeventkey=5".
			if (optional.Count > 0)
				text.OptionalData = String.Join(",", optional.ToArray());
			m_wigAction.Parms.Add(text);
			foreach (TextBox txtButton in new TextBox[] { txtButton1, txtButton2 })
			{
				// Empty boxes are skipped, and the number comes from Parms.Count, so a label in
				// Button 2 alone is saved as "button1".
				if (txtButton.Text.Length == 0)
					continue;
				wigParm button = new wigParm();
				button.OptionalData = "button=button" + m_wigAction.Parms.Count + ",text=" + txtButton.Text;
				m_wigAction.Parms.Add(button);
			}
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Item 0 of the media combo is the string "&lt;None&gt;", which is why btnOk_Click tests
		/// for a ZMedia before reading the selection.
		/// </summary>
		private void InitializeComponent(string title)
		{
			this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 12), Text = "Text of the message:" });
			this.txtText.Name = "txtText";
			this.txtText.Multiline = true;
			this.txtText.ScrollBars = ScrollBars.Vertical;
			this.txtText.Location = new Point(12, 32);
			this.txtText.Size = new Size(380, 100);
			this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 144), Text = "Media:" });
			this.cboMedia.Name = "cboMedia";
			this.cboMedia.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboMedia.Location = new Point(92, 140);
			this.cboMedia.Size = new Size(300, 21);
			this.cboMedia.Items.Add("<None>");
			this.cboMedia.Items.AddRange(CartridgeData.Instance.Cartridge.Media.ToArray());
			this.cboMedia.SelectedIndex = 0;
			this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 174), Text = "Button 1:" });
			this.txtButton1.Name = "txtButton1";
			this.txtButton1.Location = new Point(92, 170);
			this.txtButton1.Size = new Size(300, 20);
			this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 202), Text = "Button 2:" });
			this.txtButton2.Name = "txtButton2";
			this.txtButton2.Location = new Point(92, 198);
			this.txtButton2.Size = new Size(300, 20);
			this.btnCallback.Name = "btnCallback";
			this.btnCallback.Location = new Point(92, 228);
			this.btnCallback.Size = new Size(300, 26);
			this.btnCallback.Text = "Button Script (Callback Event)...";
			this.btnCallback.Click += new EventHandler(this.btnCallback_Click);
			this.Controls.AddRange(new Control[] { txtText, cboMedia, txtButton1, txtButton2, btnCallback });
			AddButtons(title, new EventHandler(btnOk_Click));
		}
	}
}
