/*
 * Lists trigger templates for one element type so the user can pick an event, and returns the pick
 * in selectedTemplate. The base constructor adds the matching templates under a group named after
 * the element type. The overload chains to it and, for an Item or a Character, adds one
 * synthesized template for each custom command of that object. The OK button starts disabled and
 * is enabled by the first list selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ZonesFramework;

namespace ZonesAuthor.templatebuilder
{
	public class frmTriggerSelect : System.Windows.Forms.Form
	{
		#region Declarations
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblTrigger;
		private System.Windows.Forms.ListView lstEvents;
		private System.Windows.Forms.ColumnHeader templateText;
		/// <summary>
		/// Set only by the list handler, so it stays null if the dialog is cancelled before any
		/// pick.
		/// </summary>
		public TemplateData selectedTemplate; 
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		} 
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTrigger = new System.Windows.Forms.Label();
			this.lstEvents = new System.Windows.Forms.ListView();
			this.templateText = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(181, 404);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Ok";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(262, 404);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Available Events for ";
			// 
			// lblTrigger
			// 
			this.lblTrigger.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTrigger.Location = new System.Drawing.Point(13, 329);
			this.lblTrigger.Name = "lblTrigger";
			this.lblTrigger.Size = new System.Drawing.Size(500, 62);
			this.lblTrigger.TabIndex = 4;
			this.lblTrigger.Text = "No Event Selected";
			// 
			// lstEvents
			// 
			this.lstEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.templateText});
			this.lstEvents.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstEvents.HideSelection = false;
			this.lstEvents.Location = new System.Drawing.Point(13, 43);
			this.lstEvents.MultiSelect = false;
			this.lstEvents.Name = "lstEvents";
			this.lstEvents.Size = new System.Drawing.Size(500, 271);
			this.lstEvents.TabIndex = 5;
			this.lstEvents.UseCompatibleStateImageBehavior = false;
			this.lstEvents.View = System.Windows.Forms.View.Details;
			this.lstEvents.SelectedIndexChanged += new System.EventHandler(this.lstEvents_SelectedIndexChanged);
			// 
			// templateText
			// 
			this.templateText.Width = 493;
			// 
			// frmTriggerSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(525, 434);
			this.Controls.Add(this.lstEvents);
			this.Controls.Add(this.lblTrigger);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTriggerSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select an Event";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructors
		public frmTriggerSelect(List<TemplateData> tlist, Template.elementType elementType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ListViewGroup groupType = new ListViewGroup(elementType.ToString(), HorizontalAlignment.Left);
			this.lstEvents.Groups.Add(groupType);
			foreach(TemplateData data in tlist)
			{
				// Only Triggers templates of exactly this element type are shown; all other
				// entries in tlist are ignored.
				if(data.TType == Template.templateType.Triggers && data.EType == elementType)
				{
					ListViewItem lItem = new ListViewItem(data.TemplateText, 0, groupType);
					lItem.Tag = data;
					lItem.SubItems.Add(data.TemplateText);
					lstEvents.Items.Add(lItem);

				}
			}
			lstEvents.Focus();
		}

		/// <summary>
		/// Objects other than Item and Character get only the base templates.
		/// </summary>
		public frmTriggerSelect(List<TemplateData> tlist, Template.elementType elementType, ZObject zObject) : this(tlist, elementType)
		{
			if(zObject is ZonesFramework.Item)
			{
				ListViewGroup custgroupType = new ListViewGroup("Custom Conditions based on Commands", HorizontalAlignment.Left);
				this.lstEvents.Groups.Add(custgroupType);
				foreach(ZCommand z in ((Item)zObject).ZCommands)
				{
					if(z.Custom)
					{
						TemplateData data = new TemplateData();
						data.Key = z.Text;
						data.CustomId = z.Id;
						// Plain commands get the Command key. Commands used with another object
						// get CommandWith plus two links.
						if(!z.CmdWith)
						{
							data.InternalKey = "Command";
							data.Sentence = "When [Custom Command] "+ z.Text + " occurs";
							data.TemplateText = "When [Custom Command] "+ z.Text + " occurs";
						}
						else
						{
							data.InternalKey = "CommandWith";
							// Sentence carries the {item, character} placeholder, while
							// TemplateText is the readable form shown in the list and the label.
							data.Sentence = "When [Custom CommandWith] "+ z.Text + " occurs with {item, character}";
							data.TemplateText = "When [Custom CommandWith] "+ z.Text + " occurs with another item or character";
							// LinkData, LinkObjectType and LinkPropertyOnly grow in step, so index
							// 0 in each of the three lists describes the item link and index 1 the
							// character link.
							data.LinkData.Add("item"); data.LinkObjectType.Add("Item"); data.LinkPropertyOnly.Add(false);
							data.LinkData.Add("character"); data.LinkObjectType.Add("Character"); data.LinkPropertyOnly.Add(false);
						}
						ListViewItem lItem = new ListViewItem(data.TemplateText, 0, custgroupType);
						lItem.Tag = data;
						lItem.SubItems.Add(data.TemplateText);
						lstEvents.Items.Add(lItem);
					}
				}
			}
			else if(zObject is ZonesFramework.Character)
			{
				ListViewGroup custgroupType = new ListViewGroup("Custom Conditions based on Commands", HorizontalAlignment.Left);
				this.lstEvents.Groups.Add(custgroupType);
				// Built the same way as in the Item branch, but fed from the character's commands.
				foreach(ZCommand z in ((Character)zObject).ZCommands)
				{
					if(z.Custom)
					{
						TemplateData data = new TemplateData();
						data.Key = z.Text;
						data.CustomId = z.Id;
						if(!z.CmdWith)
						{
							data.InternalKey = "Command";
							data.Sentence = "When [Custom Command] "+ z.Text + " occurs";
							data.TemplateText = "When [Custom Command] "+ z.Text + " occurs";
						}
						else
						{
							data.InternalKey = "CommandWith";
							data.Sentence = "When [Custom CommandWith] "+ z.Text + " occurs with {item, character}";
							data.TemplateText = "When [Custom CommandWith] "+ z.Text + " occurs with another item or character";
							data.LinkData.Add("item"); data.LinkObjectType.Add("Item"); data.LinkPropertyOnly.Add(false);
							data.LinkData.Add("character"); data.LinkObjectType.Add("Character"); data.LinkPropertyOnly.Add(false);
						}
						ListViewItem lItem = new ListViewItem(data.TemplateText, 0, custgroupType);
						lItem.Tag = data;
						lItem.SubItems.Add(data.TemplateText);
						lstEvents.Items.Add(lItem);
					}
				}
			}
		} 
		#endregion

		private void lstEvents_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An empty selection changes nothing, so the last chosen template and the enabled OK
			// button stay as they were.
			if(this.lstEvents.SelectedIndices.Count > 0)
			{
				this.lblTrigger.Text = ((TemplateData)this.lstEvents.SelectedItems[0].Tag).TemplateText;
				selectedTemplate = ((TemplateData)this.lstEvents.SelectedItems[0].Tag);
				this.button1.Enabled = true;
			}
		}
	}
}
