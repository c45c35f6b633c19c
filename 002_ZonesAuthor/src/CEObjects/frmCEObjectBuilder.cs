/*
 * Dialog that creates or edits a CEObject for a Cartridge or Zone: a name, a description,
 * rich-text content with embedded property links, and an optional media item previewed at up to
 * 240x140. The one-argument constructor starts blank, while the two-argument one calls Bind, which
 * rebuilds protected links from the saved '%'-delimited content. A right-click menu inserts
 * property links at the clicked character, and clicking a link opens a second menu to edit or
 * delete it, both of which find the link by its full text. Ok writes the fields back, attaching a
 * newly created CEObject to the Cartridge's or Zone's CEObjects, and closes the dialog only when a
 * name is given.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ZonesFramework;
using ZonesAuthor.usercontrols;
using ZonesAuthor.conditionbuilder;
namespace ZonesAuthor.CEObjects
{
	public class frmCEObjectBuilder : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null until Ok creates one for a new entry; once Ok succeeds it holds the created or
		/// edited object.
		/// </summary>
		public CEObject ceObject=null;
		/// <summary>
		/// Preview size handed to FindBestObjectFit; it matches pbCharacter's 240x140 box.
		/// </summary>
		private Size CEPicSize=new Size(240,140);
		private ZObject zObject=null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblObject;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.GroupBox grpCharacter;
		private System.Windows.Forms.Label lblMaxFit;
		private System.Windows.Forms.Label lblBestFit;
		private System.Windows.Forms.ComboBox cboMedia;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cboCharacters;
		private System.Windows.Forms.PictureBox pbCharacter;
		private Point contextMenuLocation;
		/// <summary>
		/// Character index under the last right-click in txtContent, where the insert menu items
		/// place their links; -1 until a right-click happens.
		/// </summary>
		private int charPos=-1;
		private Point linkLocation;
		/// <summary>
		/// Full text of the last clicked link, which the edit and delete actions search for to find
		/// that link again.
		/// </summary>
		private string currentLinkText;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem insertPropertyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insertSystemPropertyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem currentZoneNameToolStripMenuItem;
		private ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx txtContent;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		private System.Windows.Forms.ToolStripMenuItem editLinkToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmCEObjectBuilder(ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.zObject=zObject;
			lblObject.Text="Object: "+this.zObject.Name;
			LoadCombos();
		}

		/// <summary>
		/// Edit mode: Bind reads both fields, so they are assigned before it runs.
		/// </summary>
		public frmCEObjectBuilder(CEObject ceObject, ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.ceObject=ceObject;
			this.zObject=zObject;
			LoadCombos();
			Bind();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblObject = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnImport = new System.Windows.Forms.Button();
			this.grpCharacter = new System.Windows.Forms.GroupBox();
			this.lblMaxFit = new System.Windows.Forms.Label();
			this.lblBestFit = new System.Windows.Forms.Label();
			this.cboMedia = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cboCharacters = new System.Windows.Forms.ComboBox();
			this.pbCharacter = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.insertPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.insertSystemPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.currentZoneNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.txtContent = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();
			this.grpCharacter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbCharacter)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(344, 512);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(248, 512);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(448, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "Add Extended Information to an Object";
			// 
			// lblObject
			// 
			this.lblObject.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblObject.Location = new System.Drawing.Point(16, 32);
			this.lblObject.Name = "lblObject";
			this.lblObject.Size = new System.Drawing.Size(392, 23);
			this.lblObject.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 11;
			this.label2.Text = "Name:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(16, 144);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDescription.Size = new System.Drawing.Size(328, 96);
			this.txtDescription.TabIndex = 14;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 123);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "Description(Doesn\'t show)";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(16, 88);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(328, 20);
			this.txtName.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 262);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(208, 16);
			this.label4.TabIndex = 15;
			this.label4.Text = "Content(Shows in the Player Program)";
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(368, 88);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(75, 23);
			this.btnImport.TabIndex = 17;
			this.btnImport.Text = "Import...";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// grpCharacter
			// 
			this.grpCharacter.Controls.Add(this.lblMaxFit);
			this.grpCharacter.Controls.Add(this.lblBestFit);
			this.grpCharacter.Controls.Add(this.cboMedia);
			this.grpCharacter.Controls.Add(this.label6);
			this.grpCharacter.Controls.Add(this.label7);
			this.grpCharacter.Controls.Add(this.cboCharacters);
			this.grpCharacter.Controls.Add(this.pbCharacter);
			this.grpCharacter.Location = new System.Drawing.Point(464, 136);
			this.grpCharacter.Name = "grpCharacter";
			this.grpCharacter.Size = new System.Drawing.Size(280, 360);
			this.grpCharacter.TabIndex = 33;
			this.grpCharacter.TabStop = false;
			// 
			// lblMaxFit
			// 
			this.lblMaxFit.Location = new System.Drawing.Point(24, 304);
			this.lblMaxFit.Name = "lblMaxFit";
			this.lblMaxFit.Size = new System.Drawing.Size(240, 16);
			this.lblMaxFit.TabIndex = 6;
			// 
			// lblBestFit
			// 
			this.lblBestFit.Location = new System.Drawing.Point(24, 328);
			this.lblBestFit.Name = "lblBestFit";
			this.lblBestFit.Size = new System.Drawing.Size(240, 16);
			this.lblBestFit.TabIndex = 5;
			// 
			// cboMedia
			// 
			this.cboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMedia.Location = new System.Drawing.Point(8, 104);
			this.cboMedia.Name = "cboMedia";
			this.cboMedia.Size = new System.Drawing.Size(240, 21);
			this.cboMedia.TabIndex = 4;
			this.cboMedia.SelectedIndexChanged += new System.EventHandler(this.cboMedia_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(184, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "Choose a Character or Item";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(144, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "Choose Media";
			// 
			// cboCharacters
			// 
			this.cboCharacters.DisplayMember = "Name";
			this.cboCharacters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCharacters.Location = new System.Drawing.Point(8, 48);
			this.cboCharacters.Name = "cboCharacters";
			this.cboCharacters.Size = new System.Drawing.Size(200, 21);
			this.cboCharacters.TabIndex = 0;
			this.cboCharacters.SelectedIndexChanged += new System.EventHandler(this.cboCharacters_SelectedIndexChanged);
			// 
			// pbCharacter
			// 
			this.pbCharacter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbCharacter.Location = new System.Drawing.Point(16, 152);
			this.pbCharacter.Name = "pbCharacter";
			this.pbCharacter.Size = new System.Drawing.Size(240, 140);
			this.pbCharacter.TabIndex = 1;
			this.pbCharacter.TabStop = false;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertPropertyToolStripMenuItem,
            this.insertSystemPropertyToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(198, 48);
			// 
			// insertPropertyToolStripMenuItem
			// 
			this.insertPropertyToolStripMenuItem.Name = "insertPropertyToolStripMenuItem";
			this.insertPropertyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
			this.insertPropertyToolStripMenuItem.Text = "Insert Property...";
			this.insertPropertyToolStripMenuItem.Click += new System.EventHandler(this.insertPropertyToolStripMenuItem_Click);
			// 
			// insertSystemPropertyToolStripMenuItem
			// 
			this.insertSystemPropertyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentZoneNameToolStripMenuItem});
			this.insertSystemPropertyToolStripMenuItem.Name = "insertSystemPropertyToolStripMenuItem";
			this.insertSystemPropertyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
			this.insertSystemPropertyToolStripMenuItem.Text = "Insert System Property";
			// 
			// currentZoneNameToolStripMenuItem
			// 
			this.currentZoneNameToolStripMenuItem.Name = "currentZoneNameToolStripMenuItem";
			this.currentZoneNameToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.currentZoneNameToolStripMenuItem.Text = "Current Zone Name";
			this.currentZoneNameToolStripMenuItem.Click += new System.EventHandler(this.currentZoneNameToolStripMenuItem_Click);
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editLinkToolStripMenuItem,
            this.deleteToolStripMenuItem});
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
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.deleteToolStripMenuItem.Text = "Delete...";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// txtContent
			// 
			this.txtContent.ContextMenuStrip = this.contextMenuStrip1;
			this.txtContent.HideSelection = false;
			this.txtContent.Location = new System.Drawing.Point(16, 281);
			this.txtContent.Name = "txtContent";
			this.txtContent.Size = new System.Drawing.Size(442, 215);
			this.txtContent.TabIndex = 34;
			this.txtContent.Text = "";
			this.txtContent.LinkClicked += new LinkClickedEventHandler(this.txtContent_LinkClicked);
			this.txtContent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtContent_MouseUp);
			// 
			// frmCEObjectBuilder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(754, 542);
			this.Controls.Add(this.grpCharacter);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.txtContent);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblObject);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmCEObjectBuilder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Extended Object Builder";
			this.grpCharacter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbCharacter)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void LoadCombos()
		{
			// Index 0 is an empty entry so the user can pick nothing; characters follow it, then
			// items.
			cboCharacters.Items.Add("");
			foreach(Character character in CartridgeData.Instance.Cartridge.Characters)
				cboCharacters.Items.Add(character);
			foreach(Item item in CartridgeData.Instance.Cartridge.Items)
				cboCharacters.Items.Add(item);
			foreach(ZMedia media in CartridgeData.Instance.Cartridge.Media)
				cboMedia.Items.Add(media);
			lblMaxFit.Text="Maximum: "+CEPicSize.Width.ToString()+"x"+CEPicSize.Height.ToString();
		}

		private void Bind()
		{
			txtName.Text=ceObject.Name;
			txtDescription.Text=ceObject.Description;
			if(ceObject.Content!=null)
			{
				// Links are saved between '%' delimiters, so splitting on '%' puts each link in
				// its own part. "Hi %[Zone.Park] Name#Zone.<id>.Name% !" splits into "Hi ", the
				// link, and " !". A part with brackets but no '#' is appended as plain text, and a
				// '%' between two plain parts is put back.
				string pattern=ceObject.Content;
				string[] parts=pattern.Split(Convert.ToChar("%"));
				bool sepBefore=false;
				foreach(string part in parts)
					if((!part.Contains("[") && !part.Contains("]")) || !part.Contains("#"))
					{
						txtContent.AppendText(sepBefore ? "%"+part : part);
						sepBefore=true;
					}
					else if(part.Contains("#"))
					{
						string[] property=part.Split(Convert.ToChar("#"));
						sepBefore=false;
						// Split removed the '%' delimiters, so they are put back on both ends;
						// this keeps the shape that Ok saves through txtContent.Text.
						string link="%"+property[0];
						string text=property[1]+"%";
						int ss=txtContent.Text.Length;
						txtContent.InsertLink(link,text,txtContent.Text.Length);
						// The selection spans the link and text plus one more character;
						// protecting it stops the user from typing inside the link.
						txtContent.Select(ss,link.Length+text.Length+1);
						txtContent.SelectionProtected=true;
					}
			}
			lblObject.Text="Object: "+zObject.Name;
			// Guid.Empty means no media; setting SelectedItem raises
			// cboMedia_SelectedIndexChanged, which loads the preview.
			if(ceObject.MediaId!=Guid.Empty)
				cboMedia.SelectedItem=CartridgeData.Instance.Cartridge.Media[ceObject.MediaId];
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(txtName.Text.Equals(""))
			{
				MessageBox.Show("Name Required","Required Field",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				txtName.Focus();
				// Ok closes the dialog only when this handler ends by setting OK.
				DialogResult=DialogResult.None;
			}
			else
			{
				// New entry: it is created and attached only when the owner is a Cartridge or
				// Zone. The fields are assigned again below, a step the edit path shares.
				if(ceObject==null)
				{
					ceObject=new CEObject();
					ceObject.Name=txtName.Text;
					ceObject.Description=txtDescription.Text;
					ceObject.Content=txtContent.Text;
					if(zObject is Cartridge)
						((Cartridge)zObject).CEObjects.Add(ceObject);
					if(zObject is Zone)
						((Zone)zObject).CEObjects.Add(ceObject);
				}
				ceObject.Name=txtName.Text;
				ceObject.Description=txtDescription.Text;
				ceObject.Content=txtContent.Text;
				// Only a selected media item writes MediaId; otherwise the stored value stays as
				// it was.
				if(cboMedia.SelectedIndex!=-1)
					ceObject.MediaId=((ZMedia)cboMedia.SelectedItem).Id;
				DialogResult=DialogResult.OK;
			}
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// Copies the picked object's name and description into the fields; content and media
			// are left as they are.
			ArrayList objects=Cartridge.GetZObjects();
			frmObjectPicker picker=new frmObjectPicker(objects);
			if(picker.ShowDialog(this)==DialogResult.OK)
			{
				txtName.Text=picker.zObject.Name;
				txtDescription.Text=picker.zObject.Description;
			}
		}

		private void menuInsertObject_Click(object sender, System.EventArgs e)
		{
			ArrayList objects=Cartridge.GetZObjects();
			frmObjectPicker picker=new frmObjectPicker(objects);
			if(picker.ShowDialog(this)==DialogResult.OK)
			{
				// Appends a token such as "#Zone.Park#" to the end of the content, whatever the
				// caret position.
				txtContent.Text=txtContent.Text+"#"+picker.zObject.GetType().Name+"."+picker.zObject.Name+"#";
			}
		}

		private void menuInsertProperty_Click(object sender, System.EventArgs e)
		{
			frmPropertyPicker picker=new frmPropertyPicker();
			if(picker.ShowDialog(this)==DialogResult.OK)
				txtContent.Text=txtContent.Text+"#"+picker.zObject.Name+"."+picker.PropertyName+"#";
		}

		private void cboCharacters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pbCharacter.Image=null;
			if(cboCharacters.SelectedIndex!=-1)
			{
				// The empty entry at index 0 only clears the preview and leaves the media combo
				// unchanged.
				if(cboCharacters.SelectedIndex!=0)
				{
					ZObject zObject=(ZObject)cboCharacters.SelectedItem;
					if(zObject.MediaId!=Guid.Empty)
					{
						ZMedia media=CartridgeData.Instance.Cartridge.Media[zObject.MediaId];
						// Picks the media variant that best fits 240x140; null means no variant
						// fits.
						ZMediaObject mediaObject=ZMediaObjectCollection.FindBestObjectFit(media.ZMediaObjects,CEPicSize);
						if(mediaObject!=null)
						{
							try
							{
								// When the selection changes, this also raises
								// cboMedia_SelectedIndexChanged, which loads the same picture
								// again.
								cboMedia.SelectedItem=media;
								pbCharacter.Image=new Bitmap(mediaObject.Filename);
								lblBestFit.Text="Best Fit: "+ZMediaObject.Size(mediaObject);
							}
							catch
							{
								// Any failure, such as an image file that can't be read, resets
								// the media choice and the preview without showing an error.
								cboMedia.SelectedIndex=-1;
								pbCharacter.Image=null;
								lblBestFit.Text="";
							}
						}
						else
						{
							cboMedia.SelectedIndex=-1;
							pbCharacter.Image=null;
							lblBestFit.Text="";
						}
					}
				}
			}
		}

		private void cboMedia_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cboMedia.SelectedIndex!=-1)
			{
				ZMedia media=(ZMedia)cboMedia.SelectedItem;
				
				ZMediaObject mediaObject=ZMediaObjectCollection.FindBestObjectFit(media.ZMediaObjects,CEPicSize);
				if(mediaObject!=null)
				{
					try
					{
						// Re-selecting the current item leaves the index unchanged, so it does not
						// re-enter this handler; resetting to -1 below does re-enter it, but -1 is
						// ignored.
						cboMedia.SelectedItem=media;
						pbCharacter.Image=new Bitmap(mediaObject.Filename);
						lblBestFit.Text="Best Fit: "+ZMediaObject.Size(mediaObject);
					}
					catch
					{
						cboMedia.SelectedIndex=-1;
						pbCharacter.Image=null;
						lblBestFit.Text="";
					}
				}
				else
				{
					cboMedia.SelectedIndex=-1;
					pbCharacter.Image=null;
					lblBestFit.Text="";
				}
			}
		}

		private void txtContent_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			currentLinkText=e.LinkText;
			// The point is in form coordinates: half the box's width across, at the box's vertical
			// middle.
			contextMenuStrip2.Show(this,new Point(txtContent.Width/2,txtContent.Top+txtContent.Height/2));
		}

		private void insertPropertyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			InsertProperty();
		}

		private void currentZoneNameToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Fixed link to the current zone's name; its target starts with "SystemProperty",
			// which contextMenuStrip2_Opening checks to disable editing.
			string link="%["+"Current Zone"+"."+"Name"+"] "+"Name";
			string text="SystemProperty"+"."+"CurrentZoneName"+"."+"Name"+"%";
			txtContent.InsertLink(link,text,charPos);
			txtContent.Select(charPos,link.Length+text.Length+1);
			txtContent.SelectionProtected=true;		
		}

		private void editLinkToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			EditLink();
		}

		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DialogResult result=MessageBox.Show(this,"Delete the selected Text?",
				"Delete Text",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if(result==DialogResult.Yes)
			{
				// Find returns the first match, so when two links are identical the earlier one is
				// removed.
				int ss=txtContent.Find(currentLinkText,0,txtContent.Text.Length,RichTextBoxFinds.None);
				if(ss!=-1)
				{
					txtContent.Select(ss,currentLinkText.Length);
					// Protected text can't be changed, so protection is lifted before the
					// selection is replaced with nothing.
					txtContent.SelectionProtected=false;
					txtContent.SelectedText="";
				}
			}
		}

		private void InsertProperty()
		{
			frmPropertyPicker picker=new frmPropertyPicker();
			if(picker.ShowDialog(this)==DialogResult.OK)
			{
				// Picking property Name on Zone "Park" gives the link "%[Zone.Park] Name" and the
				// text "Zone.<id>.Name%", the shape that Bind and EditLink parse.
				string link="%["+picker.zObject.GetType().Name+"."+picker.zObject.Name+"] "+picker.PropertyName;
				string text=picker.zObject.GetType().Name+"."+picker.zObject.Id.ToString()+"."+picker.PropertyName+"%";
				txtContent.InsertLink(link,text,charPos);
				txtContent.Select(charPos,link.Length+text.Length+1);
				txtContent.SelectionProtected=true;
			}
		}

		private void txtContent_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Right)
			{
				// Saves the clicked character for the insert actions, which run after the menu
				// item is chosen.
				charPos=txtContent.GetCharIndexFromPosition(new Point(e.X,e.Y));
				contextMenuLocation=new Point(e.X,e.Y);
			}
			else
				linkLocation=new Point(e.X,txtContent.Top+e.Y);
		}

		private void EditLink()
		{
			string text=currentLinkText;
			// For "%[Zone.Park] Name#Zone.<id>.Name%", values[1] is "Zone.<id>.Name%". Splitting
			// that on '.' gives "Zone", the id and "Name%", and the '%' is then stripped from the
			// last part. A Guid string separates its groups with hyphens, so the id stays whole.
			string[] values=text.Split(new string[] {"#"},StringSplitOptions.RemoveEmptyEntries);
			string[] ids=values[1].Split(new string[] {"."},StringSplitOptions.RemoveEmptyEntries);
			frmPropertyPicker picker=new frmPropertyPicker(ids[0],new Guid(ids[1]),ids[2].Replace("%",""));
			if(picker.ShowDialog(this)==DialogResult.OK)
			{
				string link="%["+picker.zObject.GetType().Name+"."+picker.zObject.Name+"] "+picker.PropertyName;
				string linktext=picker.zObject.GetType().Name+"."+picker.zObject.Id.ToString()+"."+picker.PropertyName+"%";

				// The old link is located by its text, removed, and the new link is inserted and
				// protected at the same index.
				int ss=txtContent.Find(currentLinkText,0,txtContent.Text.Length,RichTextBoxFinds.None);
				if(ss!=-1)
				{
					txtContent.Select(ss,currentLinkText.Length);
					txtContent.SelectionProtected=false;
					txtContent.SelectedText="";
					txtContent.InsertLink(link,linktext,ss);
					txtContent.Select(ss,link.Length+linktext.Length+1);
					txtContent.SelectionProtected=true;
				}
			}
		}

		private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A SystemProperty link holds a name, not a Guid, in the id position, which EditLink
			// would try to parse as a Guid; so only Delete stays enabled for such links.
			if(currentLinkText.Contains("SystemProperty"))
				editLinkToolStripMenuItem.Enabled=false;
			else
				editLinkToolStripMenuItem.Enabled=true;
		}
	}

}
