/*
 * Builds a "MessageBox" action: the author writes message text with embedded property links, picks
 * an optional image from the cartridge's media and sets up to two button labels. Both main
 * constructors fill the media list, skipping media that hold sound, fdl or Character objects, and
 * the ActionItem overload then loads the existing action through Bind. btnOk_Click checks the
 * labels and writes text, media and button entries into the public actionItem field, which holds
 * the result. The check-box handlers keep Button Two dependent on Button One. The script button
 * creates a numbered ZMessageBox callback, edits it in the Lua event editor and, on OK, attaches
 * it as the action's Target.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZonesFramework;
using static ZonesFramework.Enums;
using ZonesAuthor.templatebuilder;
using ZonesAuthor.usercontrols.RichTextBoxLinks;

namespace ZonesAuthor.conditionbuilder
{
	/// <summary>
	/// Summary description for frmMessageBoxBuilder.
	/// </summary>
	public class frmMessageBoxBuilder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox pbCharacter;
		public ZonesFramework.ActionItem actionItem;
		private System.Windows.Forms.GroupBox grpCharacter;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboMedia;
		private bool CharItemSelected = false;
		private usercontrols.RichTextBoxLinks.RichTextBoxEx txtMessage;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem insertPropertyToolStripMenuItem;
        /// <summary>
        /// Character index under the last right-click, or -1 before any; the insert handlers place
        /// new links here.
        /// </summary>
        private int charPos = -1;
		private ContextMenuStrip contextMenuStrip2;
		private Point contextMenuLocation;
		private ToolStripMenuItem editLinkToolStripMenuItem;
		/// <summary>
		/// Text of the link last clicked; edit, delete and the menu's Opening handler all read it.
		/// </summary>
		private string currentLinkText;
		private ToolStripMenuItem deleteToolStripMenuItem1;
		private ToolStripMenuItem insertSystemPropertyToolStripMenuItem;
		private ToolStripMenuItem currentZoneNameToolStripMenuItem;
		/// <summary>
		/// Set by CreateMsgBoxFunction and used as the prefix of each callback's LuaScriptHeader.
		/// </summary>
		private string MsgBoxCBFuncsLabel = "";
		private const string constMsgBoxFn = "MsgBoxCBFuncs";
		private ToolStripMenuItem cutToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem pasteToolStripMenuItem;
		private Panel pnlPic;
		private TextBox txtButtonOne;
		private Label label6;
		private Label label5;
		private CheckBox chkButtonOne;
		private TextBox txtButtonTwo;
		private Label label7;
		private CheckBox chkButtonTwo;
		private GroupBox groupBox1;
		private Button btnMsgScript;
		/// <summary>
		/// Target size for FindBestObjectFit; the preview is also forced to this width.
		/// </summary>
		private Size MsgBoxPicSize = new Size(240, 400);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmMessageBoxBuilder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Index 0 is the "<None>" placeholder, and every handler treats index 0 as "no media",
			// so it must stay first.
			cboMedia.Items.Add("<None>");

			foreach (ZonesFramework.ZMedia oMedia in CartridgeData.Instance.Cartridge.Media)
			{
				//remove sounds and characters from the list of media to choose from because they cannot be used for 
				//a character photo
				bool CorrectMedia = true;
				foreach (ZonesFramework.ZMediaObject mo in oMedia.ZMediaObjects)
				{
					// A single sound, fdl or Character object excludes the whole media entry.
					if ((mo.MediaType is MediaTypes.wav or MediaTypes.mp3 or MediaTypes.ogg or MediaTypes.fdl) || (mo.MediaType == MediaTypes.Character) )
					{CorrectMedia = false;break;}
					
				}    
				if (CorrectMedia)
					cboMedia.Items.Add(oMedia);
			}
			// Moving from -1 to 0 fires cboMedia_SelectedIndexChanged, which clears the preview.
			cboMedia.SelectedIndex = 0;
			CreateMsgBoxFunction();
		}
		public frmMessageBoxBuilder(ZonesFramework.ActionItem actionItem)
		{
			InitializeComponent();
	
			this.actionItem = actionItem;

			cboMedia.Items.Add("<None>");
			foreach (ZonesFramework.ZMedia oMedia in CartridgeData.Instance.Cartridge.Media)
			{
				//remove sounds and characters from the list of media to choose from because they cannot be used for 
				//a character photo
				bool CorrectMedia = true;
				foreach (ZonesFramework.ZMediaObject mo in oMedia.ZMediaObjects)
				{
					if ((mo.MediaType is MediaTypes.wav or MediaTypes.mp3 or MediaTypes.ogg or MediaTypes.fdl) || (mo.MediaType == MediaTypes.Character))
					{CorrectMedia = false; break;}
				}
				if (CorrectMedia)
					cboMedia.Items.Add(oMedia);
			}

			// With no action item, no entry is selected; Ok then stores a null Source because
			// SelectedItem is null.
			if (actionItem != null)
				Bind();
			CreateMsgBoxFunction();
		}

		/// <summary>
		/// The flag's value is never read: calling either bool overload hides the button group,
		/// script button included.
		/// </summary>
		public frmMessageBoxBuilder(bool bHideCallback):this()
		{
			this.groupBox1.Visible = false;
		}

		public frmMessageBoxBuilder(bool bHideCallback, ZonesFramework.ActionItem ai) : this(ai)
		{
			this.groupBox1.Visible = false;
		}


		private void CreateMsgBoxFunction()
		{
			// The result has the form "cart" + the Lua name of the cartridge + ".MsgBoxCBFuncs".
			MsgBoxCBFuncsLabel = "cart" + LuaOutput.GetLuaName(CartridgeData.Instance.Cartridge.Name) + "." + constMsgBoxFn;
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMessageBoxBuilder));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.grpCharacter = new System.Windows.Forms.GroupBox();
			this.pnlPic = new System.Windows.Forms.Panel();
			this.pbCharacter = new System.Windows.Forms.PictureBox();
			this.cboMedia = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtButtonTwo = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.chkButtonTwo = new System.Windows.Forms.CheckBox();
			this.txtButtonOne = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.chkButtonOne = new System.Windows.Forms.CheckBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.insertPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.insertSystemPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.currentZoneNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnMsgScript = new System.Windows.Forms.Button();
			this.txtMessage = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
			this.grpCharacter.SuspendLayout();
			this.pnlPic.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbCharacter)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(295, 534);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOk.Location = new System.Drawing.Point(199, 534);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 23);
			this.label1.TabIndex = 27;
			this.label1.Text = "Build a Message Box to show to the Player:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 39);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(184, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Enter the text to show:";
			// 
			// grpCharacter
			// 
			this.grpCharacter.Controls.Add(this.pnlPic);
			this.grpCharacter.Controls.Add(this.cboMedia);
			this.grpCharacter.Controls.Add(this.label4);
			this.grpCharacter.Location = new System.Drawing.Point(15, 224);
			this.grpCharacter.Name = "grpCharacter";
			this.grpCharacter.Size = new System.Drawing.Size(274, 248);
			this.grpCharacter.TabIndex = 32;
			this.grpCharacter.TabStop = false;
			this.grpCharacter.Text = "Media to Show";
			// 
			// pnlPic
			// 
			this.pnlPic.AutoScroll = true;
			this.pnlPic.Controls.Add(this.pbCharacter);
			this.pnlPic.Location = new System.Drawing.Point(11, 64);
			this.pnlPic.Name = "pnlPic";
			this.pnlPic.Size = new System.Drawing.Size(257, 178);
			this.pnlPic.TabIndex = 3;
			// 
			// pbCharacter
			// 
			this.pbCharacter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbCharacter.Location = new System.Drawing.Point(0, 0);
			this.pbCharacter.Name = "pbCharacter";
			this.pbCharacter.Size = new System.Drawing.Size(100, 100);
			this.pbCharacter.TabIndex = 1;
			this.pbCharacter.TabStop = false;
			// 
			// cboMedia
			// 
			this.cboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMedia.Location = new System.Drawing.Point(8, 37);
			this.cboMedia.Name = "cboMedia";
			this.cboMedia.Size = new System.Drawing.Size(260, 21);
			this.cboMedia.TabIndex = 1;
			this.cboMedia.SelectedIndexChanged += new System.EventHandler(this.cboMedia_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 13);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Choose Media(Optional)";
			// 
			// txtButtonTwo
			// 
			this.txtButtonTwo.Location = new System.Drawing.Point(17, 199);
			this.txtButtonTwo.MaxLength = 20;
			this.txtButtonTwo.Name = "txtButtonTwo";
			this.txtButtonTwo.Size = new System.Drawing.Size(230, 20);
			this.txtButtonTwo.TabIndex = 10;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(17, 182);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(186, 13);
			this.label7.TabIndex = 9;
			this.label7.Text = "Button Two Label(20 Characters Max)";
			// 
			// chkButtonTwo
			// 
			this.chkButtonTwo.AutoSize = true;
			this.chkButtonTwo.Location = new System.Drawing.Point(17, 162);
			this.chkButtonTwo.Name = "chkButtonTwo";
			this.chkButtonTwo.Size = new System.Drawing.Size(81, 17);
			this.chkButtonTwo.TabIndex = 8;
			this.chkButtonTwo.Text = "Button Two";
			this.chkButtonTwo.UseVisualStyleBackColor = true;
			this.chkButtonTwo.CheckedChanged += new System.EventHandler(this.chkButtonTwo_CheckedChanged);
			// 
			// txtButtonOne
			// 
			this.txtButtonOne.Location = new System.Drawing.Point(17, 130);
			this.txtButtonOne.MaxLength = 20;
			this.txtButtonOne.Name = "txtButtonOne";
			this.txtButtonOne.Size = new System.Drawing.Size(230, 20);
			this.txtButtonOne.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(17, 114);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(185, 13);
			this.label6.TabIndex = 6;
			this.label6.Text = "Button One Label(20 Characters Max)";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(226, 62);
			this.label5.TabIndex = 5;
			this.label5.Text = "Choose One or Both Buttons and Enter Labels\r\n\r\n(If no button is chosen, the Messa" +
    "ge Box will default to OK)";
			// 
			// chkButtonOne
			// 
			this.chkButtonOne.AutoSize = true;
			this.chkButtonOne.Location = new System.Drawing.Point(17, 94);
			this.chkButtonOne.Name = "chkButtonOne";
			this.chkButtonOne.Size = new System.Drawing.Size(80, 17);
			this.chkButtonOne.TabIndex = 4;
			this.chkButtonOne.Text = "Button One";
			this.chkButtonOne.UseVisualStyleBackColor = true;
			this.chkButtonOne.CheckStateChanged += new System.EventHandler(this.chkButtonOne_CheckStateChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertPropertyToolStripMenuItem,
            this.insertSystemPropertyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(210, 114);
			// 
			// insertPropertyToolStripMenuItem
			// 
			this.insertPropertyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("insertPropertyToolStripMenuItem.Image")));
			this.insertPropertyToolStripMenuItem.Name = "insertPropertyToolStripMenuItem";
			this.insertPropertyToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.insertPropertyToolStripMenuItem.Text = "Insert Property...";
			this.insertPropertyToolStripMenuItem.Visible = false;
			this.insertPropertyToolStripMenuItem.Click += new System.EventHandler(this.insertPropertyToolStripMenuItem_Click);
			// 
			// insertSystemPropertyToolStripMenuItem
			// 
			this.insertSystemPropertyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentZoneNameToolStripMenuItem});
			this.insertSystemPropertyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("insertSystemPropertyToolStripMenuItem.Image")));
			this.insertSystemPropertyToolStripMenuItem.Name = "insertSystemPropertyToolStripMenuItem";
			this.insertSystemPropertyToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.insertSystemPropertyToolStripMenuItem.Text = "Insert System Property...";
			this.insertSystemPropertyToolStripMenuItem.Visible = false;
			// 
			// currentZoneNameToolStripMenuItem
			// 
			this.currentZoneNameToolStripMenuItem.Name = "currentZoneNameToolStripMenuItem";
			this.currentZoneNameToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.currentZoneNameToolStripMenuItem.Text = "Current Zone Name";
			this.currentZoneNameToolStripMenuItem.Click += new System.EventHandler(this.currentZoneNameToolStripMenuItem_Click);
			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.cutToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.cutToolStripMenuItem.Tag = "cut";
			this.cutToolStripMenuItem.Text = "Cut";
			this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutCopyPasteToClipboard);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.copyToolStripMenuItem.Tag = "copy";
			this.copyToolStripMenuItem.Text = "Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.CutCopyPasteToClipboard);
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.pasteToolStripMenuItem.Tag = "paste";
			this.pasteToolStripMenuItem.Text = "Paste";
			this.pasteToolStripMenuItem.Click += new System.EventHandler(this.CutCopyPasteToClipboard);
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editLinkToolStripMenuItem,
            this.deleteToolStripMenuItem1});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(137, 48);
			this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
			// 
			// editLinkToolStripMenuItem
			// 
			this.editLinkToolStripMenuItem.Name = "editLinkToolStripMenuItem";
			this.editLinkToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.editLinkToolStripMenuItem.Text = "Edit Link...";
			this.editLinkToolStripMenuItem.Click += new System.EventHandler(this.editLinkToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem1
			// 
			this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
			this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
			this.deleteToolStripMenuItem1.Text = "Delete...";
			this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnMsgScript);
			this.groupBox1.Controls.Add(this.txtButtonTwo);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.chkButtonOne);
			this.groupBox1.Controls.Add(this.chkButtonTwo);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.txtButtonOne);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(295, 224);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(269, 295);
			this.groupBox1.TabIndex = 33;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Message Box Buttons";
			// 
			// btnMsgScript
			// 
			this.btnMsgScript.Location = new System.Drawing.Point(17, 241);
			this.btnMsgScript.Name = "btnMsgScript";
			this.btnMsgScript.Size = new System.Drawing.Size(185, 23);
			this.btnMsgScript.TabIndex = 0;
			this.btnMsgScript.Text = "Generate Button Script...";
			this.btnMsgScript.UseVisualStyleBackColor = true;
			this.btnMsgScript.Click += new System.EventHandler(this.btnMsgScript_Click);
			// 
			// txtMessage
			// 
			this.txtMessage.ContextMenuStrip = this.contextMenuStrip1;
			this.txtMessage.Location = new System.Drawing.Point(10, 56);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(554, 162);
			this.txtMessage.TabIndex = 0;
			this.txtMessage.Text = "";
			this.txtMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtMessage_LinkClicked);
			this.txtMessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtMessage_MouseUp);
			// 
			// frmMessageBoxBuilder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(577, 567);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.grpCharacter);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMessageBoxBuilder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MessageBox Builder";
			this.grpCharacter.ResumeLayout(false);
			this.pnlPic.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbCharacter)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// This binds the form to the current action item
		/// </summary>
		private void Bind()
		{
			// Clearing first keeps the stored text from being appended after any existing text.
			txtMessage.Clear();

			if (actionItem.Parameter != null)
				txtMessage.AppendText(actionItem.Parameter.ToString());

			if (actionItem.Source != null)
			{
				// A Source that is not ZMedia leaves the current selection unchanged.
				if (actionItem.Source is ZonesFramework.ZMedia)
					cboMedia.SelectedItem = (ZonesFramework.ZMedia)actionItem.Source;
			}
			else
				cboMedia.SelectedIndex = 0;


			if (actionItem.ParmVars != null)
			{
				foreach (ActionItem.ActionItemParmVar parmVar in actionItem.ParmVars)
				{
					if (parmVar.type == "button1")
					{
						chkButtonOne.Checked = true;
						txtButtonOne.Text = parmVar.displayValue;
					}
					else if(parmVar.type == "button2")
					{
						// Checking Two also checks One through chkButtonTwo_CheckedChanged.
						chkButtonTwo.Checked = true;
						txtButtonTwo.Text = parmVar.displayValue;
					}
				}
			}

		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// A new item is created when the form was opened without one.
			if (actionItem == null)
				actionItem = new ZonesFramework.ActionItem();

			if(chkButtonOne.Checked)
			{
				if(txtButtonOne.Text.Length == 0)
				{
					MessageBox.Show("Please enter the label text for Button One.", "Missing Button Label", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtButtonOne.Focus();
					// Ok closes the dialog only when this handler ends by setting OK.
					DialogResult = DialogResult.None;
					return;
				}
			}

			if(chkButtonTwo.Checked)
			{
				if(txtButtonTwo.Text.Length == 0)
				{
                    MessageBox.Show("Please enter the label text for Button Two.", "Missing Button Label", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtButtonTwo.Focus();
					DialogResult = DialogResult.None;
					return;
				}
			}

			// The action item is written only once the labels are checked, so a refused Ok
			// followed by Cancel leaves it as it was.
			actionItem.EventName = "MessageBox";

			// Index 0 is "<None>", so no media is stored.
			if (cboMedia.SelectedIndex != 0)
				actionItem.Source = (ZonesFramework.ZObject)cboMedia.SelectedItem;
			else
				actionItem.Source = null;

			actionItem.Parameter = txtMessage.Text;

			//clear all the button labels
			actionItem.ParmVars.Clear();

			if(chkButtonOne.Checked)
			{
				ActionItem.ActionItemParmVar ai = new ActionItem.ActionItemParmVar();
				ai.displayValue = txtButtonOne.Text;
				ai.type = "button1";
				actionItem.ParmVars.Add(ai);
			}

			if(chkButtonTwo.Checked)
			{
				ActionItem.ActionItemParmVar ai = new ActionItem.ActionItemParmVar();
				ai.displayValue = txtButtonTwo.Text;
				ai.type = "button2";
				actionItem.ParmVars.Add(ai);
			}
			// Setting DialogResult closes the modal dialog and tells the caller to read
			// actionItem.
			DialogResult = DialogResult.OK;
		}

		private void InsertProperty()
		{
			frmPropertyPicker frmPropPick = new frmPropertyPicker();

			if (frmPropPick.ShowDialog(this) == DialogResult.OK)
			{
				// For an object of type T named N with property P, this shows "%[T.N] P" and
				// references "T.<Id>.P%"; EditLink later parses this reference form.
				string displayText = "%[" + frmPropPick.zObject.GetType().Name + "." + frmPropPick.zObject.Name + "] " + frmPropPick.PropertyName;
				string refText = frmPropPick.zObject.GetType().Name + "." + frmPropPick.zObject.Id.ToString() + "." + frmPropPick.PropertyName + "%";

				txtMessage.InsertLink(displayText, refText, charPos);
				txtMessage.Select(charPos, displayText.Length + refText.Length + 1);
				// Protecting the inserted span stops the user from editing inside the link by
				// typing.
				txtMessage.SelectionProtected = true;
			}

		}


		private void txtMessage_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void cboMedia_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboMedia.SelectedIndex == -1)
				return;


			// "<None>" hides the preview by shrinking it to zero size.
			if (cboMedia.SelectedIndex == 0)
			{
				cboMedia.SelectedIndex = 0;
				pbCharacter.Image = null;
				pbCharacter.Width = 0;
				pbCharacter.Height = 0;
				return;
			}

			ZonesFramework.ZMedia currentMedia = (ZonesFramework.ZMedia)cboMedia.SelectedItem;
			// FindBestObjectFit reads bare media file names from the current folder: the
			// cartridge's, as the Lua event builder makes it.
			if (CartridgeData.Instance.Cartridge.FileName != null)
				Directory.SetCurrentDirectory(Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName));
            ZonesFramework.ZMediaObject mo = ZonesFramework.ZMediaObjectCollection.FindBestObjectFit(currentMedia.ZMediaObjects, MsgBoxPicSize);

			if (mo != null)
			{
				try
				{
					this.cboMedia.SelectedItem = currentMedia;

					//get path of the media file
					String strFileName = "";
					// A bare file name is resolved against the cartridge's folder.
					if (System.IO.Path.GetDirectoryName(mo.Filename) == "")
					{
						string strCurPath = System.IO.Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName);
						strFileName = System.IO.Path.Combine(strCurPath, mo.Filename);
					}
					else
						strFileName = mo.Filename;

					Bitmap newpic = new Bitmap(strFileName);
					
					pbCharacter.Image = newpic;
					this.pbCharacter.Width = MsgBoxPicSize.Width;
					// Width is fixed at 240 while height follows the bitmap; pnlPic's AutoScroll
					// lets a tall image scroll.
					this.pbCharacter.Height = newpic.Height;
				}
				catch
				{
					// Any load failure falls back to "<None>"; this assignment re-enters the
					// handler, which takes the index 0 branch.
					cboMedia.SelectedIndex = 0;
					pbCharacter.Image = null;
					pbCharacter.Width = 0;
					pbCharacter.Height = 0;
				}
			}
			else
			{
				// No object fits, so the selection reverts to "<None>" the same way.
				cboMedia.SelectedIndex = 0;
				pbCharacter.Image = null;
				pbCharacter.Width = 0;
				pbCharacter.Height = 0;
			}

		}

		private void txtMessage_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			currentLinkText = e.LinkText;
			// The menu is placed half the text box's width and height from the form's corner.
			contextMenuStrip2.Show(this, txtMessage.Width/2, txtMessage.Height/2);
		}

		private void EditLink()
		{
			// Expects link text of the form "display#Type.Guid.Property%": after splitting, parts2
			// holds the type name, the Guid and the property with its trailing '%' removed.
			string currentDisplayText = currentLinkText;

			// Parse the current display text into its parts
			string[] parts = currentDisplayText.Split(new string[] { "#" },
				StringSplitOptions.RemoveEmptyEntries);

			string[] parts2 = parts[1].Split(new string[] { "." },
				StringSplitOptions.RemoveEmptyEntries);

			// Create a new frmPropertyPicker form and send it the data from
			// the parts of the displayText
			frmPropertyPicker frmPropPick = new frmPropertyPicker(parts2[0], new Guid(parts2[1]), parts2[2].Replace("%", ""));
			if (frmPropPick.ShowDialog(this) == DialogResult.OK)
			{
				string displayText= "%[" + frmPropPick.zObject.GetType().Name + "." + frmPropPick.zObject.Name + "] " + frmPropPick.PropertyName;
				string refText = frmPropPick.zObject.GetType().Name + "." + frmPropPick.zObject.Id.ToString() + "." + frmPropPick.PropertyName + "%";

				// Find returns the first match from the start, so when the same link appears
				// twice, the first copy is replaced.
				int index = txtMessage.Find(currentLinkText, 0, txtMessage.Text.Length, RichTextBoxFinds.None);

				if (index != -1)
				{
					// Select this entire text
					txtMessage.Select(index, currentLinkText.Length);

					// Set it to not be protected (even those this text isn't really protected right now,
					// it might be and we want to be able to delete it)
					txtMessage.SelectionProtected = false;

					// Set the selected text to blank
					txtMessage.SelectedText = "";

					txtMessage.InsertLink(displayText, refText, index);
					txtMessage.Select(index, displayText.Length + refText.Length + 1);
					txtMessage.SelectionProtected = true;
				}
			}
		}

		private int FindLink(string link)
		{
			int index = txtMessage.Text.IndexOf(link);
			return index;
		}

        private void txtMessage_MouseUp( object sender, MouseEventArgs e )
        {
            if( e.Button == MouseButtons.Right )
            {
                // Only a right-click moves the insertion point, so menu inserts land where the
                // user right-clicked.
                charPos = txtMessage.GetCharIndexFromPosition( new Point( e.X, e.Y ) );
            }
        }

		private void insertPropertyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			InsertProperty();
		}

		private void editLinkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditLink();
		}

		private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(this, "Delete the selected Text?",
				"Delete Text", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			if (result == DialogResult.Yes)
			{
				// As in EditLink, the first occurrence of the link text is removed.
				int index = txtMessage.Find(currentLinkText, 0, txtMessage.Text.Length, RichTextBoxFinds.None);

				if (index != -1)
				{
					// Select this entire text
					txtMessage.Select(index, currentLinkText.Length);

					// Set it to not be protected (even those this text isn't really protected right now,
					// it might be and we want to be able to delete it)
					txtMessage.SelectionProtected = false;

					// Set the selected text to blank
					txtMessage.SelectedText = "";
				}
			}
		}

		private void currentZoneNameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Builds display "%[Current Zone.Name] Name" and reference
			// "SystemProperty.CurrentZoneName.Name%"; the "SystemProperty" text makes
			// contextMenuStrip2_Opening disable Edit for this link.
			string displayText= "%[Current Zone." + "Name" + "] " + "Name";
			string refText = "SystemProperty.CurrentZoneName." + "Name" + "%";
		
			txtMessage.InsertLink(displayText, refText, this.charPos);

			txtMessage.Select(charPos, displayText.Length + refText.Length + 1);
			txtMessage.SelectionProtected = true;
		}

		private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the SelectedText text contains certain text, we know it's a System Property, and we do
			// not want to allow them to edit a System Property, so we disable the Edit feature of the
			// context menu strip.
			if (currentLinkText.Contains("SystemProperty"))
			{
				editLinkToolStripMenuItem.Enabled = false;
			}
			else
			{
				editLinkToolStripMenuItem.Enabled = true;
			}
		}

		private void CutCopyPasteToClipboard(object sender, EventArgs e)
		{
			string cmd ="";

			// The sender needs to be a ToolStripMenuItem
			if (sender is ToolStripDropDownItem)
			{
				// The designer sets the Tags to "cut", "copy" and "paste"; any other sender leaves
				// cmd empty and no case runs.
				cmd = ((ToolStripDropDownItem)sender).Tag.ToString();
			}

			switch(cmd)
			{
				case "cut":
				{
					if (txtMessage.SelectedText.Length > 0)
					{
						Clipboard.SetText(txtMessage.SelectedText, TextDataFormat.UnicodeText);
						txtMessage.SelectedText = "";
					}
					break;
				}
				case "copy":
				{
					if (txtMessage.SelectedText.Length > 0)
					{
						Clipboard.SetText(txtMessage.SelectedText, TextDataFormat.UnicodeText);
					}
					break;
				}
				case "paste":
				{
					string text = Clipboard.GetText(TextDataFormat.UnicodeText);

					// An empty clipboard leaves the selection untouched.
					if (text.Length > 0)
					{
						txtMessage.SelectedText = text;
					}
					break;
				}
			}
		}

		private void chkButtonTwo_CheckedChanged(object sender, EventArgs e)
		{
			// Button Two implies Button One; together with chkButtonOne_CheckStateChanged, Two can
			// never be checked alone.
			if(chkButtonTwo.Checked)
				chkButtonOne.Checked = true;

		}

		private void btnMsgScript_Click(object sender, EventArgs e)
		{
			// The counter is raised before use so each callback name is unique: if cblastused is
			// 3, the name is "MsgBoxCB4", and a cancel lowers it back to 3 so the number is used
			// again.
			CartridgeData.Instance.cblastused++;
			ZonesFramework.ZMessageBox zmb = new ZonesFramework.ZMessageBox("MsgBoxCB" + CartridgeData.Instance.cblastused.ToString());

			// Both -1 and 0 mean no media is chosen.
			if (cboMedia.SelectedIndex != -1 && cboMedia.SelectedIndex != 0)
				zmb.MediaId = ((ZonesFramework.ZMedia)cboMedia.SelectedItem).Id;

			//add button names
			if (chkButtonOne.Checked && chkButtonTwo.Checked)
			{
				zmb.Buttons = new string[]{txtButtonOne.Text,txtButtonTwo.Text };
			}
			else if (chkButtonOne.Checked)
			{
				zmb.Buttons = new string[] { txtButtonOne.Text };
			}

			zmb.MessageText = txtMessage.Text;
            // The header is the functions label, then ".MsgBoxCB4 = " in the example above.
            zmb.LuaScriptHeader = MsgBoxCBFuncsLabel + "." + zmb.Name.Trim() + " = ";  
			ZonesAuthor.templatebuilder.frmLuaEventBuilder frmEditor = new ZonesAuthor.templatebuilder.frmLuaEventBuilder(zmb);
            
			
			if (frmEditor.ShowDialog(this) == DialogResult.OK)
			{
				if (actionItem == null)
					actionItem = new ZonesFramework.ActionItem();
				
				// Only Target is set here; text, media and buttons are stored when Ok is pressed.
				actionItem.Target = zmb;

                CartridgeData.Instance.ZMessageBoxList.Add(zmb);
			}
			else
				CartridgeData.Instance.cblastused--;
		}

		private void chkButtonOne_CheckStateChanged(object sender, EventArgs e)
		{
			// Unchecking One also clears Two and its label, so no orphaned second label remains.
			if (chkButtonOne.Checked == false)
			{
				chkButtonTwo.Checked = false;
				txtButtonTwo.Text = "";
			}

		}
	}
}
