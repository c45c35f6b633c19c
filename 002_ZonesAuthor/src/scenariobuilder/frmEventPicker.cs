/*
 * Lets the user pick an event for one of several object types in a dialog. The constructor takes
 * one type name or a comma-separated list and fills the object combo with the names, trimmed.
 * Selecting index 0 raises SelectedIndexChanged, which fills the event combo. The shared ZObject
 * events come first, then the events of the chosen type. On Ok, the chosen enum value is stored in
 * SelectedEnum for the caller to read after the dialog closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZonesAuthor.scenariobuilder
{
	/// <summary>
	/// Summary description for frmEventPicker.
	/// </summary>
	public class frmEventPicker : System.Windows.Forms.Form
	{
		/// <summary>
		/// Result for the caller; it is set only when Ok is clicked.
		/// </summary>
		public System.Enum SelectedEnum;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.ComboBox cboEvents;
		private System.Windows.Forms.ComboBox cboObjects;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmEventPicker(string objType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(objType.IndexOf(",")>-1)
			{
				// For example, "Zone, Item" splits into "Zone" and " Item", and Trim gives the
				// entries "Zone" and "Item".
				string[] objs = objType.Split(Convert.ToChar(","));
				foreach(string obj in objs)
				{
					this.cboObjects.Items.Add(obj.Trim());
				}
			}
			else
			{
				// A single name is added as given, without trimming.
				this.cboObjects.Items.Add(objType);
			}

			// Setting the index raises cboObjects_SelectedIndexChanged, so the event combo is
			// filled before the form is shown.
			this.cboObjects.SelectedIndex=0;

			// The heading shows the raw argument, including any commas.
			this.lblHeading.Text = "Pick an event for " + objType;


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblHeading = new System.Windows.Forms.Label();
			this.cboEvents = new System.Windows.Forms.ComboBox();
			this.cboObjects = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(64, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(144, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// lblHeading
			// 
			this.lblHeading.Location = new System.Drawing.Point(8, 8);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(272, 23);
			this.lblHeading.TabIndex = 2;
			// 
			// cboEvents
			// 
			this.cboEvents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEvents.Location = new System.Drawing.Point(16, 96);
			this.cboEvents.Name = "cboEvents";
			this.cboEvents.Size = new System.Drawing.Size(264, 21);
			this.cboEvents.TabIndex = 3;
			// 
			// cboObjects
			// 
			this.cboObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboObjects.Location = new System.Drawing.Point(16, 48);
			this.cboObjects.Name = "cboObjects";
			this.cboObjects.Size = new System.Drawing.Size(264, 21);
			this.cboObjects.TabIndex = 4;
			this.cboObjects.SelectedIndexChanged += new System.EventHandler(this.cboObjects_SelectedIndexChanged);
			// 
			// frmEventPicker
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 168);
			this.Controls.Add(this.cboObjects);
			this.Controls.Add(this.cboEvents);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEventPicker";
			this.Text = "Pick an Event";
			this.ResumeLayout(false);

		}
		#endregion

		private void BindObjectEvents(string objectName)
		{
			// The base ZObject events are listed for every object type, ahead of the type's own
			// events.
			Array usedObjectEvents = Enum.GetValues(typeof(ZonesFramework.ZObject.ZEvents));
			Array objectEvents=null;
			// Each case maps a combo entry to the Events enum of its framework type; the names
			// must match these strings exactly.
			switch(objectName)
			{
				case "Cartridge":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.Cartridge.Events));
					break;
				case "Zone":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.Zone.Events));
					break;
				case "Item":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.Item.Events));
					break;
				case "Task":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.Task.Events));
					break;
				case "Character":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.Character.Events));
					break;
				case "ZTimer":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.ZTimer.Events));
					break;
				case "Variable":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.ZVariable.Events));
					break;
				case "Media":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.ZMedia.Events));
					break;
				case "Gps":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.ZGps.Events));
					break;
				case "ZInput":
					objectEvents = Enum.GetValues(typeof(ZonesFramework.ZInput.Events));
					break;
			}

			ArrayList arr = new ArrayList();
			foreach(object o in usedObjectEvents)
			{
				arr.Add(o);
			}

			foreach(object o in objectEvents)
			{
				arr.Add(o);
			}

			// Clearing first drops the old binding before the new list is attached.
			this.cboEvents.DataSource=null;
			this.cboEvents.DataSource = arr;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The Ok button's DialogResult closes the dialog after this handler runs, so the
			// caller can read SelectedEnum then.
			this.SelectedEnum = (Enum)this.cboEvents.SelectedItem;
		}

		private void cboObjects_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.cboObjects.SelectedIndex!=-1)
			{
				this.BindObjectEvents(this.cboObjects.SelectedItem.ToString());
			}
		}
	}
}
