using System;
using System.Windows.Forms;
using ZonesFramework;
using ZonesAuthor.usercontrols;

namespace ZonesAuthor
{
	/// <summary>
	/// Picks an object of the open cartridge and one of its type's properties; after OK zObject
	/// is the object, PropertyName and SelectedObject the property.
	/// </summary>
	public class frmPropertyPicker : frmOkCancel
	{
		public ZObject zObject;
		public string PropertyName;
		public object SelectedObject;
		private uPropertyPicker uPropertyPicker1;

		public frmPropertyPicker()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens on the object of that type and id with that property chosen.
		/// </summary>
		public frmPropertyPicker(string typeName, Guid id, string property) : this()
		{
			uPropertyPicker1.BindObjectType(typeName);
			uPropertyPicker1.BindObject(CartridgeData.Instance.Cartridge.LookupZObject(id));
			// The property lists hold names, which only the object overload finds.
			uPropertyPicker1.BindProperty((object)property);
		}

		/// <summary>
		/// Opens on the object of that type and name.
		/// </summary>
		public frmPropertyPicker(string typeName, string objectName) : this()
		{
			uPropertyPicker1.BindObjectType(typeName);
			foreach (ZObject z in CartridgeData.Instance.Cartridge.ZObjectTable.Values)
			{
				if (z.GetType().Name == typeName && z.Name == objectName)
					uPropertyPicker1.BindObject(z);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (uPropertyPicker1.SelectedObject == null || uPropertyPicker1.PropertyName == null)
			{
				MessageBox.Show("Pick an object and a property.", "Pick a Property", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			zObject = uPropertyPicker1.SelectedObject;
			PropertyName = uPropertyPicker1.PropertyName;
			SelectedObject = PropertyName;
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.uPropertyPicker1 = new ZonesAuthor.usercontrols.uPropertyPicker();
			this.SuspendLayout();
			this.uPropertyPicker1.Location = new System.Drawing.Point(12, 12);
			this.uPropertyPicker1.Name = "uPropertyPicker1";
			this.uPropertyPicker1.Size = new System.Drawing.Size(272, 176);
			this.uPropertyPicker1.TabIndex = 0;
			this.Controls.Add(this.uPropertyPicker1);
			this.Name = "frmPropertyPicker";
			AddButtons("Pick a Property", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
