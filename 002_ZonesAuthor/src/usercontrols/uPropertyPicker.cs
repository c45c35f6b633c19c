/*
 * Lets the user pick an object and then one of its properties, using an object picker placed above
 * a property list. Choosing an object loads the property list for that object's type, copies the
 * picker's type and object into the public fields, and raises ObjectSelected. Choosing a property
 * stores the list's selected value in PropertyName and raises PropertySelected. The Bind methods
 * push existing values back into the two child controls.
 */
using System;
using System.ComponentModel;

namespace ZonesAuthor.usercontrols
{
	public class uPropertyPicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These public fields are set only by the two selection handlers below, so they stay null
		/// until the user makes a choice.
		/// </summary>
		public string SelectedType;
		public ZonesFramework.ZObject SelectedObject;
		public string PropertyName;
		public event EventHandler PropertySelected;
		public event EventHandler ObjectSelected;
		private System.Windows.Forms.Label label1;
		private uEnumList uEnumList1;
		private uObjectIdPicker uObjectIdPicker1;
		private Container components = null;

		public uPropertyPicker()
		{
			InitializeComponent();
			// Loads the object list at construction, and SetObjectTypes repeats the same call for
			// callers that need the list reloaded.
			uObjectIdPicker1.SetObjectTypes(ZonesFramework.Cartridge.GetZObjects());
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.uEnumList1 = new uEnumList();
			this.uObjectIdPicker1 = new uObjectIdPicker();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 16);
			this.label1.TabIndex = 34;
			this.label1.Text = "Pick a Property";
			// 
			// uEnumList1
			// 
			this.uEnumList1.Location = new System.Drawing.Point(8, 136);
			this.uEnumList1.Name = "uEnumList1";
			this.uEnumList1.Size = new System.Drawing.Size(248, 24);
			this.uEnumList1.TabIndex = 33;
			this.uEnumList1.EnumSelected += new System.EventHandler(this.uEnumList1_EnumSelected);
			// 
			// uObjectIdPicker1
			// 
			this.uObjectIdPicker1.Location = new System.Drawing.Point(8, 8);
			this.uObjectIdPicker1.Name = "uObjectIdPicker1";
			this.uObjectIdPicker1.Size = new System.Drawing.Size(224, 104);
			this.uObjectIdPicker1.TabIndex = 35;
			this.uObjectIdPicker1.ObjectSelected += new System.EventHandler(this.uObjectIdPicker1_ObjectSelected);
			// 
			// uPropertyPicker
			// 
			this.Controls.Add(this.uObjectIdPicker1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.uEnumList1);
			this.Name = "uPropertyPicker";
			this.Size = new System.Drawing.Size(272, 176);
			this.ResumeLayout(false);
		}
		#endregion
		#region Public Methods
		public void SetObjectTypes()
		{
			uObjectIdPicker1.SetObjectTypes(ZonesFramework.Cartridge.GetZObjects());
		}
		public void BindObjectType(string type)
		{
			uObjectIdPicker1.BindObjectType(type);
		}
		public void BindObject(ZonesFramework.ZObject zObject)
		{
			uObjectIdPicker1.BindObjectData(zObject);
		}
		/// <summary>
		/// Both BindProperty overloads pass straight to uEnumList1.SetValue, one with a name string
		/// and one with any value.
		/// </summary>
		public void BindProperty(string name)
		{
			uEnumList1.SetValue(name);
		}
		public void BindProperty(object val)
		{
			uEnumList1.SetValue(val);
		}
		#endregion
		#region Event Handlers
		private void uEnumList1_EnumSelected(object sender, EventArgs e)
		{
			this.PropertyName = uEnumList1.SelectedValue;
			if (PropertySelected != null)
				PropertySelected.Invoke(this, EventArgs.Empty);
		}
		private void uObjectIdPicker1_ObjectSelected(object sender, EventArgs e)
		{
			this.SelectedObject = this.uObjectIdPicker1.SelectedObject;
			// The type string decides which class's PropertyValues fills the list, each passed
			// with the ZProperties default as the second argument. A type not named here leaves
			// the list as it was.
			switch (this.uObjectIdPicker1.SelectedType)
			{
				case "Cartridge":
					this.uEnumList1.SetList(ZonesFramework.Cartridge.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "Zone":
					this.uEnumList1.SetList(ZonesFramework.Zone.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "Item":
					this.uEnumList1.SetList(ZonesFramework.Item.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "Task":
					this.uEnumList1.SetList(ZonesFramework.Task.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "Character":
					this.uEnumList1.SetList(ZonesFramework.Character.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "ZTimer":
					this.uEnumList1.SetList(ZonesFramework.ZTimer.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "ZVariable":
					this.uEnumList1.SetList(ZonesFramework.ZVariable.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "ZMedia":
					this.uEnumList1.SetList(ZonesFramework.ZMedia.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
				case "ZGps":
					this.uEnumList1.SetList(ZonesFramework.ZGps.PropertyValues(), (object)default(ZonesFramework.ZObject.ZProperties));
					break;
			}
			// The type and object are copied after the list is reloaded, so ObjectSelected
			// handlers see the new list along with the new fields.
			this.SelectedType = this.uObjectIdPicker1.SelectedType;
			this.SelectedObject = this.uObjectIdPicker1.SelectedObject;
			if (this.ObjectSelected != null)
				this.ObjectSelected(this, EventArgs.Empty);
		}
		#endregion
	}
}
