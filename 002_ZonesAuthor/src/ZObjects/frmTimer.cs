/*
 * A modal dialog that creates a new ZTimer or edits an existing one. The shared uBaseAttributes
 * control holds the name, description, media, icon and visibility, and the two radio buttons and
 * seconds box hold the timer mode and length. The edit path loads the object's values into the
 * controls through BindData. On Ok, ValidateFields runs first; if it passes, btnOk_Click adds a
 * new timer to the cartridge, copies the fields back into the object, stores the seconds as
 * milliseconds, and renames the object in the script when an existing timer's name changed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Summary description for Timer.
	/// </summary>
	public class frmTimer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Either the fresh ZTimer built by the parameterless constructor or the object passed in
		/// for editing; btnOk_Click writes the form's values into it.
		/// </summary>
		private ZonesFramework.ZObject zObject;
		/// <summary>
		/// True only on the create path; it decides whether Ok appends the timer to the cartridge
		/// and whether the script rename step is skipped.
		/// </summary>
		private bool adding;
		private ZonesAuthor.usercontrols.uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbInterval;
		private System.Windows.Forms.RadioButton rbDuration;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtSeconds;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Name the object had when the dialog opened, used to skip the duplicate check for an
		/// unchanged name and to find the old identifier in the script; stays empty for a new
		/// timer.
		/// </summary>
		private string oldname = "";
		/// <summary>
		/// This constructor is used to create a Timer from scratch.
		/// </summary>
		public frmTimer()
		{
			InitializeComponent();
			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});

			// The designer checks rbInterval before attaching its CheckedChanged handler, so no
			// event sets this text and the label would otherwise stay blank.
			lblType.Text = "Choose the number of seconds to cause a tick.";
			zObject = new ZonesFramework.ZTimer();
			adding = true;
			uBaseAttributes1.SetZObject(zObject);
			uBaseAttributes1.SetTabOverrides(new bool[] {false, true});
			uBaseAttributes1.SetVisibleOverride(false);
		}
		/// <summary>
		/// This constructor is used to edit an existing Timer.
		/// </summary>
		public frmTimer(ZonesFramework.ZObject zObject)
		{
			InitializeComponent();
			this.zObject = zObject;
			oldname = zObject.Name;
			uBaseAttributes1.SetOverrides(new bool[] {false, false, false, false});
			uBaseAttributes1.SetTabOverrides(new bool[] {false, true});
			uBaseAttributes1.SetVisibleOverride(false);
			BindData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if( components != null )
					components.Dispose();
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTimer));
			this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbDuration = new System.Windows.Forms.RadioButton();
			this.rbInterval = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtSeconds = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// uBaseAttributes1
			// 
			this.uBaseAttributes1.Alias = null;
			this.uBaseAttributes1.Alt = null;
			this.uBaseAttributes1.Conditions = null;
			this.uBaseAttributes1.Description = null;
			this.uBaseAttributes1.Giveable = false;
			this.uBaseAttributes1.IconId = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Inventory = null;
			this.uBaseAttributes1.Location = new System.Drawing.Point(16, 16);
			this.uBaseAttributes1.MediaId = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.uBaseAttributes1.Moveable = false;
			this.uBaseAttributes1.Name = "uBaseAttributes1";
			this.uBaseAttributes1.ObjName = "";
			this.uBaseAttributes1.Prefix = null;
			this.uBaseAttributes1.Size = new System.Drawing.Size(624, 282);
			this.uBaseAttributes1.TabIndex = 0;
			this.uBaseAttributes1.Takeable = false;
			this.uBaseAttributes1.Useable = false;
			this.uBaseAttributes1.Visible = false;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(303, 421);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbDuration);
			this.groupBox1.Controls.Add(this.rbInterval);
			this.groupBox1.Location = new System.Drawing.Point(16, 303);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(144, 100);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Choose Timer Type";
			// 
			// rbDuration
			// 
			this.rbDuration.Location = new System.Drawing.Point(24, 56);
			this.rbDuration.Name = "rbDuration";
			this.rbDuration.Size = new System.Drawing.Size(104, 24);
			this.rbDuration.TabIndex = 1;
			this.rbDuration.Text = "Countdown";
			this.rbDuration.CheckedChanged += new System.EventHandler(this.rbDuration_CheckedChanged);
			// 
			// rbInterval
			// 
			this.rbInterval.Checked = true;
			this.rbInterval.Location = new System.Drawing.Point(24, 24);
			this.rbInterval.Name = "rbInterval";
			this.rbInterval.Size = new System.Drawing.Size(104, 24);
			this.rbInterval.TabIndex = 0;
			this.rbInterval.TabStop = true;
			this.rbInterval.Text = "Interval";
			this.rbInterval.CheckedChanged += new System.EventHandler(this.rbInterval_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtSeconds);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.lblType);
			this.groupBox2.Location = new System.Drawing.Point(176, 303);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 100);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			// 
			// txtSeconds
			// 
			this.txtSeconds.Location = new System.Drawing.Point(24, 40);
			this.txtSeconds.Name = "txtSeconds";
			this.txtSeconds.Size = new System.Drawing.Size(80, 20);
			this.txtSeconds.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(112, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Seconds";
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(16, 16);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(256, 16);
			this.lblType.TabIndex = 0;
			// 
			// frmTimer
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(647, 450);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.uBaseAttributes1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmTimer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Timer";
			this.Activated += new System.EventHandler(this.frmTimer_Activated);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#region "Private Methods"

		private void BindData()
		{
			// The attribute control is given the object first and fills its own fields; the switch
			// then sets the mode button and seconds box, and a TimerType outside both cases leaves
			// Interval checked and the box empty.
			uBaseAttributes1.SetZObject(zObject);

			switch (((ZonesFramework.ZTimer)zObject).TimerType)
			{
				case TimerTypes.Interval:
					rbInterval.Checked = true;
					// The object stores milliseconds and the box shows seconds, e.g. an Interval
					// of 5000 displays as "5".
					txtSeconds.Text = Convert.ToString(((ZonesFramework.ZTimer)zObject).Interval / 1000);
					break;
				case TimerTypes.Countdown:
					rbDuration.Checked = true;
					txtSeconds.Text = Convert.ToString(((ZonesFramework.ZTimer)zObject).Duration / 1000);
					break;
			}
		}

		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// ValidateFields shows its own message boxes, so a failure leaves the object untouched
			// and the dialog open.
			if (!ValidateFields())
			{
				// Ok closes the dialog only when this handler ends by setting OK.
				this.DialogResult = DialogResult.None;
				return;		
			}
			if (adding == true)
			{
				CartridgeData.Instance.Cartridge.Timers.Add(zObject);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
				// The rename step below only runs for existing timers, so this value is not used
				// for the rename on the create path.
				oldname = zObject.Name;
			}

			zObject.Name = uBaseAttributes1.ObjName;
			zObject.Description = uBaseAttributes1.Description;
			zObject.MediaId = uBaseAttributes1.MediaId;
			zObject.IconId = uBaseAttributes1.IconId;

			zObject.Visible = uBaseAttributes1.Visible;

			// Only the mode that is checked gets a value and the other field is zeroed, e.g. "30"
			// with Countdown checked gives Duration 30000 and Interval 0.
			if (rbInterval.Checked)
			{
				((ZonesFramework.ZTimer)zObject).TimerType = TimerTypes.Interval;
				((ZonesFramework.ZTimer)zObject).Interval = Convert.ToInt32(txtSeconds.Text) * 1000;
				((ZonesFramework.ZTimer)zObject).Duration = 0;
			}

			// ValidateFields has already run int.TryParse on this same text, so the
			// Convert.ToInt32 calls here get a parsable integer.
			if (rbDuration.Checked)
			{
				((ZonesFramework.ZTimer)zObject).TimerType = TimerTypes.Countdown;
				((ZonesFramework.ZTimer)zObject).Duration = Convert.ToInt32(txtSeconds.Text) * 1000;
				((ZonesFramework.ZTimer)zObject).Interval = 0;
			}

			//Update the script if the name changed
			if (!adding && oldname != zObject.Name)
			{
				// Both names share the prefix from TranslateToLuaName, so only the part from
				// GetLuaName differs between the old and new identifier passed to the script
				// rename.
				string oldLuaName = LuaOutput.TranslateToLuaName((ZonesFramework.IZObject)zObject) + LuaOutput.GetLuaName(oldname);
				string newLuaName = LuaOutput.TranslateToLuaName((ZonesFramework.IZObject)zObject) + LuaOutput.GetLuaName(zObject.Name);
				CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
			}

			// Assigning DialogResult on a modal form closes it.
			this.DialogResult = DialogResult.OK;
		}

		private void rbInterval_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both when a button is checked and when it is unchecked, in this
			// handler and in the countdown one.
			lblType.Text = "Choose the number of seconds to cause a tick.";
		}

		private void rbDuration_CheckedChanged(object sender, System.EventArgs e)
		{
			lblType.Text = "Choose the countdown duration.";
		}

		/// <summary>
		/// The name checks, the duplicate check and a non-numeric seconds value each show a message
		/// and return false at once; an empty seconds box is collected into errors and reported
		/// afterwards, and the description Lua check only runs when errors is empty.
		/// </summary>
		private bool ValidateFields()
		{
			string errors = "";
			bool flag = true;
			ArrayList errFields = new ArrayList();

			if (uBaseAttributes1.ObjName==null)
			{
				MessageBox.Show("Name Required.","Required Fields",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
				return false;
			}
			if (uBaseAttributes1.ObjName == "" || uBaseAttributes1.ObjName.Length == 0) 
			{
				MessageBox.Show("Name Required.","Required Fields",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
				return false;
			}
			// New and renamed timers are checked, by lowercased type name such as "ztimer".
			if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
			{
				MessageBox.Show("Duplicate name found for this object type.", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				uBaseAttributes1.SetFocus("txtName");
				return false;
			}
			if (txtSeconds.Text=="") 
			{
				errors = "Seconds is required.\r\n";
				errFields.Add("txtSeconds"); 
				flag = false;
			}
			else
			{
				int seconds;
				// TryParse accepts zero and negatives, e.g. "-5" passes here.
				if (!int.TryParse(txtSeconds.Text, out seconds))
				{
					MessageBox.Show("Seconds must be a whole number.", "Invalid Seconds", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
					return false;
				}
			}

			if (errors.Length > 0)
			{
				MessageBox.Show("Required Field(s)\r\n\r\n" + errors, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				if (errFields.Count > 0)
				{
					uBaseAttributes1.SetFocus((string)errFields[0]);
				}
			}
			else
			{
				if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description))
				{
					MessageBox.Show("Invalid text in the description field.", "Invalid Text", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
					flag = false;
				}
			}
			return flag;
		}

		private void frmTimer_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, including returning from another window, so focus goes
			// back to the name box each time.
			uBaseAttributes1.SetFocus("txtName");
		}
	}
}
